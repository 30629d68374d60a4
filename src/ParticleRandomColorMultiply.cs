/*
 * Colors a custom particle's mesh with one of seven fixed colors, chosen from the particle data's
 * hash code, so the same ParticleData instance always gets the same color.
 */
using UnityEngine;

public class ParticleRandomColorMultiply : MonoBehaviour
{
    static Color[] randomColors = new Color[] { Color.white, 
        ColorExtensions.FromHex("00EDF8"), 
        ColorExtensions.FromHex("7B76FF"),
        ColorExtensions.FromHex("E31E1E"),
        ColorExtensions.FromHex("E36B1E"),
        ColorExtensions.FromHex("D4CF2D"),
        ColorExtensions.FromHex("2DD443"),

    };
    public void PickColor(ParticleData particleData)
    {
        if (particleData == null)
            return;

        MeshRenderer renderer = GetComponent<MeshRenderer>();
        if (renderer == null)
            return;
            
        // % keeps the sign of a negative hash, so Abs runs afterwards: -9 % 7 = -2 gives index 2.
        int randomHashIndex = Mathf.Abs(particleData.GetHashCode() % randomColors.Length);
        // renderer.material creates an instance, so only this object is recolored.
        renderer.material.color = randomColors[randomHashIndex];
    }
}
