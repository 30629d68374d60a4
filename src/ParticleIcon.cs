/*
 * Renders a particle's contents as resource icons cloned from a hidden template child.
 * BuildParticle clears earlier clones and picks the border by the particle's phase. It then lays
 * out either one icon per unit or, above 16 units, one enlarged icon per material with its amount
 * as text. Initialize is idempotent and also called from BuildParticle, so building works even
 * before Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParticleIcon : MonoBehaviour
{
    [SerializeField] private Sprite solidBorder;
    [SerializeField] private Sprite liquidBorder;

    private Image iconRendererPrefab;

    public bool createButtons = true;
    public float collapsedParticleSize = 168;
    
    private RectTransform rectTransform;
    private ContentSizeFitter contentSizeFitter;
    private HorizontalLayoutGroup horizontalLayoutGroup;
    private GridLayoutGroup gridLayoutGroup;
    
    private bool initialized = false;
    public bool isFading = false;

    private void Awake()
    {
        Initialize();
    }

    private void Initialize()
    {
        if (initialized)
        {
            return;
        }

        initialized = true;

        contentSizeFitter = GetComponent<ContentSizeFitter>();
        
        horizontalLayoutGroup = GetComponent<HorizontalLayoutGroup>();
        horizontalLayoutGroup.childAlignment = TextAnchor.MiddleCenter;

        rectTransform = GetComponent<RectTransform>();
        gridLayoutGroup = GetComponentInChildren<GridLayoutGroup>(true);
        iconRendererPrefab = gameObject.FindComponentInChildren<Image>(true, "ResourceIconPrefab");
        // The template stays inactive and is skipped by ClearAll; clones are created beside it
        // under the same parent.
        iconRendererPrefab.gameObject.SetActive(false);
    }

    public void BuildParticle(ParticleData particleData)
    {
        Initialize();
        ClearAll();
        
        int totalCount = particleData.GetTotalResourceCount();
        Image border = transform.Find("Border").GetComponent<Image>();
        border.sprite = particleData.GetVisualState() == ResourcePhase.Liquid ? liquidBorder : solidBorder;
        
        // For amounts 10, 5 and 2 the total 17 selects the collapsed layout with three icons; a
        // total of 16 gives sixteen separate icons.
        if (totalCount > 16)
        {
            BuildParticlesCollapsed(particleData);
        }
        else
        {
            BuildParticlesExpanded(particleData);
        }
    }

    private void ClearAll()
    {
        Transform iconParent = iconRendererPrefab.transform.parent;
        // Walks backward and skips the template so only clones are destroyed; Destroy takes effect
        // at the end of the frame.
        for (int i = iconParent.childCount - 1; i >= 0; i--)
        {
            Transform child = iconParent.GetChild(i);
            if (child == iconRendererPrefab.transform)
            {
                continue;
            }
            
            Destroy(child.gameObject);
        }
    }

    private void BuildParticlesExpanded(ParticleData particleData)
    {
        // Lets the content size fitter size the panel to the icons, with no grid spacing.
        contentSizeFitter.enabled = true;
        gridLayoutGroup.spacing = Vector2.zero;
        foreach (MaterialContent content in particleData.contents)
        {
            for (int i = 0; i < content.amount; i++)
            {
                Image icon = Instantiate(iconRendererPrefab, iconRendererPrefab.transform.parent);
                icon.gameObject.SetActive(true);

                icon.sprite = content.resource.icon;
                (icon.transform.GetChild(0)).gameObject.SetActive(false);
                    
                icon.rectTransform.localScale = Vector3.one;
                Resource r = content.resource;
                if (createButtons)
                {
                    // Each listener captures its own resource, so the tooltip matches the icon
                    // clicked.
                    icon.gameObject.AddComponent<Button>().onClick.AddListener(() => ShowResourceTooltip(r));
                }
            }
        }
    }

    private void BuildParticlesCollapsed(ParticleData particleData)
    {
        contentSizeFitter.enabled = false;
        // Switches to a fixed square of collapsedParticleSize, 168 by default, with wider spacing
        // and icons scaled by 1.5.
        rectTransform.sizeDelta = rectTransform.sizeDelta = Vector2.one * collapsedParticleSize;
        
        gridLayoutGroup.spacing = Vector2.one * 50;
        foreach (MaterialContent content in particleData.contents)
        {
            Image icon = Instantiate(iconRendererPrefab, iconRendererPrefab.transform.parent);
            icon.gameObject.SetActive(true);
                    
            icon.sprite = content.resource.icon;
            // The icon's Text child, found even if inactive, shows the material amount.
            icon.GetComponentInChildren<Text>(true).text = content.amount.ToString();
            icon.rectTransform.localScale = Vector3.one * 1.5f;
            Resource r = content.resource;
            if (createButtons)
            {
                icon.gameObject.AddComponent<Button>().onClick.AddListener(() => ShowResourceTooltip(r));
            }
        }
    }

    void ShowResourceTooltip(Resource resource)
    {
        ResourceTooltip.use.DisplayResource(resource);
    }
}
