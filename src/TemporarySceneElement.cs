/*
 * Edit-mode component holding a reference to an object to create and an instance field.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TemporarySceneElement : MonoBehaviour 
{
	[SerializeField] private GameObject objectToCreate;

	private GameObject instance;
}
