/// <summary>
/// A scene-wide singleton that holds only a transition flag.
/// </summary>
public class TransitionSceneManager : Singleton<TransitionSceneManager> {
    public bool isTransitioning;
}
