// The AttentionDrawerCanvas prefab (stand-in for the prefab file in Resources/Prefabs/UI): a canvas
// holding the highlight box template that AttentionDrawer clones.
using UnityEngine;
using UnityStandIn;

static class AttentionDrawerPrefab
{
	public static Canvas Build()
	{
		return Player.MakeAsset(() =>
		{
			Canvas canvas = Wire.Make<Canvas>("AttentionDrawerCanvas");
			Wire.Make<RectTransform>("AttentionDrawerPrefab", canvas.transform).gameObject.AddComponent<AttentionDrawer>();
			Wire.BlankAll(canvas.gameObject);
			return canvas;
		});
	}
}
