/*
 * Egg and toy definitions from the game data.
 */
using System.Collections.Generic;

public class ItemsData {
    public List<Egg> Egg;
    public List<Toy> Toy;
}
