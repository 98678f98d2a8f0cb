/*
 * Starts a fresh scene for each test from JSON saves, and finds objects and popups in it by path
 * or by name.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scene with a save folder of its own, holding the given saves.</summary>
static class TestScene {
    /// <summary>
    /// A null argument writes no file, and the new temporary folder keeps saves from earlier loads
    /// out. Host.Build is set before the scene loads.
    /// </summary>
    public static void Load(string playerJson = null, string cloudJson = null) {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        if (playerJson != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "player.json"), playerJson);
        if (cloudJson != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "cloud.json"), cloudJson);
        Host.Build = GameScene.Build;
        SceneManager.LoadScene("Main");
    }

    public static T Get<T>(string path) => Host.Find(path).GetComponent<T>();

    public static PopupBaseController Popup(string name) => PopupManager.Instance.GetPopup(name).GetComponent<PopupBaseController>();
}
