/*
 * Asset holding the list of effect prefabs that Effectory loads by name.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New EffectCollection", menuName = "Project/EffectCollection")]
public class EffectCollection : ScriptableObject
{
    public GameObject[] effectGameObjects;
}
