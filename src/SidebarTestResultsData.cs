/*
 * Carries the results of a solution run to the test results panel: the level's container contents,
 * recycled counts per resource, particles left unrecycled, time and energy used with the record
 * values, and any errors.
 */
using System.Collections.Generic;
using UnityEngine;



public class SidebarTestResultsData:SidebarData {
    public ContainerContents currentLevel;
    /// <summary>
    /// These initializers are replaced by the constructor arguments, so a null argument leaves
    /// recycledResources or unrecycledParticles null.
    /// </summary>
    public Dictionary<Resource, int> recycledResources = new Dictionary<Resource, int>();
    public List<ParticleData> unrecycledParticles = new List<ParticleData>();

    public int solutionTime;
    public int solutionEnergy;
    public int recordSolutionTime;
    public int recordSolutionEnergy;

    /// <summary>
    /// Stays an empty list when the constructor without errors is used.
    /// </summary>
    public List<SolutionRunner.SolutionError> errors = new List<SolutionRunner.SolutionError>();

    public override SidebarMenu.SidebarPanelType GetPanelType() {
        return SidebarMenu.SidebarPanelType.TestResults;
    }

    public SidebarTestResultsData(ContainerContents currentLevel, Dictionary<Resource, int> recycledResources, List<ParticleData> unrecycledParticles, int timeUsed, int energyUsed, int recordTimeUsed, int recordEnergyUsed) {
        this.recycledResources = recycledResources;
        this.unrecycledParticles = unrecycledParticles;
        this.currentLevel = currentLevel;

        this.solutionTime = timeUsed;
        this.solutionEnergy = energyUsed;
        this.recordSolutionTime = recordTimeUsed;
        this.recordSolutionEnergy = recordEnergyUsed;

    }
    /// <summary>
    /// Runs the shorter constructor first, then replaces errors with the given list.
    /// </summary>
    public SidebarTestResultsData(ContainerContents currentLevel, Dictionary<Resource, int> recycledResources, List<ParticleData> unrecycledParticles, int timeUsed, int energyUsed, int recordTimeUsed, int recordEnergyUsed, List<SolutionRunner.SolutionError> errors) : this(currentLevel, recycledResources, unrecycledParticles,timeUsed, energyUsed, recordTimeUsed, recordEnergyUsed) {
        this.errors = errors;
    }
}
