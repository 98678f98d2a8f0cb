/// <summary>
/// The mimic minigame's machine, run as the main one.
/// </summary>
public class GameMimicController : GameController {
}
