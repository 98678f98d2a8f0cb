public static class ContentData {
    public static Machine GetMachineForContent(string id) => MachineManager.Instance.GetMachine(DAO.Instance.data.Items.Toy.Find(toy => toy.id == id)?.machineId);
}
