// Stand-in for the cloud saved games service with sign-in (GooglePlayGames): signing in works;
// the one saved game is the file cloud.json in the save folder, which a person may write by hand.
using System;
using System.IO;

namespace GooglePlayGames {
    public class PlayGamesPlatform {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        static string SavePath => Path.Combine(UnityEngine.Application.persistentDataPath, "cloud.json");

        public void Authenticate(Action<bool> onSignedIn) => onSignedIn(true);
        public string ReadSavedGame() => File.Exists(SavePath) ? File.ReadAllText(SavePath) : "";
        public void WriteSavedGame(string data) => File.WriteAllText(SavePath, data);
    }
}
