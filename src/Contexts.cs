/*
 * Holds the shared game context in which all entities live.
 */
namespace Entitas {
    public class Contexts {
        public static Contexts sharedInstance = new Contexts();
        public Context<GameEntity> game = new Context<GameEntity>();
    }
}
