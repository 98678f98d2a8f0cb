/*
 * Entity type of the game context. The Add methods attach a data component and return the entity
 * for chaining. The Is methods, through Flag, add a flag component for true and remove it for
 * false.
 */
namespace Entitas {
    /// <summary>
    /// Generated: the game context's entity, with a method for each of its components.
    /// </summary>
    public sealed class GameEntity : Entity {
        public GameEntity AddItem(Egg egg) {
            AddComponent(new ItemComponent { egg = egg });
            return this;
        }

        public GameEntity AddMovingPhaseListener(IMovingPhaseListener value) {
            AddComponent(new MovingPhaseListenerComponent { value = value });
            return this;
        }

        public GameEntity IsResetContent(bool value) => Flag<ResetContentComponent>(value);

        public GameEntity IsMovingPhase(bool value) => Flag<MovingPhaseComponent>(value);

        private GameEntity Flag<T>(bool value) where T : IComponent, new() {
            if (value) AddComponent(new T()); else RemoveComponent<T>();
            return this;
        }
    }
}
