/*
 * Shows a size cutoff as two labels, the cutoff and the next integer, so 5 displays 5 and 6.
 */
using TMPro;
using UnityEngine;

public class ProcessorFlowVisualizerSieve : MonoBehaviour
{
    [SerializeField]
	private TextMeshProUGUI smallParticleText;

	[SerializeField]
	private TextMeshProUGUI largeParticleText;

	public void UpdateParticleSizes(int particleSizeCutoff)
	{
		smallParticleText.text = particleSizeCutoff.ToString();
		largeParticleText.text = (particleSizeCutoff + 1).ToString();
	}
}
