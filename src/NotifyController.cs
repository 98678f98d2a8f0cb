using UnityEngine;

/// <summary>
/// A notification badge; the tap it tells of hides it.
/// </summary>
public class NotifyController : MonoBehaviour {
    public void OnClick() => gameObject.SetActive(false);
}
