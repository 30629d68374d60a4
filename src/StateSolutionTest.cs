/*
 * Runs the player's solution and reports the result. Entering enables the camera rail, disables
 * selection, hides the exit button, starts the run and pauses the level timer. While the run is
 * going, each update waits for errors or completion. Errors highlight each failing source and show
 * results with the error list. Completion compares against the saved records, saves any
 * improvement and shows the results. Both outcomes stop the run, and exit undoes the entry
 * changes, resets the solution and clears highlights.
 */
using System.Collections.Generic;

using ALTALIA.Save;

public class StateSolutionTest : GameStateManager.GameState {
    private CameraRailMover cameraRailMover;
    private SelectionManager selectionManager;
    private ContainerContents currentLevel;
    private UnityEngine.UI.Button exitButton;
    /// <summary>
    /// Highlighters switched to error display, kept so exit can turn them off again.
    /// </summary>
    private List<SelectHighlighter> errorHighlighters = new List<SelectHighlighter>();

    [SimpleInject(DependencyHierarchyType.DefaultGame)]
    public StateSolutionTest(GameStateManager stateManager, InGameUI inGameUI, CameraRailMover cameraRailMover, SelectionManager selectionManager) : base(stateManager) {
        this.cameraRailMover = cameraRailMover;
        this.selectionManager = selectionManager;
        exitButton = inGameUI.exitButton;
    }

    public override void OnStateEnter() {
        cameraRailMover.enabled = true;
        selectionManager.enabled = false;
        exitButton.gameObject.SetActive(false);

        errorHighlighters.Clear();
        SolutionRunner.StartRun();
        currentLevel = SolutionRunner.GetCurrentLevel();
        // The level timer is keyed by level name and paused while testing.
        GameTimers.SetTimerPaused(currentLevel.name, true);
    }

    public override void OnStateUpdate() {
        // Both result branches below call StopRun before finishing.
        if (!SolutionRunner.SolutionRunning())
            return;

        float time = GameTimers.GetTimer(currentLevel.name);
        int energy = SolutionRunner.GetSolutionUsedEnergy();
        // Duration is floored, so 12.8 seconds counts as 12.
        int duration = UnityEngine.Mathf.FloorToInt(SolutionRunner.GetSolutionDuration());
        int recordTime = 0;
        int recordEnergy = 0;

        selectionManager.ClearSelection();

        // On errors the run's own figures are passed as the record values, and nothing is saved.
        if (SolutionRunner.SolutionHasErrors()) {
            recordTime = duration;
            recordEnergy = energy;

            List<SolutionRunner.SolutionError> errors = SolutionRunner.GetErrorMessages();
            foreach (SolutionRunner.SolutionError error in errors) {
                // Error sources without a SelectHighlighter are skipped.
                SelectHighlighter highlighter = error.source.GetComponent<SelectHighlighter>();
                if (highlighter != null) {
                    errorHighlighters.Add(highlighter);
                    highlighter.SetHighlights(HighlightType.Error);
                }
            }

            SidebarTestResultsData results = new SidebarTestResultsData(SolutionRunner.GetCurrentLevel(), SolutionRunner.GetRecycledResources(), SolutionRunner.GetUnrecycledParticles(), duration, energy, recordTime, recordEnergy, errors);

            SolutionRunner.StopRun();
            SidebarMenu.use.ShowPanelFromData(results);
        } else if (SolutionRunner.SolutionFinished()) {
            string shorthandSolution = SolutionShorthandUtility.SolutionToShorthand();

            LevelSaveData levelSave = GameSave.data.GetLevelSaveData(currentLevel.name, true);
            bool firstSolve = false;
            // A negative recordEnergy marks a level with no recorded solve; this run's figures
            // then become the records.
            if (levelSave == null || levelSave.recordEnergy < 0) {
                recordTime = duration;
                recordEnergy = energy;
                firstSolve = true;
                GameAnalytics.LevelFirstSolve(currentLevel, time, energy, duration, shorthandSolution);
            } else {
                recordTime = levelSave.recordTime;
                recordEnergy = levelSave.recordEnergy;
                GameAnalytics.LevelSolutionAdjust(currentLevel, energy, duration, shorthandSolution);
            }

            bool saveChanged = false;
            // Each record improves independently. With records of 30 s and 120 energy, a 25 s /
            // 140 run lowers only recordTime to 25. The panel still receives 30 and 120, because
            // the locals are not updated.
            if (duration < recordTime) {
                levelSave.recordTime = duration;
                saveChanged = true;
            }

            if (energy < recordEnergy) {
                levelSave.recordEnergy = energy;
                saveChanged = true;
            }

            // On a first solve the comparisons above are false, since the locals equal this run's
            // figures, so both records are written here.
            if (firstSolve) {
                levelSave.recordTime = duration;
                levelSave.recordEnergy = energy;
                saveChanged = true;
            }

            if (saveChanged) {
                GameSave.Save();
            }

            SidebarTestResultsData results = new SidebarTestResultsData(SolutionRunner.GetCurrentLevel(), SolutionRunner.GetRecycledResources(), SolutionRunner.GetUnrecycledParticles(), duration, energy, recordTime, recordEnergy);
            SolutionRunner.StopRun();
            SidebarMenu.use.ShowPanelFromData(results);
        }
    }

    public override void OnStateExit() {
        cameraRailMover.enabled = false;
        selectionManager.enabled = true;
        exitButton.gameObject.SetActive(true);
        // Stops and resets even when an update branch already stopped the run.
        SolutionRunner.StopRun();
        SolutionRunner.ResetSolution();

        foreach (SelectHighlighter highlighter in errorHighlighters) {
            highlighter.SetHighlights(HighlightType.Off);
        }

        errorHighlighters.Clear();
    }
}
