using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tints its Text red while the player has less than requiredCoins of the currency.
/// </summary>
public class NotEnoughCoinsTextTinting : MonoBehaviour {
    public Currencies currencyToCheck = Currencies.COIN;
    public int requiredCoins;

    private void Update() => GetComponent<Text>().color = PlayerManager.Instance.HasEnoughCurrency(currencyToCheck.ToString(), requiredCoins) ? Color.white : Color.red;
}
