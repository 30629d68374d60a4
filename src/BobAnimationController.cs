/*
 * Connects a path finder and an optional talk bubble to an Animator. Travel start and finish
 * toggle the "moving" bool. Each started bubble opens a two-second window during which animator
 * layer 1 fades in over talkBlendInTime, and the layer fades back out once the window ends.
 */
using UnityEngine;

public class BobAnimationController : MonoBehaviour
{
	[SerializeField]
	private MemoPathFinder pathFinder;

	[SerializeField]
	private Animator animator;

	public CharacterTalkBubble talkBubble;

	private int animHashMoving = -1;

	private float talkWeight;

	private float talkBlendInTime = 0.25f;

	private float talkTimeLeft;

	private void Start()
	{
		animHashMoving = Animator.StringToHash("moving");
		pathFinder.onTravelStarted += OnTravelStarted;
		pathFinder.onTravelFinished += OnTravelFinished;
		if (talkBubble != null)
		{
			talkBubble.onStartedBubble += OnStartedTalkBubble;
		}
	}

	private void OnTravelStarted(Vector3 destination)
	{
		animator.SetBool(animHashMoving, true);
	}

	private void OnTravelFinished()
	{
		animator.SetBool(animHashMoving, false);
	}

	private void OnStartedTalkBubble()
	{
		talkTimeLeft = 2f;
	}

	private void Update()
	{
		if (talkBubble != null)
		{
			// The flag is sampled before the decrement, so the frame on which the time runs out
			// still counts as talking.
			bool flag = talkTimeLeft > 0f;
			talkTimeLeft -= Time.deltaTime;
			if (flag && talkWeight < 1f)
			{
				// The weight changes at a rate of 1/talkBlendInTime per second, so with 0.25 s it
				// goes from 0 to 1 in a quarter of a second.
				talkWeight += Time.deltaTime * (1f / talkBlendInTime);
			}
			else if (!flag && talkWeight > 0f)
			{
				talkWeight -= Time.deltaTime * (1f / talkBlendInTime);
			}
			talkWeight = Mathf.Clamp01(talkWeight);
			animator.SetLayerWeight(1, talkWeight);
		}
	}
}
