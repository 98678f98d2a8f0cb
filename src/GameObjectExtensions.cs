/*
 * Returns the existing component of a type, adding one only if none is found.
 */
using UnityEngine;

public static class GameObjectExtensions {
    public static T AddUniqueComponent<T>(this GameObject go) where T : Component => go.GetComponent<T>() ?? go.AddComponent<T>();
}
