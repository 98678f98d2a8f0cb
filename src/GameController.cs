using System.Linq;
using Entitas;
using UnityEngine;

/// <summary>
/// Runs the machine's systems each frame: a content reset replaces the items with the current
/// machine's eggs, which moves the content; a moving phase tells every listener.
/// </summary>
public class GameController : MonoBehaviour {
    private void Update() {
        Context<GameEntity> game = Contexts.sharedInstance.game;
        if (game.GetEntities().Any(e => e.HasComponent<ResetContentComponent>())) {
            foreach (GameEntity e in game.GetEntities().Where(e => e.HasComponent<ResetContentComponent>() || e.HasComponent<ItemComponent>())) {
                e.Destroy();
            }
            DAO.Instance.data.Items.Egg.FindAll(egg => egg.machineId == PlayerManager.Instance.GetCurrentMachine()).ForEach(egg => ItemsHelper.CreateEgg(egg, game));
            game.CreateEntity().IsMovingPhase(true);
        }

        GameEntity[] phases = game.GetEntities().Where(e => e.HasComponent<MovingPhaseComponent>()).ToArray();
        if (phases.Length == 0) return;
        foreach (GameEntity e in phases) {
            e.Destroy();
        }
        foreach (GameEntity e in game.GetEntities().Where(e => e.HasComponent<MovingPhaseListenerComponent>())) {
            e.GetComponent<MovingPhaseListenerComponent>().value.MovingPhase();
        }
    }

    public void ResetMinigame() => Contexts.sharedInstance.game.CreateEntity().IsResetContent(true);

    private void OnDestroy() => Contexts.sharedInstance.game.Reset();
}
