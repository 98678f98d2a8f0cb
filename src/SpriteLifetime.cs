/*
 * Destroys its own GameObject once lifetime seconds have passed after Start.
 */
using UnityEngine;

public class SpriteLifetime : MonoBehaviour {
    [SerializeField] private float lifetime;
    void Start () {
		Destroy(gameObject, lifetime);
	}
}
