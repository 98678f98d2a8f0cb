/*
 * Shows the lock icon only while the machine is reported locked.
 */
using UnityEngine;

public class WorldSelectMachineController : MonoBehaviour {
    [SerializeField] GameObject lockedIcon;

    public void OnUnlockButtonPressed(bool unlocked) => lockedIcon.SetActive(!unlocked);
}
