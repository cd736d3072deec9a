/*
 * Sets up the store through Unity IAP and routes purchases. Awake registers each shop item as a
 * product and starts initialization with this object as the listener. OnInitialized keeps the
 * controller in a static field, which BuyProductID then uses to start a purchase. ProcessPurchase
 * hands each purchase to the scene's CG_IAP_Shop and then confirms it.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class CG_IAP_Controller : MonoBehaviour, IStoreListener
{
    public static IStoreController m_StoreController;

    // Awake, so the shop buttons find the store's prices when they are enabled
    void Awake()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Every shop item is consumable but the no ads purchase
        foreach (CG_IAP_Shop.IAP_Items item in Enum.GetValues(typeof(CG_IAP_Shop.IAP_Items)))
        {
            // Product ids are the enum member names; only iap_item_noads is non-consumable.
            builder.AddProduct(item.ToString(), item == CG_IAP_Shop.IAP_Items.iap_item_noads ? ProductType.NonConsumable : ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        Product product = m_StoreController.products.WithID(productId);

        Debug.Log(string.Format("Purchasing product: '{0}'", product.definition.id));
        m_StoreController.InitiatePurchase(product);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The reward is given before Complete, which tells the store the purchase has been
        // handled.
        FindObjectOfType<CG_IAP_Shop>().GiveReward(args);

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
    }
}
