/// <summary>
/// Looks up a daily task definition by id in the game data.
/// </summary>
public class DailyTaskManager : Singleton<DailyTaskManager> {
    public Task GetTaskById(string id) => DAO.Instance.data.Tasks.Find(task => task.id == id);
}
