using UnityEngine;

/// <summary>
/// Something the printer (Omnifacturer) can build: a machine or a ship component.
/// </summary>
public interface IPrintableObject
{
	GameObject GetPrintableGameObject();

	Sprite GetIcon();

	string GetLocalizationKeyForPrinter();

	void OnWasBuilt();

	bool GetIsCurrentlyPrintable();
}
