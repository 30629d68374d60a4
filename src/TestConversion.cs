/*
 * On Start, parses the assigned text asset through ContainerContents.FromCompactString and stores
 * the result in contents.
 */
using UnityEngine;

public class TestConversion : MonoBehaviour
{
	public TextAsset testValue;

	public ContainerContents contents;

	// Use this for initialization
	void Start ()
	{
		contents = ContainerContents.FromCompactString (testValue.text);	
	}
}
