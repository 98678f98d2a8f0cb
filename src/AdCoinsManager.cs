/// <summary>
/// Coins for one ad: a base amount and more for each toy collected.
/// </summary>
public class AdCoinsManager : Singleton<AdCoinsManager> {
    public int GetCoinsAmountPerToysOwned() =>
        int.Parse(Config.GetConfig("ad_coins_base").value) + PlayerManager.Instance.GetCollectedToys().Count * int.Parse(Config.GetConfig("ad_coins_per_toy").value);
}
