/*
 * Shows the bubble with a text for a given number of seconds, with isClawbertTalking set
 * meanwhile.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mascot's speech bubble: says a text for some seconds.
/// </summary>
public class ClawbertSpeakBehaviour : MonoBehaviour {
    [SerializeField] Text bubble;
    public bool isClawbertTalking;

    public void Speak(string text, float seconds) {
        // Stopping earlier coroutines lets a new line replace one still showing, so an older timer
        // cannot hide the new text early.
        StopAllCoroutines();
        StartCoroutine(Talk(text, seconds));
    }

    private IEnumerator Talk(string text, float seconds) {
        isClawbertTalking = true;
        bubble.text = text;
        bubble.gameObject.SetActive(true);
        yield return new WaitForSeconds(seconds);
        bubble.gameObject.SetActive(false);
        isClawbertTalking = false;
    }
}
