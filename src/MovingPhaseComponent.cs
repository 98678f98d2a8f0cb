using Entitas;

/// <summary>
/// Flags that the machine's content has moved.
/// </summary>
public class MovingPhaseComponent : IComponent {
}
