/*
 * Shows AI log messages as a growing list. Each message that AILog announces is cloned from a
 * hidden template into the template's own parent. The window opens and closes by switching the
 * contents object on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class AILogWindow : MonoBehaviour
{
	[SerializeField]
	private RectTransform messagePrefab;

	[SerializeField]
	private RectTransform contents;

	[SerializeField]
	private Button closeButton;

	private void Start()
	{
		AILog.onMessageAdded += OnMessageAdded;
		messagePrefab.gameObject.SetActive(false);

		SetWindowVisible(false);

		closeButton.onClick.AddListener(() => { SetWindowVisible(false); });
	}

	private void OnMessageAdded(string message)
	{
		RectTransform rt = Instantiate(messagePrefab);
		rt.gameObject.SetActive(true);
		rt.SetParent(messagePrefab.transform.parent, false);
		rt.GetComponentInChildren<Text>().text = message;
	}

	public void SetWindowVisible(bool visible)
	{
		Debug.Log("[" + this + "] AI Log is showing: " + visible);
		contents.gameObject.SetActive(visible);
	}

	public bool GetWindowVisible()
	{
		return contents.gameObject.activeSelf;
	}

	private void OnDestroy()
	{
		// Unsubscribing from the static event keeps it from calling back into this destroyed
		// window.
		AILog.onMessageAdded -= OnMessageAdded;
	}
}
