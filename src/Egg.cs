/// <summary>
/// Egg definition: its machine, rarity and description.
/// </summary>
public class Egg {
    public string id;
    public string machineId;
    public string rarity;
    public string eggDescription;
}
