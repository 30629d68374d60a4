/*
 * Only exposes an icon image and an amount label for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleResourceIcon : MonoBehaviour
{
	public Image icon;

	public Text amountCounter;
}
