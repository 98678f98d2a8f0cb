using UnityEngine;

/// <summary>
/// Hatching by rarity: the time in seconds, and the coins that hatch the egg at once.
/// </summary>
public class EggTime {
    public string rarity;
    public int time;
    public int coinCost;
    public int coinCostPerToy;

    /// <summary>
    /// The rarity's cost and more per toy collected in the machine, for the fraction of time left.
    /// </summary>
    public static int GetCoinCost(int toysCollected, string rarity, float timeLeft, string machineId) {
        EggTime eggTime = DAO.Instance.data.EggTimes.Find(t => t.rarity == rarity);
        return Mathf.CeilToInt((eggTime.coinCost + eggTime.coinCostPerToy * toysCollected) * timeLeft);
    }
}
