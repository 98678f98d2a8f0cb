/// <summary>
/// Store item definition: what it gives, how much, its price and prefab names.
/// </summary>
public class IAP {
    public string id;
    public string givenType;
    public int givenAmount;
    public string price;
    public string itemPrefab;
    public string givenPrefab;
}
