/*
 * Root of the data read from data.json: config, items, machines, tasks, boosts, egg times, store
 * items, texts and the new player's data.
 */
using System.Collections.Generic;

public class GameData {
    public List<Config> Config;
    public ItemsData Items;
    public List<Machine> Machines;
    public List<PuzzleConfig> Puzzles;
    public List<Task> Tasks;
    public List<Boost> Boosts;
    public List<EggTime> EggTimes;
    public List<IAP> IAP;
    public Dictionary<string, string> Texts;
    public PlayerData NewPlayer;
}
