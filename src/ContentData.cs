/// <summary>
/// Finds the machine of a toy or egg id, searching toys first and then eggs.
/// </summary>
public static class ContentData {
    public static Machine GetMachineForContent(string id) {
        ItemsData items = DAO.Instance.data.Items;
        return MachineManager.Instance.GetMachine(items.Toy.Find(toy => toy.id == id)?.machineId ?? items.Egg.Find(egg => egg.id == id)?.machineId);
    }
}
