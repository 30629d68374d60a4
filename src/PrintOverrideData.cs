/*
 * Gives a printed copy a local scale to use instead of its own.
 */
using UnityEngine;

public class PrintOverrideData : MonoBehaviour
{
    public Vector3 localScale = Vector3.one;
}
