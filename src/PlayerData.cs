using System;
using System.Collections.Generic;

/// <summary>
/// The player's progress, saved as JSON; currencies are kept by name.
/// </summary>
[Serializable]
public class PlayerData {
    public int tutorialStep;
    public bool ratedUs;
    public DateTime nextFreeCoins;
    public string currentMachine;
    public Dictionary<string, int> currencies = new Dictionary<string, int>();
    public List<string> collectedToys = new List<string>();
    public List<SlotData> slots = new List<SlotData>();
}
