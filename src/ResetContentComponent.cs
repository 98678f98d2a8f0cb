/*
 * An Entitas flag component with no data; its presence is the signal.
 */
using Entitas;

public class ResetContentComponent : IComponent {
}
