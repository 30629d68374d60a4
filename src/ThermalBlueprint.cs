using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blueprint for the <see cref="ProcessorThermal"/>solution item.
/// </summary>
public class ThermalBlueprint : SolutionItemBlueprint
{
	/// <summary>
	/// Temperature the thermal machine is set to.
	/// </summary>
	public int temperatureData = 1000;
}
