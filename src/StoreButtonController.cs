/*
 * Tap handler that opens the store through Util.OpenStore.
 */
using UnityEngine;

public class StoreButtonController : MonoBehaviour
{
    public void OnStoreButtonTap()
    {
        Util.OpenStore();
    }
}
