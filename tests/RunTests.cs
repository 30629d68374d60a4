/*
 * Checks a level run. The host's run job is launched once and shared by two tests: one for an
 * accepted Level01 run with its records, unlocks and stored resources, the other for a wrong
 * receptor's error and Retry. The remaining tests build the results panel in process. They check
 * the recover bar's count, that a shortfall hides Accept, and that cutting a store count short
 * stops its looping sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>The run job: a layout that meets Level01's goal, accepted; then a wrong receptor's error and Retry.</summary>
public class RunTests
{
	/// <summary>
	/// Lazy starts the job on first use only, so both job tests read the same output and save
	/// folder.
	/// </summary>
	static readonly Lazy<HostRun> run = new Lazy<HostRun>(() => HostRun.Job("run"));

	[Fact]
	public void AcceptedRunSavesRecordsUnlocksAndResources()
	{
		HostRun job = run.Value;
		Assert.Equal(0, job.ExitCode);
		foreach (string machine in new[] { "Magnet 6,3", "Thermal 5,5", "EddyCurrent 7,7", "Sieve 8,9" })
			Assert.Matches(@"EnergyUseEffect01 -\d+ over " + machine, job.Output);
		Assert.Contains("[host] fast-forward: TimesTen, time scale 10", job.Output);
		Assert.Contains("[host] fast-forward: TimesTwenty, time scale 20", job.Output);
		Assert.Contains("[host] fast-forward: Normal, time scale 1", job.Output);
		Assert.Contains("[host] recovered resource_iron: 6 (minimum 5, in the container 6), bar 6/6, met", job.Output);
		Assert.Contains("[host] results: time 00:33, energy 57, accept offered True", job.Output);
		Assert.Contains("[host] popup: New ship component unlocked: Antenna", job.Output);
		string save = job.File("Save.txt");
		// The record fields must appear in this order; \s* allows the line breaks of the saved
		// XML. The shown time 00:33 is saved as 33.
		Assert.Matches(@"<levelID>Level01</levelID>\s*<recordEnergy>57</recordEnergy>\s*<recordTime>33</recordTime>\s*<levelFlags>Finished</levelFlags>", save);
		// Any simple elements may sit between Level02's id and its flags.
		Assert.Matches(@"<levelID>Level02</levelID>\s*(<[^>]+>[^<]*</[^>]+>\s*)*<levelFlags>Unlocked</levelFlags>", save);
		Assert.Contains("<id>Sieve</id>", save);
		Assert.Matches(@"<amount>6</amount>\s*<id>resource_iron</id>", save);
		Assert.Matches(@"<state>Unlocked</state>\s*<key>ShipComponent_Antenna</key>", save);
	}

	[Fact]
	public void WrongReceptorReportsTheErrorAndRetryReturnsToBuilding()
	{
		HostRun job = run.Value;
		Assert.Equal(0, job.ExitCode);
		Assert.Contains("[host] receptor on tile 6,9 collects resource_iron", job.Output);
		Assert.Matches(@"\[host\] error listed: Wrong resources delivered to a receptor: .*3 Copper", job.Output);
		Assert.Contains("[host] error label over Receptor 6,9, highlight Error", job.Output);
		Assert.Contains("[host] wrong-resource effect: 3", job.Output);
		// Red and alpha must be exactly 1.000; green and blue only need to begin with "0.".
		Assert.Matches(@"\[host\] bay light: color RGBA\(1\.000, 0\.\d+, 0\.\d+, 1\.000\), .*; accept offered False", job.Output);
		Assert.Contains("[host] after Retry: state CargoBayMove, panel none, receptor highlight Off", job.Output);
	}

	/// <summary>A recover row cloned from the results panel's template, shown.</summary>
	static ResourceRecoverGroup Group()
	{
		Player.Reset();
		Assets.Register();
		// The row template is read from the results panel's recycleIconPrefab field. Passing true
		// lets GetComponentInChildren find the panel even while it is inactive.
		ResourceRecoverGroup template = (ResourceRecoverGroup)Wire.Get(UiPrefab.Get().GetComponentInChildren<SidebarTestResults>(true), "recycleIconPrefab");
		ResourceRecoverGroup group = UnityEngine.Object.Instantiate(template);
		group.gameObject.SetActive(true);
		return group;
	}

	[Fact]
	public void RecoverBarCountsUpToTheRecoveredOfWhatTheContainerHeld()
	{
		ResourceRecoverGroup group = Group();
		// The bar ends on "3/6", the first argument over the third; the second argument does not
		// show in the text.
		group.recoverBar.SetData(3, 2, 6);
		group.recoverBar.AnimateResult();
		Assert.True(Player.RunUntil(() => !group.recoverBar.IsAnimating()));
		Assert.Equal("3/6", ((Text)Wire.Get(group.recoverBar, "scoreText")).text);
	}

	[Fact]
	public void ARecoveredResourceBelowItsMinimumOffersNoAccept()
	{
		Player.Reset();
		Assets.Register();
		SidebarTestResults results = UnityEngine.Object.Instantiate(UiPrefab.Get().GetComponentInChildren<SidebarTestResults>(true));
		results.InitializePanel(null);
		ContainerContents level = LevelAssets.Collection.startLevel;
		Dictionary<Resource, int> recovered = new Dictionary<Resource, int>();
		foreach (MaterialContent minimum in level.minimumToCollect)
			recovered.Add(minimum.resource, minimum.amount);
		// Every minimum is met exactly except the first resource, which is one unit short, so
		// Accept must stay hidden.
		recovered[level.minimumToCollect[0].resource]--;
		results.BuildPanelFromCustomData(new SidebarTestResultsData(level, recovered, new List<ParticleData>(), 30, 40, 60, 50, new List<SolutionRunner.SolutionError>()));
		results.OnPanelEnter();
		Button retry = (Button)Wire.Get(results, "buttonRetry");
		// Waits up to 30 for Retry to show before checking Accept.
		Assert.True(Player.RunUntil(() => retry.gameObject.activeSelf, 30f));
		Assert.False(((Button)Wire.Get(results, "buttonAccept")).gameObject.activeSelf);
	}

	[Fact]
	public void AStoreCountCutShortStopsAndReleasesItsLoopingBlip()
	{
		ResourceRecoverGroup group = Group();
		group.maxCollectable = 40;
		// A count of 40 starts, and half a second later a count of 1 replaces it. Once the group
		// stops animating, no AudioSource may still be playing on loop.
		group.DoStoreAnimation(40);
		Player.Seconds(0.5f);
		group.DoStoreAnimation(1);
		Assert.True(Player.RunUntil(() => !group.IsAnimating(), 10f));
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<AudioSource>(), source => source.loop && source.isPlaying);
	}
}
