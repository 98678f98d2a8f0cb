/*
 * Boost definition from the game data. GetBoostForAmountOfToys keeps the boosts whose toysNeeded
 * is at most the player's collected toy count.
 */
using System.Collections.Generic;

public class Boost {
    public string id;
    public string currencyName;
    public int freeAmount;
    public string title_key;
    public string description_key;
    public int toysNeeded;

    public static List<Boost> GetAllBoosts() => DAO.Instance.data.Boosts;

    public static List<Boost> GetBoostForAmountOfToys() => GetAllBoosts().FindAll(boost => boost.toysNeeded <= PlayerManager.Instance.GetCollectedToys().Count);
}
