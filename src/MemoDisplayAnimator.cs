/*
 * Shows a face on a screen by shifting the texture offset of a 4x4 sprite sheet on the renderer's
 * own material instance. SetDisplayState picks a cell by index. While the state is EyesNormal,
 * Update alternates cell 4 and cell 5 to blink, staying open for blinkInterval seconds and closed
 * for blinkTime seconds. ForceBlink makes the next frame start a blink while the eyes are open.
 */
using UnityEngine;

public class MemoDisplayAnimator : MemoComponent
{
	public enum MemoDisplayState
	{
		Off,
		TrashCan,
		LowBattery,
		Error,
		EyesNormal,
		/// <summary>
		/// No member has the value 5; Update uses cell 5 as the closed-eye frame of a blink.
		/// </summary>
		EyesFrustration = 6,
		EyesHappy = 7,
		EyesSurprised = 8
	}

	private Vector2 tiling = new Vector2(4f, 4f);

	private Material materialCopy;

	private bool initialized;

	public float blinkInterval = 2f;

	public float blinkTime = 0.2f;

	private float blinkTimer;

	public int testIndex;

	private MemoDisplayState currentState;

	private bool blinking;

	private void Start()
	{
		Initialize();
		materialCopy = ((Renderer)GetComponent<MeshRenderer>()).material;
		SetDisplayState(MemoDisplayState.EyesNormal);
	}

	private void Initialize()
	{
		if (!initialized)
		{
			initialized = true;
		}
	}

	public void SetDisplayState(MemoDisplayState newState)
	{
		currentState = newState;
		SetDisplayState((int)currentState);
	}

	private void SetDisplayState(int index)
	{
		Initialize();
		// Any state change, including each blink step, restarts the blink countdown.
		blinkTimer = 0f;
		float num = index;
		float num2 = num % tiling.x;
		float num3 = Mathf.FloorToInt(num / tiling.x);
		num2 /= tiling.x;
		// Cells are numbered left to right from the top row. For example, index 6 gives x = 2/4 =
		// 0.5 and row 1, so y = 1 − 0.25 − 0.25 = 0.5.
		num3 = 1f - num3 / tiling.y - 0.25f;
		materialCopy.SetTextureOffset("_BaseMap", new Vector2(num2, num3));
	}

	public void ForceBlink()
	{
		blinkTimer = blinkInterval;
	}

	private void Update()
	{
		MemoDisplayState memoDisplayState = currentState;
		// Only EyesNormal blinks; every other state holds its cell.
		if (memoDisplayState != 0 && memoDisplayState == MemoDisplayState.EyesNormal)
		{
			if (!blinking)
			{
				blinkTimer += Time.deltaTime;
				if (blinkTimer >= blinkInterval)
				{
					blinkTimer = 0f;
					blinking = true;
					// The int overload leaves currentState at EyesNormal, so blinking continues.
					SetDisplayState(5);
				}
			}
			else
			{
				blinkTimer += Time.deltaTime;
				if (blinkTimer >= blinkTime)
				{
					blinkTimer = 0f;
					blinking = false;
					SetDisplayState(4);
				}
			}
		}
	}
}
