/*
 * An Entitas component that gives an entity one IMovingPhaseListener.
 */
using Entitas;

public class MovingPhaseListenerComponent : IComponent {
    public IMovingPhaseListener value;
}
