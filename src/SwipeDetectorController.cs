using System;
using UnityEngine;

/// <summary>
/// Tells each swipe of the pointer, pressed and released while this object is shown.
/// </summary>
public class SwipeDetectorController : MonoBehaviour {
    public enum Direction { Up, Down, Left, Right }

    public event Action<Direction> OnSwipeEvent;
    private const float minSwipeDistance = 50;
    private Vector3 start;

    private void Update() {
        if (Input.GetMouseButtonDown(0)) start = Input.mousePosition;
        if (!Input.GetMouseButtonUp(0)) return;
        Vector3 move = Input.mousePosition - start;
        if (move.magnitude < minSwipeDistance) return;
        if (Math.Abs(move.x) > Math.Abs(move.y)) {
            OnSwipeEvent?.Invoke(move.x > 0 ? Direction.Right : Direction.Left);
        } else {
            OnSwipeEvent?.Invoke(move.y > 0 ? Direction.Up : Direction.Down);
        }
    }
}
