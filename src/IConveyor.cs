using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Anything on the solution grid that particles travel through: belts, machine inputs and outputs,
/// processors and receptors.
/// </summary>
public interface IConveyor
{
	void ReceiveParticle(ParticleVisualizer particleVisualizer);

	void ResetConveyor();

	bool IsAvailable { get; }

	GameTile GetTile();

	IConveyor[] GetInputConveyors();

	/// <summary>
	/// Finds the conveyors this one passes particles on to.
	/// </summary>
	List<IConveyor> LinkNextConveyors();

	Transform GetTransform();

	void OnSolutionRunStart();

	string GetShortHandID();
}
