/*
 * Plain serializable record of one player's progress; PlayerManager reads it, changes it and
 * writes it back.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The player's progress, saved as JSON; currencies are kept by name.
/// </summary>
[Serializable]
public class PlayerData {
    /// <summary>
    /// Compared with PlayerManager's steps 6 (machine cleaned) and 7 (done).
    /// </summary>
    public int tutorialStep;
    public bool ratedUs;
    public DateTime nextFreeCoins;
    public string currentMachine;
    public Dictionary<string, int> currencies = new Dictionary<string, int>();
    public List<string> collectedToys = new List<string>();
    public List<SlotData> slots = new List<SlotData>();
    public List<string> unlockedMachines = new List<string>();
    public List<string> unlockables = new List<string>();
    /// <summary>
    /// Keys of the form puzzleId:index, granted in index order from 0.
    /// </summary>
    public List<string> puzzlePieces = new List<string>();
    public List<string> seenPuzzlePieces = new List<string>();
    public Dictionary<string, int> dailyTasks = new Dictionary<string, int>();
    public Dictionary<string, DateTime> machineResetTimes = new Dictionary<string, DateTime>();
    public int machineResets;
}
