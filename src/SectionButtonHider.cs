/*
 * Hides its own GameObject when fewer than two ship sections exist.
 */
using UnityEngine;

public class SectionButtonHider : MonoBehaviour
{
	private void Update()
	{
		if (ShipSectionManager.shipSections.Count < 2)
		{
			gameObject.SetActive(false);		//Hides the gameobject attached.
		}
	}
}
