/*
 * Routes purchase requests to CG_IAP_Controller and turns completed purchases into rewards.
 * BuyItem keeps the caller's callback in a single field, so a second BuyItem before the reward
 * replaces the first. GiveReward compares the purchased product id ordinally with each enum name.
 * On a match it sets the PlayerPrefs flag "IAP_Bought_" plus that name to 1, calls the matching
 * ShopHandler method and then runs the stored callback. The enum names therefore serve as both
 * store product ids and PlayerPrefs keys, so renaming one changes both.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class CG_IAP_Shop : MonoBehaviour
{
    public enum IAP_Items
    {
        iap_item_goldpack1,
        iap_item_goldpack2,
        iap_item_goldpack3,
        iap_item_specialoffer1,
        iap_item_noads,
    }
    private CG_IAP_Controller IAPController;
    private System.Action CallBack;

    // Start is called before the first frame update
    void Start()
    {
        // BuyItem needs Start to have run first, since IAPController is only assigned here.
        IAPController = FindObjectOfType<CG_IAP_Controller>();
    }

    public void BuyItem(IAP_Items ID, System.Action callback = null)
    {
        // The callback is never cleared after it runs, so it stays set until the next BuyItem.
        CallBack = callback;

        //This should only return true if someone tries  to buy something that they have already bought, only active for non consumables
        if(PlayerPrefs.GetInt("IAP_Bought_" + ID) == 1)
        {
            Debug.Log("IAP Already bought!");
        }

        // The already-bought check above only logs, and the purchase request is sent in either
        // case.
        IAPController.BuyProductID(ID.ToString());
    }

    /// <summary>
    /// A product id that matches no enum name is only logged; no flag, reward or callback follows.
    /// </summary>
    public void GiveReward(PurchaseEventArgs args)
    {
        //Gold Pack 1
        if (String.Equals(args.purchasedProduct.definition.id, (IAP_Items.iap_item_goldpack1).ToString(), StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //You can do all rewarding here
            PlayerPrefs.SetInt("IAP_Bought_" + IAP_Items.iap_item_goldpack1, 1);

            // The flag is written for gold packs as well, so CG_IAP_ShopButton.CheckPurchase shows
            // them as purchased afterwards.
            ShopHandler.Instance.BoughtGoldPack_1();

            // The flag is written before the callback runs, so a CheckPurchase callback already
            // sees the item as bought.
            if(CallBack != null)
            {
                CallBack();
            }
        }
        //Gold Pack 2
        else if (String.Equals(args.purchasedProduct.definition.id, (IAP_Items.iap_item_goldpack2).ToString(), StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //You can do all rewarding here
            PlayerPrefs.SetInt("IAP_Bought_" + IAP_Items.iap_item_goldpack2, 1);

            ShopHandler.Instance.BoughtGoldPack_2();

            if (CallBack != null)
            {
                CallBack();
            }
        }
        //Gold Pack 3
        else if (String.Equals(args.purchasedProduct.definition.id, (IAP_Items.iap_item_goldpack3).ToString(), StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //You can do all rewarding here
            PlayerPrefs.SetInt("IAP_Bought_" + IAP_Items.iap_item_goldpack3, 1);

            ShopHandler.Instance.BoughtGoldPack_3();

            if (CallBack != null)
            {
                CallBack();
            }
        }

        //Special Offer 1
        else if (String.Equals(args.purchasedProduct.definition.id, (IAP_Items.iap_item_specialoffer1).ToString(), StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //You can do all rewarding here
            PlayerPrefs.SetInt("IAP_Bought_" + IAP_Items.iap_item_specialoffer1, 1);

            ShopHandler.Instance.BoughtSpecialOffer_1();

            if (CallBack != null)
            {
                CallBack();
            }
        }

        //No Ads for ever
        else if (String.Equals(args.purchasedProduct.definition.id, (IAP_Items.iap_item_noads).ToString(), StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //You can do all rewarding here
            PlayerPrefs.SetInt("IAP_Bought_" + IAP_Items.iap_item_noads, 1);

            ShopHandler.Instance.BoughtNoAds();

            if (CallBack != null)
            {
                CallBack();
            }
        }

        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
    }
}
