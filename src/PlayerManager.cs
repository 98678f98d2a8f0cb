using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's data: read from the save folder at start-up (a new player from the data's
/// defaults when there is none; the data's hatching slots at least) and saved after each change.
/// </summary>
public class PlayerManager : Singleton<PlayerManager> {
    public const int TUTORIAL_MACHINE_CLEANED_STEP = 6;
    public const int TUTORIAL_DONE_STEP = 7;

    public PlayerData player;
    public event Action<int, int, bool> OnChangePremiumCurrency;
    public event Action<string> OnNewToyUnlockedInMachine;
    public event Action<string, int> OnNewPuzzlePieceGranted;
    public event Action<string, int> OnPuzzlePieceMarkedAsSeen;
    public event Action<string> OnDailyTaskIncreased;
    public event Action<string> OnCompletedDailyTask;

    private string SavePath => Path.Combine(Application.persistentDataPath, "player.json");

    public void LoadPlayer() {
        player = JsonUtility.FromJson<PlayerData>(File.Exists(SavePath) ? File.ReadAllText(SavePath) : JsonUtility.ToJson(DAO.Instance.data.NewPlayer));
        while (player.slots.Count < DAO.Instance.data.NewPlayer.slots.Count) player.slots.Add(new SlotData());
    }

    public void SavePlayer() => File.WriteAllText(SavePath, JsonUtility.ToJson(player));

    public void SetPlayer(PlayerData pd, Action onFinish) {
        player = pd;
        SavePlayer();
        onFinish?.Invoke();
    }

    public int GetTutorialStep() => player.tutorialStep;

    public void AdvanceTutorialStep() {
        player.tutorialStep++;
        SavePlayer();
    }

    public bool IsTutorialDone() => player.tutorialStep >= TUTORIAL_DONE_STEP;

    public bool IsTutorialReadyForMachineCleaned() => player.tutorialStep == TUTORIAL_MACHINE_CLEANED_STEP;

    /// <summary>
    /// The machine's next reset; one interval ahead when it has none yet.
    /// </summary>
    public DateTime GetTimeToResetMachine(string machineId) {
        if (!player.machineResetTimes.ContainsKey(machineId)) SetNextReset(machineId);
        return player.machineResetTimes[machineId];
    }

    public void AddMachineResets() {
        player.machineResets++;
        SetNextReset(GetCurrentMachine());
    }

    private void SetNextReset(string machineId) {
        player.machineResetTimes[machineId] = DateTime.Now.AddSeconds(int.Parse(Config.GetConfig("machine_reset_interval_seconds").value));
        SavePlayer();
    }

    public void MarkProfileThatRatedUs() {
        player.ratedUs = true;
        SavePlayer();
    }

    public DateTime GetNextTimerWithFreeCoins() => player.nextFreeCoins;

    public List<string> GetCollectedToys() => player.collectedToys;

    public List<string> GetCollectedToys(string machineId) => player.collectedToys.FindAll(toy => ContentData.GetMachineForContent(toy)?.id == machineId);

    public string GetCurrentMachine() => player.currentMachine;

    public bool IsMachineUnlocked(string machineId) => player.unlockedMachines.Contains(machineId);

    public void MarkUnlockedMachine(string machineId) {
        player.unlockedMachines.Add(machineId);
        SavePlayer();
    }

    public bool IsUnlocked(string id) => player.unlockables.Contains(id);

    public void SetUnlockable(string id) {
        player.unlockables.Add(id);
        SavePlayer();
    }

    /// <summary>
    /// Records a collected toy: tells its machine, grants the next piece of that machine's current
    /// puzzle, and has the locked machines report their unlock progress.
    /// </summary>
    public void CollectToy(string toyId) {
        player.collectedToys.Add(toyId);
        string machineId = ContentData.GetMachineForContent(toyId).id;
        PuzzleConfig puzzle = CurrentPuzzle(machineId);
        int piece = puzzle == null ? 0 : GetGrantedPuzzlePiecesAmount(puzzle.id);
        bool granted = puzzle != null && piece < puzzle.pieces;
        if (granted) player.puzzlePieces.Add(PieceKey(puzzle.id, piece));
        SavePlayer();
        OnNewToyUnlockedInMachine?.Invoke(machineId);
        if (granted) OnNewPuzzlePieceGranted?.Invoke(puzzle.id, piece);
        MachineManager.Instance.ReportUnlockProgress();
    }

    public string GetCurrentPuzzleId() => CurrentPuzzle(GetCurrentMachine())?.id;

    /// <summary>
    /// The machine's first puzzle with pieces still to grant, else its last one.
    /// </summary>
    private PuzzleConfig CurrentPuzzle(string machineId) {
        List<PuzzleConfig> puzzles = DAO.Instance.data.Puzzles.FindAll(p => p.machineId == machineId);
        return puzzles.Find(p => GetGrantedPuzzlePiecesAmount(p.id) < p.pieces) ?? puzzles.LastOrDefault();
    }

    /// <summary>
    /// Pieces are granted in order, so a puzzle's granted pieces are its indexes from 0.
    /// </summary>
    public int GetGrantedPuzzlePiecesAmount(string puzzleId) => player.puzzlePieces.Count(piece => piece.StartsWith(PieceKey(puzzleId, "")));

    public bool AreAnyUnseenPuzzlePieceInPuzzle(string puzzleId) =>
        Enumerable.Range(0, GetGrantedPuzzlePiecesAmount(puzzleId)).Any(index => !player.seenPuzzlePieces.Contains(PieceKey(puzzleId, index)));

    public void MarkPuzzlePieceAsSeen(string puzzleId, int index) {
        if (!player.seenPuzzlePieces.Contains(PieceKey(puzzleId, index))) {
            player.seenPuzzlePieces.Add(PieceKey(puzzleId, index));
            SavePlayer();
        }
        OnPuzzlePieceMarkedAsSeen?.Invoke(puzzleId, index);
    }

    private static string PieceKey(string puzzleId, object index) => puzzleId + ":" + index;

    /// <summary>
    /// Advances each unfinished task of the type; a task tells its completion once, on reaching its goal.
    /// </summary>
    public void IncreaseDailyTaskWithType(string type, int amount) {
        foreach (Task task in DAO.Instance.data.Tasks.FindAll(t => t.type == type && TaskProgress(t.id) < t.goal)) {
            player.dailyTasks[task.id] = TaskProgress(task.id) + amount;
            SavePlayer();
            OnDailyTaskIncreased?.Invoke(task.id);
            if (TaskProgress(task.id) >= task.goal) OnCompletedDailyTask?.Invoke(task.id);
        }
    }

    private int TaskProgress(string taskId) => player.dailyTasks.TryGetValue(taskId, out int progress) ? progress : 0;

    /// <summary>
    /// The name of the first hatching slot with no egg, or empty when each holds one.
    /// </summary>
    public string GetFreeSlot() {
        int free = player.slots.FindIndex(s => string.IsNullOrEmpty(s.eggId));
        return free < 0 ? "" : "Slot" + free;
    }

    /// <summary>
    /// The fraction of the hatching time still left in the slot, from 0 to 1.
    /// </summary>
    public float PercentageTimeLeft(int slotIndex, float time) => Mathf.Clamp01((float)(player.slots[slotIndex].hatchEnd - DateTime.Now).TotalSeconds / time);

    /// <summary>
    /// The unlocked boosts that the player holds and has not applied in the slot yet.
    /// </summary>
    public List<string> GetBoostForSlot(int slotIndex) =>
        Boost.GetAllBoosts().Where(b => IsUnlocked(b.id) && GetCurrency(b.currencyName) > 0 && !player.slots[slotIndex].boosts.Contains(b.id)).Select(b => b.id).ToList();

    public int GetCoins() => GetCurrency(Currencies.COIN.ToString());

    public void SpendCoins(int coins) => AddCurrency(Currencies.COIN.ToString(), -coins);

    public bool HasEnoughCurrency(string currency, int amount) => GetCurrency(currency) >= amount;

    public bool SpendGems(int gems) {
        if (!HasEnoughCurrency(Currencies.GEM.ToString(), gems)) return false;
        AddCurrency(Currencies.GEM.ToString(), -gems);
        return true;
    }

    /// <summary>
    /// A gem price above 0 is paid first; with too few gems nothing is given.
    /// </summary>
    public void GiveInGameCurrency(string currency, int amount, int gemPrice) {
        if (gemPrice <= 0 || SpendGems(gemPrice)) AddCurrency(currency, amount);
    }

    private int GetCurrency(string currency) => player.currencies.TryGetValue(currency, out int amount) ? amount : 0;

    private void AddCurrency(string currency, int amount) {
        int old = GetCurrency(currency);
        player.currencies[currency] = old + amount;
        SavePlayer();
        if (currency == Currencies.GEM.ToString()) OnChangePremiumCurrency?.Invoke(old + amount, old, true);
    }
}
