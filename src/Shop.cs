/*
 * Sells in-app products through the Prime31 IAP plugin. On Awake it builds a local catalog,
 * initializes the plugin and requests product data for each active SKU. Purchase and restore calls
 * hand their results to callbacks that, on success, route the SKU through AddCoins or
 * AddNonConsumable to ItemReceived, which raises onItemBought for listeners. AddCoins and
 * AddNonConsumable act only on the SKU held in Constants.SKU_ITEM_UNLOCK. Every lookup method
 * searches the lists that UpdateInApps fills, so they find nothing until Awake has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public delegate void ItemBought(string item);

    public Shop()
    {
        this.CurrentlySelected = string.Empty;
        this.IsBuying = false;
        this.IsVehicle = false;
    }

    public event ItemBought onItemBought;

    public int CurrentlySelectedFieldId { get; set; }

    public bool IsBuying { get; set; }

    public string CurrentlySelected { get; set; }

    public bool IsVehicle { get; set; }

    private Text[] coinsArray;

    private List<InAppItem> allConsumables = new List<InAppItem>();

    private List<InAppNonConsumable> allNonConsumables = new List<InAppNonConsumable>();

    public void Awake()
    {
        // Set before the catalog is built and before any purchase handler compares against it.
        Constants.SKU_ITEM_UNLOCK = "unlock_game";

        // The catalog must exist before GetAllSKUs builds the request list below.
        UpdateInApps();
        
        IAP.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        // The callback only logs what the store returned and changes no catalog state.
        IAP.requestProductData(this.GetAllSKUs(), delegate(List<IAPProduct> productList) {
            Debug.Log("Unity_Product list received");
            Debug.Log("Unity_Product list count = " + productList.Count);
            if(productList.Count > 0)
            {
                Debug.Log("Unity_Product list First = " + productList[0].productId);
            }

            for (int i = 0; i < productList.Count; i++)
            {
                var product = productList[i];
                var myId = product.productId.ToString();
                var myTitle = product.title.ToString();
                var myPrice = product.price.ToString();
            }

            Utils.logObject(productList);
        });
    }

    #region "In App Purchases"

    private static Action<List<IAPProduct>> productDataCallback;

    public void AddCoins(string productId)
    {
        Debug.Log("Unity_Shop-> AddCoins" + productId);

        // Only the unlock SKU is rewarded: listeners are told first, then the game view gets
        // UnlockGameResponce. Any other SKU is logged and ignored.
        if (productId == Constants.SKU_ITEM_UNLOCK)
        {            
            this.ItemReceived(productId);

            GameController.instance.view.UnlockGameResponce();
        }
    }

    /// <summary>
    /// Called when a non-consumable product is purchased
    /// </summary>
    /// <param name="productId">Non-consumable sku</param>
    public void AddNonConsumable(string productId)
    {
        // Unlike AddCoins, this only raises the event and does not notify the game view.
        if (productId == Constants.SKU_ITEM_UNLOCK)
        {
            this.ItemReceived(productId);
        }
    }

    /// <summary>
    /// Fires the ItemBought event if someone is listening
    /// </summary>
    /// <param name="productName">Bought product</param>
    private void ItemReceived(string productName)
    {
        Debug.Log("Unity_ItemReceived: " + productName);
        // fire our event if someone is listening          
        if (this.onItemBought != null)
        {
            // Runs only when someone has subscribed, since an event with no subscribers is null.
            this.onItemBought(productName);
        }
    }

    public void RestoreTransactions()
    {
        // The callback runs once per restored product, and SKUs missing from allNonConsumables are
        // ignored.
        IAP.restoreCompletedTransactions(delegate(string productId) {
            Debug.Log("Unity_restored purchased product: " + productId);
            // only restore nonconsumables
            if (this.IsItemNonConsumableForName(productId))
            {
                Debug.Log("Unity_nonconsumable restored: " + productId);
                this.ItemReceived(productId);
            }
        });
    }
    
    public void PurchaseConsumable(string productId)
    {
        // On success the SKU goes to AddCoins; on failure only the error is logged.
        IAP.purchaseConsumableProduct(productId, delegate(bool didSucceed, string error) {
            Debug.Log("Unity_purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                this.AddCoins(productId);
            }
            else
            {
                Debug.Log("Unity_purchase error: " + error);
            }
        });
    }

    public void PurchaseNonConsumable(string productId)
    {
        Debug.LogError("Unity_Shop->PurchaseNonConsumable " + productId);

        // On success the SKU goes to AddNonConsumable, which raises onItemBought for the unlock
        // SKU.
        IAP.purchaseNonconsumableProduct(productId, delegate(bool didSucceed, string error) {
            Debug.Log("Unity_purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                this.AddNonConsumable(productId);
            }
            else
            {
                Debug.Log("Unity_purchase error: " + error);
            }
        });
    }

    #endregion "In App Purchases"

    public void UpdateInApps()
    {
        // Clearing first makes repeated calls rebuild the catalog instead of adding duplicates.
        this.allConsumables.Clear();
        this.allNonConsumables.Clear();
        // This is the only item the catalog holds; allConsumables stays empty.
        InAppNonConsumable unlockGame = new InAppNonConsumable("1.99$", 1, InAppType.Timer, "unlock_game", "Inapp/unlockTimer", new string[] {"unlock_game"});
        this.allNonConsumables.Add(unlockGame);
    }

    public string[] GetAllSKUs()
    {
        // Consumable SKUs come first, then non-consumables, and inactive items are left out. With
        // the current catalog the result is {"unlock_game"} if that item is Active, and empty
        // otherwise.
        List<string> list = new List<string>();
        for (int i = 0; i < this.allConsumables.Count; i++)
        {
            if (this.allConsumables[i].Active)
            {
                list.Add(this.allConsumables[i].Sku_item);
            }
        }
        foreach (InAppNonConsumable current in this.allNonConsumables)
        {
            if (current.Active)
            {
                list.Add(current.Sku_item);
            }
        }
        return list.ToArray();
    }

    public bool IsInAppItemConsumable(string inappName)
    {
        // Matches by SKU whether or not the item is Active, unlike GetInAppRewardForName.
        InAppItem x = this.allConsumables.FirstOrDefault((InAppItem g) => g.Sku_item == inappName);
        return x != null;
    }


    public int GetInAppRewardForName(string name)
    {
        // Returns the Coins of the first active consumable with this SKU, or 0 when none matches.
        for (int i = 0; i < this.allConsumables.Count; i++)
        {
            if (this.allConsumables[i].Active && this.allConsumables[i].Sku_item == name)
            {
                return this.allConsumables[i].Coins;
            }
        }
        return 0;
    }

    public bool IsItemNonConsumableForName(string marketItemName)
    {
        InAppNonConsumable x = this.allNonConsumables.FirstOrDefault((InAppNonConsumable g) => g.Sku_item == marketItemName);
        return x != null;
    }

    public string[] GetListNonConsumableForName(string productID)
    {
        InAppNonConsumable x = this.allNonConsumables.FirstOrDefault((InAppNonConsumable g) => g.Sku_item == productID);
        // Returns null when no non-consumable has this SKU, and its ALLSku_item array otherwise.
        return (!(x != null)) ? null : x.ALLSku_item;
    }

    public InAppNonConsumable GetNonConsumableForName(string cName)
    {
        InAppNonConsumable x = this.allNonConsumables.FirstOrDefault((InAppNonConsumable g) => g.Sku_item == cName);
        // Returns the matching item, or null when there is none.
        return (x != null) ? x : null;
    }

    public void AddListenerForButton(Button btn, InAppNonConsumable item)
    {
        // A Shop found in the scene; it is used only to gate the success log in the non-consumable
        // branch.
        Shop sh = FindObjectOfType<Shop>();
        if(sh == null)
        {
            Debug.LogError("Unity_Shop is null");
        }
        string productId = item.Sku_item;
        Debug.LogError("Unity_Called IAP");

        // With the current catalog, "unlock_game" is not in allConsumables, so it takes the
        // non-consumable branch.
        if (this.IsInAppItemConsumable(productId))
        {
            Debug.LogError("Unity_Consumable item");
            IAP.purchaseConsumableProduct(productId, delegate(bool didSucceed, string error)
            {
                Debug.LogError("Unity_purchasing product " + productId + " result: " + didSucceed);
                if (didSucceed)
                {
                    // Each SKU listed by the non-consumable entry with the same SKU is saved in
                    // PlayerPrefs as 1; nothing is saved when no such entry exists.
                    string[] arrayForReward = GetListNonConsumableForName(productId);
                    if (arrayForReward != null)
                    {
                        for (int i = 0; i < arrayForReward.Length; i++)
                        {
                            PlayerPrefs.SetInt(arrayForReward[i], 1);
                        }
                    }
                }
                else
                {
                    Debug.LogError("Unity_purchase error: " + error);
                }
            });
        }
        else
        {
            Debug.LogError("Unity_NonConsumable item");
            IAP.purchaseNonconsumableProduct(productId, delegate(bool didSucceed, string error)
            {
                Debug.LogError("Unity_purchasing product " + productId + " result: " + didSucceed);
                if (didSucceed)
                {
                    // Success here only logs; it does not call AddNonConsumable, so onItemBought
                    // is not raised on this path.
                    if(sh != null)
                        Debug.LogError("Unity_Succsess");
                }
                else
                {
                    Debug.LogError("Unity_purchase error: " + error);
                }
            });
        }
    }
}
