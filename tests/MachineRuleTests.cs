/*
 * Builds each machine in process from the host's prefab data, feeds it one particle, plays time
 * forward and checks where the contents went, the energy the solution charged and the errors it
 * reported. Build resets the Player, the assets and the solution before cloning, so each test
 * starts with no charged energy and no errors. Feed, Held, Energy and Errors are the shared steps
 * each test combines.
 */
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// Each machine kind's rule and error path, grouped by machine: a machine cloned from the host's
/// prefab and built as the solution builder builds it, fed one particle; what its outputs hold, the
/// energy charged and the errors reported.
/// </summary>
public class MachineRuleTests
{
	/// <summary>
	/// The ParticleCreator made here, with its solid and liquid bodies, is what Feed later reaches
	/// through ParticleCreator.use. It must exist before any particle is created.
	/// </summary>
	static T Build<T>(string id) where T : SolutionItem
	{
		Player.Reset();
		Assets.Register();
		SolutionRunner.ResetSolution();
		ParticleCreator creator = Wire.Make<ParticleCreator>("ParticleCreator");
		creator.baseParticleVisuals = MachineAssets.Body("Solid", null).gameObject;
		creator.baseLiquidParticleVisuals = MachineAssets.Body("Liquid", null).gameObject;
		T machine = Object.Instantiate((T)MachineAssets.Info(id).solutionItem);
		machine.OnWasBuilt();
		return machine;
	}

	/// <summary>Hands the machine a particle of (resource, amount) pairs, then plays the seconds.</summary>
	static ParticleVisualizer Feed(IConveyor machine, float seconds, params object[] contents)
	{
		ParticleData data = new ParticleData();
		// Contents alternate resource suffix and amount, so ("iron", 6, "copper", 2) makes 6
		// resource_iron and 2 resource_copper. The list must have an even length.
		for (int i = 0; i < contents.Length; i += 2)
			data.AddResource(Resources.Load<Resource>("GameResources/resource_" + contents[i]), (int)contents[i + 1]);
		ParticleVisualizer particle = ParticleCreator.use.CreateParticle(data);
		machine.ReceiveParticle(particle);
		// The particle is handed over before time plays, so the seconds given must cover the
		// machine's processing before its outputs are read.
		Player.Seconds(seconds);
		return particle;
	}

	static string Held(ProcessorOutput output)
	{
		// Substring(9) drops the nine-character "resource_" prefix, so "6 resource_iron" reads "6
		// iron". An empty output reads as "".
		return output.cargo == null ? "" : string.Join(", ", output.cargo.particleData.contents.Select(c => c.amount + " " + c.resource.resourceID.Substring(9)));
	}

	static int Energy => SolutionRunner.GetSolutionUsedEnergy();

	/// <summary>The reported error keys and the error effects on show.</summary>
	static string Errors()
	{
		// Only live DestroyAfterTime objects named ErrorEffect01 are counted, so an effect that
		// has already destroyed itself does not show.
		return string.Join(", ", SolutionRunner.GetErrorMessages().Select(e => e.messageKey)) + " / effects "
			+ Object.FindObjectsOfType<DestroyAfterTime>().Count(e => e.name.StartsWith("ErrorEffect01"));
	}

	#region Grinder
	[Fact]
	public void GrinderCutsSolidsIntoChunksOfItsSizeChargingEachChunk()
	{
		ProcessorGrinder grinder = Build<ProcessorGrinder>("Grinder");
		ProcessorOutput output = grinder.GetComponentInChildren<ProcessorOutput>();
		// 6 iron and 2 copper go in. After 0.1 s the output holds a four-unit chunk, 2 copper and
		// 2 iron, and 1 energy has been charged.
		Feed(grinder, 0.1f, "iron", 6, "copper", 2);
		Assert.Equal("2 copper, 2 iron", Held(output));
		Assert.Equal(1, Energy);
		// Clearing the output lets the remaining 4 iron come out within two frames, which charges
		// a second energy unit.
		output.ResetConveyor();
		Player.Frames(2);
		Assert.Equal("4 iron", Held(output));
		Assert.Equal(2, Energy);
	}

	[Fact]
	public void GrinderReportsANonSolidAndDestroysIt()
	{
		ProcessorGrinder grinder = Build<ProcessorGrinder>("Grinder");
		ParticleVisualizer water = Feed(grinder, 0.1f, "water", 3);
		Assert.Equal("grinder_error_nonsolid / effects 1", Errors());
		// Unity objects compare equal to null once destroyed, so this checks that the water
		// particle was destroyed.
		Assert.True(water == null);
	}
	#endregion

	#region Magnet
	[Fact]
	public void MagnetSendsParticlesAtItsMagneticShareToTheMetalOutput()
	{
		ProcessorMagnet magnet = Build<ProcessorMagnet>("Magnet");
		Feed(magnet, 2.1f, "iron", 2, "glass", 2);
		// 2 iron of 4 units is a half share and goes to the metal output. 1 iron of 3 units is a
		// third and goes to the non-metal output. The magnet's threshold therefore lies between
		// these two shares.
		Assert.Equal("2 iron, 2 glass", Held(magnet.outputMetal));
		magnet.outputMetal.ResetConveyor();
		Feed(magnet, 2.1f, "iron", 1, "glass", 2);
		Assert.Equal("1 iron, 2 glass", Held(magnet.outputNonMetal));
		// The 10 covers both particles.
		Assert.Equal(10, Energy);
	}
	#endregion

	#region Sieve
	[Fact]
	public void SieveSendsParticlesUpToItsCutoffToTheSmallOutput()
	{
		ProcessorSieve sieve = Build<ProcessorSieve>("Sieve");
		Feed(sieve, 2.1f, "iron", 4);
		// 4 units go to the small output and 5 units to the large one, so the cutoff lies at four
		// or more and below five.
		Assert.Equal("4 iron", Held(sieve.outputSmall));
		sieve.outputSmall.ResetConveyor();
		Feed(sieve, 2.1f, "iron", 3, "glass", 2);
		Assert.Equal("3 iron, 2 glass", Held(sieve.outputLarge));
		Assert.Equal(8, Energy);
	}

	[Fact]
	public void SieveReportsANonSolidAndLeavesIt()
	{
		ProcessorSieve sieve = Build<ProcessorSieve>("Sieve");
		ParticleVisualizer water = Feed(sieve, 2.1f, "water", 2);
		Assert.Equal("sieve_error_nonsolid / effects 1", Errors());
		// Unlike the grinder, the sieve leaves the liquid particle in place and still reports
		// itself available.
		Assert.True(water != null && sieve.IsAvailable);
	}
	#endregion

	#region Thermal
	[Fact]
	public void ThermalSplitsMoltenFromSolidAtItsTemperature()
	{
		ProcessorThermal thermal = Build<ProcessorThermal>("Thermal");
		// At 1200, copper goes to the molten output and iron to the other; 12 energy is charged
		// for the 5 units.
		thermal.temperature = 1200;
		Feed(thermal, 2.1f, "copper", 2, "iron", 3);
		Assert.Equal("2 copper", Held(thermal.outputMolten));
		Assert.Equal("3 iron", Held(thermal.outputNotMolten));
		Assert.Equal(12, Energy);
	}

	[Fact]
	public void ThermalReportsAResourceItDamagesAfterCharging()
	{
		ProcessorThermal thermal = Build<ProcessorThermal>("Thermal");
		// At 300 the plastic triggers the damage error after 3 energy has been charged, and
		// neither output receives the particle.
		thermal.temperature = 300;
		Feed(thermal, 2.1f, "iron", 1, "plastic", 1);
		Assert.Equal("thermal_error_damagetemperature / effects 1", Errors());
		Assert.Equal(3, Energy);
		Assert.Equal("", Held(thermal.outputMolten) + Held(thermal.outputNotMolten));
	}
	#endregion

	#region Dissolver
	[Fact]
	public void DissolverDissolvesAsManyUnitsAsItsSolventAndAddsTheSolvent()
	{
		ProcessorDissolver dissolver = Build<ProcessorDissolver>("Dissolver");
		// Two of the 3 gold units dissolve and 2 solvent is added to them; 1 gold and the 2 glass
		// go undissolved, and 2 energy is charged.
		Feed(dissolver, 3.1f, "gold", 3, "glass", 2);
		Assert.Equal("2 gold, 2 solvent", Held(dissolver.outputDissolved));
		Assert.Equal("1 gold, 2 glass", Held(dissolver.outputUndissolved));
		Assert.Equal(2, Energy);
	}
	#endregion

	#region Spectrograph
	[Fact]
	public void SpectrographSeparatesItsResourceChargingPerUnit()
	{
		ProcessorSpectrograph spectrograph = Build<ProcessorSpectrograph>("Spectrograph");
		// Only the glass reaches the pure output and the copper goes to the other; 40 energy is
		// charged.
		Feed(spectrograph, 4.6f, "glass", 2, "copper", 1);
		Assert.Equal("2 glass", Held(spectrograph.outputPure));
		Assert.Equal("1 copper", Held(spectrograph.outputOther));
		Assert.Equal(40, Energy);
	}
	#endregion

	#region StreamSeparator
	[Fact]
	public void StreamSeparatorSendsLiquidsAndSolidsApart()
	{
		ProcessorStreamSeparator separator = Build<ProcessorStreamSeparator>("StreamSeparator");
		Feed(separator, 5.3f, "water", 2);
		// The output is fetched by field name through Wire.Get.
		Assert.Equal("2 water", Held((ProcessorOutput)Wire.Get(separator, "outputLiquid")));
		Feed(separator, 5.3f, "iron", 2);
		Assert.Equal("2 iron", Held((ProcessorOutput)Wire.Get(separator, "outputSolid")));
		// The 20 covers both particles, one liquid and one solid.
		Assert.Equal(20, Energy);
	}
	#endregion

	#region EddyCurrent
	[Fact]
	public void EddyCurrentSendsParticlesAtItsNonFerrousShareOff()
	{
		ProcessorEddyCurrent eddy = Build<ProcessorEddyCurrent>("EddyCurrent");
		Feed(eddy, 2.1f, "copper", 3, "glass", 1);
		// 3 copper of 4 units is the share that sends this particle to the non-ferrous output.
		Assert.Equal("3 copper, 1 glass", Held(eddy.outputNonFerrous));
		Assert.Equal(5, Energy);
	}

	[Fact]
	public void EddyCurrentReportsAFerrousResourceAfterCharging()
	{
		ProcessorEddyCurrent eddy = Build<ProcessorEddyCurrent>("EddyCurrent");
		Feed(eddy, 2.1f, "copper", 1, "iron", 1);
		Assert.Equal("eddycurrent_error_ferrous / effects 1", Errors());
		// The particle with iron is still charged 5 energy before the ferrous error is raised.
		Assert.Equal(5, Energy);
	}
	#endregion

	#region Evaporator
	[Fact]
	public void EvaporatorBoilsOffWhatBoilsAtItsTemperature()
	{
		ProcessorEvaporator evaporator = Build<ProcessorEvaporator>("Evaporator");
		Feed(evaporator, 2.6f, "water", 2, "glass", 1);
		Assert.Equal("2 water", Held(evaporator.outputEvaporated));
		Assert.Equal("1 glass", Held(evaporator.outputNotEvaporated));
		Assert.Equal(10, Energy);
	}

	[Fact]
	public void EvaporatorReportsAResourceItDamages()
	{
		ProcessorEvaporator evaporator = Build<ProcessorEvaporator>("Evaporator");
		// At 250 the rubber in the particle triggers the damage-temperature error.
		evaporator.temperature = 250;
		Feed(evaporator, 2.6f, "water", 1, "rubber", 1);
		Assert.Equal("evaporator_error_damagetemperature / effects 1", Errors());
	}
	#endregion

	#region EnergyConverter
	[Fact]
	public void EnergyConverterBurnsAParticleForItsCombustionEnergy()
	{
		ProcessorEnergyConverter converter = Build<ProcessorEnergyConverter>("EnergyConverter");
		ParticleVisualizer burnt = Feed(converter, 2.1f, "plastic", 2, "rubber", 1);
		// Burning yields energy, so the total goes negative: -115 for 2 plastic and 1 rubber. The
		// particle's data is listed as unrecycled and its object is destroyed, which leaves the
		// converter available.
		Assert.Equal(-115, Energy);
		Assert.Equal(new[] { burnt.particleData }, SolutionRunner.GetUnrecycledParticles());
		Assert.True(burnt == null && converter.IsAvailable);
	}
	#endregion

	#region Centrifuge
	[Fact]
	public void CentrifugeSplitsLiquidsAtItsDensity()
	{
		ProcessorCentrifuge centrifuge = Build<ProcessorCentrifuge>("Centrifuge");
		// With the threshold at 900, water goes to the high-density output and solvent to the
		// low-density one.
		centrifuge.densityThreshold = 900f;
		Feed(centrifuge, 4.9f, "water", 2, "solvent", 1);
		Assert.Equal("2 water", Held(centrifuge.outputHighDensity));
		Assert.Equal("1 solvent", Held(centrifuge.outputLowDensity));
		Assert.Equal(10, Energy);
	}

	[Fact]
	public void CentrifugeReportsANonLiquid()
	{
		ProcessorCentrifuge centrifuge = Build<ProcessorCentrifuge>("Centrifuge");
		// Iron is not a liquid, so the error is reported within 0.1 s.
		Feed(centrifuge, 0.1f, "iron", 2);
		Assert.Equal("centrifuge_error_nonliquid / effects 1", Errors());
	}
	#endregion

	#region Receptor
	[Fact]
	public void ReceptorReportsAContentWithNoResourceAndRefuseTakesNoNullParticle()
	{
		Receptor receptor = Build<Receptor>("Receptor");
		receptor.TargetResource = Resources.Load<Resource>("GameResources/resource_iron");
		ParticleData data = new ParticleData();
		data.AddResource(receptor.TargetResource, 2);
		ParticleVisualizer particle = ParticleCreator.use.CreateParticle(data);
		// The resource is cleared after the particle is created, so the receptor meets a content
		// entry with no resource. It reports receptor_error_wrong without an error effect and
		// stays available.
		data.contents[0].resource = null;
		receptor.ReceiveParticle(particle);
		Player.Seconds(3.5f);
		Assert.Equal("receptor_error_wrong / effects 0", Errors());
		Assert.True(receptor.IsAvailable);

		Receptor refuse = Object.Instantiate((Receptor)MachineAssets.Info("Receptor").solutionItem);
		refuse.OnWasBuilt();
		refuse.isRefuseCollector = true;
		// A refuse collector handed null still reports itself available two frames later.
		refuse.ReceiveParticle(null);
		Player.Frames(2);
		Assert.True(refuse.IsAvailable);
	}
	#endregion

	#region BioLeacher
	[Fact]
	public void BioLeacherLeachesMetalsChargingPerMetalUnit()
	{
		ProcessorBioLeacher leacher = Build<ProcessorBioLeacher>("BioLeacher");
		// The three metal units go to the metal output and the glass to the non-metal one,
		// charging 3 energy for the 3 metal units.
		Feed(leacher, 5.1f, "iron", 2, "copper", 1, "glass", 2);
		Assert.Equal("2 iron, 1 copper", Held(leacher.outputMetal));
		Assert.Equal("2 glass", Held(leacher.outputNonMetal));
		Assert.Equal(3, Energy);
	}
	#endregion
}
