/*
 * Init fills the labels from the IAP entry and must come before Buy; Buy records the item on the
 * store popup before paying, whatever the outcome.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// A store item: coin items are paid in gems, gem items through billing, given once paid.
/// </summary>
public class StoreItemController : MonoBehaviour {
    [SerializeField] Text amount;
    [SerializeField] Text price;
    private IAP item;
    private PopupStoreController store;

    public void Init(IAP item, PopupStoreController store) {
        this.item = item;
        this.store = store;
        amount.text = item.givenAmount + " " + item.givenType;
        price.text = item.price;
    }

    public void Buy() {
        store.storeItemBought = item;
        if (item.givenType == Currencies.COIN.ToString()) {
            // For coin items the price text is read as a whole number of gems; with too few gems
            // nothing is given.
            PlayerManager.Instance.GiveInGameCurrency(item.givenType, item.givenAmount, int.Parse(item.price));
        } else {
            UnityPurchasing.Purchase(item.id, paid => {
                // Gems are given only when the purchase reports payment, with no gem price.
                if (paid) PlayerManager.Instance.GiveInGameCurrency(item.givenType, item.givenAmount, 0);
            });
        }
    }
}
