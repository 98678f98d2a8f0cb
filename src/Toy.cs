/// <summary>
/// Data of one toy, tied by machineId to a machine.
/// </summary>
public class Toy {
    public string id;
    public string machineId;
}
