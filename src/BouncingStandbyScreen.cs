/*
 * Moves the target CanvasGroup's RectTransform from one edge point to another of a rectangle
 * spanning -width..width by -height..height, at a steady speed, while pulsing its alpha. Start
 * puts it on a random edge point. Update starts a new segment whenever the current one's travel
 * time has elapsed.
 */
using UnityEngine;

public class BouncingStandbyScreen : MonoBehaviour {

    public float width = 75f;
    public float height = 28f;
    public float speed = 3f;

    public CanvasGroup target;

    Vector2 targetPos = Vector2.zero;
    float nextTargetPickTimer;
    float nextTargetPickDelay;

    Vector2 previousPos = Vector2.zero;

    bool onHorizontalSide;

    RectTransform targetRectTransform;

    void Start () {
        if (target == null) {
            Debug.LogError("[" + this + "] Target not assigned.");
            this.enabled = false;
            return;
        }
        // A zero delay makes the first Update pick a segment at once, since the timer of 0 already
        // reaches it.
        nextTargetPickDelay = 0f;
        previousPos = GetRandomPositionOnEdge();
        targetPos = previousPos;
        targetRectTransform = target.GetComponent<RectTransform>();
        targetRectTransform.anchoredPosition = previousPos;
	}
	
	void Update () {
        // The alpha comes from Remap applied to the sine of Time.time * 3, with ranges -1..1 and
        // 0.5..1.
        target.alpha = Mathf.Sin(Time.time * 3).Remap(-1, 1, 0.5f, 1);
        nextTargetPickTimer += Time.deltaTime;
        if (nextTargetPickTimer >= nextTargetPickDelay) {
            previousPos = targetRectTransform.anchoredPosition;
            targetPos = GetRandomPositionOnEdge();
            nextTargetPickTimer = 0;
            // The travel time is the distance divided by speed, so the speed stays the same on
            // every segment; for example, 150 units at speed 3 takes 50 seconds.
            nextTargetPickDelay = Vector2.Distance(previousPos, targetPos) / speed;
        }

        // The fraction of the segment's time elapsed places the target on the straight line from
        // the segment start to its end.
        targetRectTransform.anchoredPosition = Vector2.Lerp(previousPos, targetPos, nextTargetPickTimer / nextTargetPickDelay);
    }

    Vector2 GetRandomPositionOnEdge() {
        // Toggling before the test makes consecutive picks alternate between the top/bottom and
        // left/right edges.
        onHorizontalSide = !onHorizontalSide;

        if (onHorizontalSide) {
            // On a top or bottom edge, x is random across the full width and y is ±height; for
            // example, a random value of 0.5 gives x = 0.
            return new Vector2(Mathf.Lerp(-width, width, UnityEngine.Random.value), UnityEngine.Random.value > 0.5 ? height : -height);
        }
        return new Vector2(UnityEngine.Random.value > 0.5 ? width : -width, Mathf.Lerp(-height, height, UnityEngine.Random.value));
    }
}
