/*
 * Checks the bridge jobs run through HostRun: the intro cutscene, section moves and progression
 * screen, printing, and robot repair, asserting on output lines and the written save. The last
 * test drives BobRubbleHoldable directly, advancing frames and time with Player to check where
 * dropped rubble stays and how its Rigidbody is set.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class BridgeTests
{
	[Fact]
	public void BridgeCutscenePlaysOnceThenProgressionAndSections()
	{
		HostRun first = HostRun.Job("bridge");
		Assert.Equal(0, first.ExitCode);
		Assert.Contains("Playing bridge intro scene.", first.Output);
		Assert.Contains("[host] talk bubble (Bob): Good luck, <color=#00ffff>CosmiClean OS</color>!", first.Output);
		Assert.Contains("[host] reached: the end of the bridge intro cutscene", first.Output);
		// The saved progress of 1 is carried into the second run below, which starts on the same
		// data path and must skip the intro.
		Assert.Contains("<bridgeCutsceneProgress>1</bridgeCutsceneProgress>", first.File("Save.txt"));
		Assert.Contains("[host] current section: Section_Printer, camera under CameraRoot of Section_Printer", first.Output);
		Assert.Contains("[host] current section: Section_AICore, camera under CameraRoot of Section_AICore", first.Output);
		Assert.Contains("[host] current section: Section_Bridge, camera under CameraRoot of Section_Bridge", first.Output);
		Assert.Contains("[host] progression screen: Antenna shown as ButtonRepairable", first.Output);
		Assert.Contains("[host] progression screen: Thrusters shown as ButtonFixed", first.Output);
		Assert.Contains("[host] scanned Antenna: printer button shown, broken warning hidden, repaired message hidden", first.Output);
		Assert.Contains("[host] reached: the printer from the progression screen", first.Output);

		HostRun second = HostRun.Job("bridge", first.DataPath);
		Assert.Equal(0, second.ExitCode);
		Assert.DoesNotContain("Playing bridge intro scene.", second.Output);
		Assert.Contains("[host] no bridge intro cutscene on this start", second.Output);
	}

	[Fact]
	public void PrintsAMachineAndAShipComponentAndRefusesAnUnprintableOne()
	{
		HostRun run = HostRun.Job("print");
		Assert.Equal(0, run.ExitCode);
		// Exactly two prints reach the end, the Grinder and the Antenna; the unprintable item is
		// refused before that point.
		Assert.Equal(2, Regex.Matches(run.Output, @"\[host\] reached: the end of the print").Count);
		Assert.Contains("[host] build success popup shown: Grinder", run.Output);
		Assert.Contains("[host] build success popup shown: Antenna", run.Output);
		Assert.Contains("(not shown): refused, no select button", run.Output);
		string save = run.File("Save.txt");
		Assert.Matches(@"<id>Grinder</id>\s*<amount>1</amount>", save);
		// The Antenna is recorded with the state Repaired beside its key, unlike the Grinder,
		// which is stored with an amount.
		Assert.Matches(@"<state>Repaired</state>\s*<key>ShipComponent_Antenna</key>", save);
	}

	[Fact]
	public void RobotRepairsOneBrokenItemAndRefusesAWorkingOne()
	{
		HostRun run = HostRun.Job("repair");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("[host] sidebar shown: Cooling fan, repair cost 4 (3) missing, 1 (10)", run.Output);
		Assert.Contains("[host] reached: the robot repairing CoolingFan", run.Output);
		// Picking a component that is not broken leaves it at PrinterIdle and the robot not busy.
		Assert.Contains("[host] picked the working CoolingFan: state PrinterIdle, robot busy: False (refused)", run.Output);
		Assert.Contains("[host] sidebar shown: Cooling fan, repair cost hidden", run.Output);
		Assert.Contains("[host] CoolingFan broken: False", run.Output);
		Assert.Contains("[host] StorageTerminal broken: True", run.Output);
	}

	[Fact]
	public void RubbleDroppedMidSlideStaysAndIsHeldKinematicWhenPickedUpAgain()
	{
		Player.Reset();
		BobRubbleHoldable rubble = Wire.Make<BobRubbleHoldable>("BobRubble");
		Rigidbody body = rubble.gameObject.AddComponent<Rigidbody>();
		Wire.Set(rubble, "attachedRigidbody", body);
		Transform hand = Wire.Go("Hand").transform;
		hand.position = new Vector3(4f, 0f, 0f);
		// One frame passes before the hold starts and another before it ends, so the drop happens
		// mid-slide towards the hand.
		Player.Frame();
		rubble.OnHoldStart(hand);
		Player.Frame();
		rubble.OnHoldEnd();
		Vector3 dropped = rubble.transform.position;
		// After the drop, 0.3 seconds of play must not move the rubble: it stays where it was
		// released instead of finishing the slide.
		Player.Seconds(0.3f);
		Assert.Equal(dropped, rubble.transform.position);

		// A full hold and release followed by a new hold must leave the body kinematic while it is
		// held.
		rubble.OnHoldStart(hand);
		rubble.OnHoldEnd();
		rubble.OnHoldStart(hand);
		Assert.True(body.isKinematic);
	}
}
