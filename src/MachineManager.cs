using System;

/// <summary>
/// The worlds; each locked one reports its unlock progress when a toy is collected.
/// </summary>
public class MachineManager : Singleton<MachineManager> {
    public event Action<string, int, int> OnMachineUnlockProgress;

    public Machine GetMachine(string id) => DAO.Instance.data.Machines.Find(machine => machine.id == id);

    public void ReportUnlockProgress() {
        foreach (Machine machine in DAO.Instance.data.Machines.FindAll(m => !PlayerManager.Instance.IsMachineUnlocked(m.id))) {
            OnMachineUnlockProgress?.Invoke(machine.id, PlayerManager.Instance.GetCollectedToys().Count, machine.toysToUnlockAmount);
        }
    }
}
