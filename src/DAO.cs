using UnityEngine;

/// <summary>
/// The game's data, read from Resources/data.json.
/// </summary>
public class DAO : Singleton<DAO> {
    public GameData data;

    public void LoadData() => data = JsonUtility.FromJson<GameData>(Resources.Load<TextAsset>("data").text);
}
