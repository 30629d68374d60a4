/*
 * Shared audio clip list reached through use, which loads DefaultAssetLists/DefaultAssets from
 * Resources once. A failed load returns null and is retried on the next access.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "New DefaultAssetList", menuName = "Project/DefaultAssetList")]
public class DefaultAssetList : ScriptableObject 
{
	static DefaultAssetList instance;
	public static DefaultAssetList use 
	{
		get 
		{
			if (instance == null)
				instance = Resources.Load<DefaultAssetList> ("DefaultAssetLists/DefaultAssets");

			return instance;
		}
	}

	public AudioClip buttonSound1;
	public AudioClip buttonSound2;
	public AudioClip selectSound;
}
