using System;
using System.Collections;

/// <summary>
/// Tells, once the game is ready, whether a hatching slot is free.
/// </summary>
public class EggManager : Singleton<EggManager> {
    public event Action<bool> hasNextFreeSlot;

    private IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }
        hasNextFreeSlot?.Invoke(PlayerManager.Instance.GetFreeSlot() != "");
    }
}
