/// <summary>
/// An egg placed in a hatching slot, with its timing definition.
/// </summary>
public class EggInstance {
    public Egg eggDefinition;
    public EggTime eggTimeDefinition;
    public int slotIndex;
}
