/*
 * Asset that holds a container origin's logo and its name key.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Project/ContainerOrigin", fileName = "New ContainerOrigin")]
public class ContainerOrigin : ScriptableObject
{
	public Sprite logo = null;
	public string nameKey = string.Empty;
}
