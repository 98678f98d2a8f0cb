using System.Collections;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Once the game is ready, signs in and reads the cloud save: one that differs from the local
/// player is offered in "PopupOnlineSavedData", else the local player is written to the cloud.
/// </summary>
public class GooglePlayController : MonoBehaviour {
    private IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }
        PlayGamesPlatform.Instance.Authenticate(signedIn => {
            if (!signedIn) return;
            string saved = PlayGamesPlatform.Instance.ReadSavedGame();
            PlayerData cloud = saved != "" ? JsonUtility.FromJson<PlayerData>(saved) : null;
            if (cloud == null || JsonUtility.ToJson(cloud) == JsonUtility.ToJson(PlayerManager.Instance.player)) {
                ContinueWithCheckForProgress();
                return;
            }
            PopupOnlineSavedData popup = PopupManager.Instance.GetPopup("PopupOnlineSavedData").GetComponent<PopupOnlineSavedData>();
            popup.Init(this, cloud);
            popup.ShowPopup();
        });
    }

    public void ContinueWithCheckForProgress() => PlayGamesPlatform.Instance.WriteSavedGame(JsonUtility.ToJson(PlayerManager.Instance.player));
}
