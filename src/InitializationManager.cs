/// <summary>
/// Loads the data, its texts and the player first thing, so the other scripts can wait for IsReady.
/// </summary>
public class InitializationManager : Singleton<InitializationManager> {
    private bool ready;

    private void Awake() {
        DAO.Instance.LoadData();
        PlayerManager.Instance.LoadPlayer();
        ready = true;
    }

    public bool IsReady() => ready;
}
