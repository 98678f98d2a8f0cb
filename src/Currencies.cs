/// <summary>
/// The two currencies; COIN's name is compared with IAP givenType strings.
/// </summary>
public enum Currencies {
    COIN,
    GEM
}
