using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's data: read from the save folder at start-up (a new player from the data's
/// defaults when there is none) and saved after each change.
/// </summary>
public class PlayerManager : Singleton<PlayerManager> {
    public const int TUTORIAL_DONE_STEP = 7;

    public PlayerData player;
    public event Action<int, int, bool> OnChangePremiumCurrency;

    private string SavePath => Path.Combine(Application.persistentDataPath, "player.json");

    public void LoadPlayer() {
        player = JsonUtility.FromJson<PlayerData>(File.Exists(SavePath) ? File.ReadAllText(SavePath) : JsonUtility.ToJson(DAO.Instance.data.NewPlayer));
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

    public void MarkProfileThatRatedUs() {
        player.ratedUs = true;
        SavePlayer();
    }

    public DateTime GetNextTimerWihtFreeCoins() => player.nextFreeCoins;

    public List<string> GetcollectedToys() => player.collectedToys;

    public string GetCurrentMachine() => player.currentMachine;

    /// <summary>
    /// The name of the first hatching slot with no egg, or empty when each holds one.
    /// </summary>
    public string GetFreeSlot() {
        int free = player.slots.FindIndex(s => string.IsNullOrEmpty(s.eggId));
        return free < 0 ? "" : "Slot" + free;
    }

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
