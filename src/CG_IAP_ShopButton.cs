/*
 * Shows the purchase state and store price of one IAP item and starts its purchase on click. It
 * passes CheckPurchase as the callback so the purchased marker refreshes once the reward is
 * granted.
 */
using UnityEngine;
using UnityEngine.UI;

public class CG_IAP_ShopButton : MonoBehaviour
{
    public CG_IAP_Shop.IAP_Items Item;
    public GameObject PurchasedText;
    public Text PurchaseOptionsIapPrice;
    private void Awake()
    {
        
    }

    public void OnClick()
    {
        FindObjectOfType<CG_IAP_Shop>().BuyItem(Item, CheckPurchase);
    }

    public void OnEnable()
    {
        CheckPurchase();

        if (PurchaseOptionsIapPrice != null)
        {
            // Needs CG_IAP_Controller.m_StoreController to be initialized and to hold a product
            // whose id equals the enum name.
            PurchaseOptionsIapPrice.text = CG_IAP_Controller.m_StoreController.products.WithID(Item.ToString()).metadata.localizedPrice.ToString();
        }
    }

    public void CheckPurchase()
    {
        //If purchased mark it off
        if(PlayerPrefs.GetInt("IAP_Bought_" + Item) == 1)
        {
            if(PurchasedText != null)
            {
                PurchasedText.SetActive(true);
            }
        }
        else
        {
            if (PurchasedText != null)
            {
                PurchasedText.SetActive(false);
            }
        }
    }
}
