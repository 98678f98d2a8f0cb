/*
 * Entity component that marks a machine item and holds its egg.
 */
using Entitas;

public class ItemComponent : IComponent {
    public Egg egg;
}
