// Stand-in for the Entitas ECS core: entities that hold components by type, and contexts that
// make, list and remove them. The game's generated part (Contexts, GameEntity) is the project's.
using System;
using System.Collections.Generic;

namespace Entitas {
    public interface IComponent { }

    public class Entity {
        readonly Dictionary<Type, IComponent> components = new Dictionary<Type, IComponent>();
        internal Action destroy;

        public void AddComponent(IComponent component) => components[component.GetType()] = component;
        public void RemoveComponent<T>() where T : IComponent => components.Remove(typeof(T));
        public bool HasComponent<T>() where T : IComponent => components.ContainsKey(typeof(T));
        public T GetComponent<T>() where T : IComponent => (T)components[typeof(T)];
        public void Destroy() => destroy();
    }

    public class Context<TEntity> where TEntity : Entity, new() {
        readonly List<TEntity> entities = new List<TEntity>();

        public TEntity CreateEntity() {
            var e = new TEntity();
            e.destroy = () => entities.Remove(e);
            entities.Add(e);
            return e;
        }

        public TEntity[] GetEntities() => entities.ToArray();
        public void Reset() => entities.Clear();
    }
}
