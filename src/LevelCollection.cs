/*
 * Asset listing the levels of a collection, with a start level and a debug flag.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Project/LevelCollection", fileName = "New Level Collection")]
public class LevelCollection : ScriptableObject
{
	public ContainerContents startLevel = null;
	public bool isDebugCollection = false;

	[Header("All levels")]
	public ContainerContents[] levels;

	/// <summary>
	/// Numbers the levels from 1 in array order; ContainerVisualizer shows the first as "001".
	/// </summary>
	public void AssignIndices()
	{
		for(int i = 0; i < levels.Length; i++)
		{
			levels[i].IndexInCollection = i + 1;
		}
	}
}
