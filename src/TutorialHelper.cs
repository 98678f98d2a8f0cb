/// <summary>
/// A static shortcut: true once the tutorial step reaches 7.
/// </summary>
public static class TutorialHelper {
    public static bool IsTutorialDone() => PlayerManager.Instance.IsTutorialDone();
}
