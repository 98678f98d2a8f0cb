using System.Collections.Generic;

public class GameData {
    public List<Config> Config;
    public List<IAP> IAP;
    public Dictionary<string, string> Texts;
    public PlayerData NewPlayer;
}
