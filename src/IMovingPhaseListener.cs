/// <summary>
/// Implemented by objects notified when a moving phase runs.
/// </summary>
public interface IMovingPhaseListener {
    void MovingPhase();
}
