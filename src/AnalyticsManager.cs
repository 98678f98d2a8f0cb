/*
 * Sends tutorial steps and gem-paid world unlocks as Unity Analytics custom events with named
 * parameters.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsManager : Singleton<AnalyticsManager> {
    public void TutorialSteps(string step) => Analytics.CustomEvent("tutorial_step", new Dictionary<string, object> { { "step", step } });

    public void ReportWorldUnlockedWithGems(string machineId, int gems) =>
        Analytics.CustomEvent("world_unlocked_with_gems", new Dictionary<string, object> { { "machine", machineId }, { "gems", gems } });
}
