/// <summary>
/// A daily task; PlayerManager advances unfinished tasks of a type toward goal.
/// </summary>
public class Task {
    public string id;
    public string type;
    public int goal;
    public string textKey;
}
