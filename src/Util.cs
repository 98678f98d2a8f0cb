/*
 * Static helpers for time text, the talking character, the store page and popup, and the ad offer
 * wall.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Util {
    /// <summary>
    /// Hours are total hours, so 1 day 2 h 3 min 4 s gives 26:03:04.
    /// </summary>
    public static string FormatTime(TimeSpan time) => string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);

    public static ClawbertSpeakBehaviour GetClawbertSpeakObject() => UnityEngine.Object.FindObjectOfType<ClawbertSpeakBehaviour>();

    public static void ClawbertSpeak(string text, float seconds) => GetClawbertSpeakObject().Speak(text, seconds);

    /// <summary>
    /// Chooses the Amazon or Google Play page by installer, then appends the app identifier.
    /// </summary>
    public static string GetStoreUrl() => (Utils.IsAmazon() ? "https://www.amazon.com/gp/mas/dl/android?p=" : "https://play.google.com/store/apps/details?id=") + Application.identifier;

    public static void OpenStore() => PopupManager.Instance.GetPopup("PopupStore").GetComponent<PopupBaseController>().ToggleVisibility();

    public static void OfferWallExit() => Advertisement.ShowOfferWall();

    /// <summary>
    /// Toggles only when hidden, so an open store popup stays open.
    /// </summary>
    public static void OpenStoreIfNotVisible() {
        if (!PopupManager.Instance.GetPopup("PopupStore").GetComponent<PopupBaseController>().IsVisible()) OpenStore();
    }
}
