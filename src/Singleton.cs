using UnityEngine;

/// <summary>
/// The scene's one T, found or made on first use; null once it has been destroyed at teardown.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T instance;

    public static T Instance {
        get {
            if (instance == null) {
                T found = FindObjectOfType<T>();
                if (found != null || instance is null) {
                    instance = found ?? new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
