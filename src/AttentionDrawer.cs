/*
 * Draws a temporary highlight box over a screen region, a world object or a UI element. Every
 * Create overload reduces its target to a screen-pixel center and size and ends in Create(Vector2,
 * Vector2). That overload lazily spawns a canvas from Resources, clones the hidden template drawer
 * found inside it, positions the clone with SetData and destroys it after three seconds. The
 * template is kept in a static field, so the canvas is spawned once and shared by all later
 * highlights.
 */
using UnityEngine;

public class AttentionDrawer : MonoBehaviour
{
    private static AttentionDrawer prefab;
    private const string PATH = "Prefabs/UI/AttentionDrawerCanvas";

    /// <summary>
    /// Does its work only while the static template is null; the template stays inactive so only
    /// its clones are ever shown.
    /// </summary>
    private static void InitializeCanvas()
    {
        if (prefab != null)
        {
            return;
        }

        Canvas parentCanvas = Object.Instantiate(Resources.Load<Canvas>(PATH));
        prefab = parentCanvas.gameObject.FindComponentInChildren<AttentionDrawer>(true, "AttentionDrawerPrefab");
        prefab.gameObject.SetActive(false);
    }

    /// <summary>
    /// The center passed here is in screen pixels, as produced by the other overloads; SetData
    /// divides it by the screen size.
    /// </summary>
    public static void Create(Vector2 centerNormalized, Vector2 size)
    {
        InitializeCanvas();
        AttentionDrawer drawer = prefab.InstantiateUnderSameParent();
        drawer.gameObject.SetActive(true);
        drawer.SetData(centerNormalized, size);
        Object.Destroy(drawer.gameObject, 3f);
    }
    
    public static void Create(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        Renderer[] renderers = target.GetComponents<Renderer>();
        // Starting from a zero-size box at the pivot keeps the pivot inside the result; with no
        // Renderer on the target itself, the box stays a point there.
        Bounds bounds = new Bounds(target.transform.position, Vector3.zero);
        foreach (var r in renderers)
        {
            bounds.Encapsulate(r.bounds);
        }

        Rect r2 = WorldBoundsToScreenBounds(bounds);
        Create(r2.center, r2.size);
    }

    public static void Create(RectTransform target)
    {
        Rect rect = RectTransformToScreenSpace(target);
        Create(rect.center, rect.size);
    }

    private static Rect RectTransformToScreenSpace(RectTransform target)
    {
        // The rect is centered on the world position whatever the pivot; a 100x50 rect at lossy
        // scale 2 gives a 200x100 rect.
        var size = Vector2.Scale(target.rect.size, target.lossyScale);
        Vector2 position = target.position;
        return new Rect(position - size * 0.5f, size);
    }

    public static Rect WorldBoundsToScreenBounds(Bounds worldBounds)
    {
        var center = worldBounds.center;
        var extents = worldBounds.extents;

        Camera camera = SyrotiaCamera.mainCamera;

        // Projects all eight box corners; the Vector3 results are narrowed to Vector2, dropping
        // depth.
        Vector2[] screenPoints = {
            camera.WorldToScreenPoint(new Vector3(center.x - extents.x, center.y - extents.y, center.z - extents.z)),
            camera.WorldToScreenPoint(new Vector3(center.x + extents.x, center.y - extents.y, center.z - extents.z)),
            camera.WorldToScreenPoint(new Vector3(center.x - extents.x, center.y - extents.y, center.z + extents.z)),
            camera.WorldToScreenPoint(new Vector3(center.x + extents.x, center.y - extents.y, center.z + extents.z)),
            camera.WorldToScreenPoint(new Vector3(center.x - extents.x, center.y + extents.y, center.z - extents.z)),
            camera.WorldToScreenPoint(new Vector3(center.x + extents.x, center.y + extents.y, center.z - extents.z)),
            camera.WorldToScreenPoint(new Vector3(center.x - extents.x, center.y + extents.y, center.z + extents.z)),
            camera.WorldToScreenPoint(new Vector3(center.x + extents.x, center.y + extents.y, center.z + extents.z))
        };

        Vector2 min = screenPoints[0];
        Vector2 max = screenPoints[0];

        foreach (var point in screenPoints)
        {
            min = Vector2.Min(min, point);
            max = Vector2.Max(max, point);
        }

        // Return the screen-space bounding rectangle
        return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }

    public void SetData(Vector2 center, Vector2 size)
    {
        RectTransform rt = GetComponent<RectTransform>();

        // For example, a center of (960, 540) on a 1920x1080 screen gives anchors (0.5, 0.5); with
        // both anchors equal, the two size calls set the rect's width and height directly.
        Vector2 normalized = new Vector2(center.x / Screen.width, center.y / Screen.height);

        rt.anchorMin = normalized;
        rt.anchorMax = normalized;

        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
    }
}
