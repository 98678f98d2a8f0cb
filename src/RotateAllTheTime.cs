/*
 * Spins the object about its z axis at speed degrees per second.
 */
using UnityEngine;

public class RotateAllTheTime : MonoBehaviour
{
    public float speed = 180;

    void Update()
    {
        transform.Rotate(Vector3.forward * speed * Time.deltaTime);
    }
}
