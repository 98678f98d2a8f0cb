/// <summary>
/// Key/value setting from the game data, looked up by key; GetConfig returns null when the key is
/// absent.
/// </summary>
public class Config {
    public string key;
    public string value;

    public static Config GetConfig(string key) => DAO.Instance.data.Config.Find(c => c.key == key);
}
