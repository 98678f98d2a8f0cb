/*
 * Instantiates a Resources prefab by name under a parent, with worldPositionStays false.
 */
using UnityEngine;

namespace Jalvinix.Common {
    public static class AssetHelper {
        public static GameObject InstantiateAsset(string prefabName, Transform parent) => Object.Instantiate(Resources.Load<GameObject>(prefabName), parent, false);
    }
}
