using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A toast: shows its text and hides itself a few seconds after it appears.
/// </summary>
public class FloatingNotifyBehaviour : MonoBehaviour {
    [SerializeField] protected Text text;

    private void OnEnable() => StartCoroutine(HideLater());

    private IEnumerator HideLater() {
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }
}
