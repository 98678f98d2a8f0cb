using System.Collections.Generic;
using System.Linq;
using Entitas;

/// <summary>
/// The machine's items: entities holding an egg.
/// </summary>
public static class ItemsHelper {
    public static GameEntity CreateEgg(Egg egg, Context<GameEntity> context) => context.CreateEntity().AddItem(egg);

    public static List<GameEntity> GetItems() => Contexts.sharedInstance.game.GetEntities().Where(e => e.HasComponent<ItemComponent>()).ToList();
}
