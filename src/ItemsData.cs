using System.Collections.Generic;

public class ItemsData {
    public List<Toy> Toy;
}
