/*
 * Spins the transform by rotationPerSecond degrees each second in the chosen space.
 */
using UnityEngine;

public class RotateTransform : MonoBehaviour
{
    public Vector3 rotationPerSecond;
    public Space space = Space.World;

    private void Update()
    {
        transform.Rotate(rotationPerSecond * Time.deltaTime, space);
    }
}
