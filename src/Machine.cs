/// <summary>
/// Data of one machine; MachineManager measures unlock progress as collected toys against
/// toysToUnlockAmount.
/// </summary>
public class Machine {
    public string id;
    public string machineName;
    public int toysToUnlockAmount;
    public int gemsUnlockAmount;
}
