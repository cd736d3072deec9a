/*
 * Exercises the shop's store buttons, reward videos and interstitial ads. A purchase is approved
 * only by calling UnityPurchasing.ApproveNextPurchase just before it, and the unapproved click is
 * shown to log that it was not paid and to give nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The shop's store purchases, reward videos and interstitials.</summary>
public class ShopTests : GameTest
{
    [Fact]
    public void AnUnpaidPurchaseGivesNothingAndAnApprovedOneGivesThePack()
    {
        Start();
        Run("click PopupHandler.ShowIapMenuPop 1");
        Assert.True(ShopHandler.Instance.Tab_1.activeSelf);
        // Only active objects are searched (false), so the button found is on the open tab 1: gold
        // pack 1, priced 0.99.
        var button = (CG_IAP_ShopButton)Object.FindObjectsOfType(typeof(CG_IAP_ShopButton), false)[0];
        Assert.Equal(CG_IAP_Shop.IAP_Items.iap_item_goldpack1, button.Item);
        Assert.Equal("0.99", button.PurchaseOptionsIapPrice.text);

        string refused = After(() => Run("click iap_item_goldpack1 CG_IAP_ShopButton.OnClick"));
        Assert.Contains("was not paid", refused);
        Assert.Equal(0, GameManager.Instance.Gold);
        Assert.False(button.PurchasedText.activeSelf);

        // With approval, the pack adds 500 gold, shows its purchased text and records the purchase
        // in PlayerPrefs.
        UnityPurchasing.ApproveNextPurchase();
        Run("click iap_item_goldpack1 CG_IAP_ShopButton.OnClick");
        Assert.Equal(500, GameManager.Instance.Gold);
        Assert.True(button.PurchasedText.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("IAP_Bought_iap_item_goldpack1"));
    }

    [Fact]
    public void VideosGiveGoldAndDoubleThePresentsGain()
    {
        Start();
        Run("click ShopHandler.WatchVideoForGold");
        // The gold video pays 75 from 0.
        Assert.Equal(75, GameManager.Instance.Gold);
        GameManager.Instance.AddGold(30);
        Run("click PresentHandler.WatchVideoDoubleGold");
        // From 105 gold, doubling adds 30 more to reach 135, and the title shows the doubled 60.
        Assert.Equal(135, GameManager.Instance.Gold);
        Assert.Equal("60 Gold!", PopupHandler.Instance.PresentPopup_Title.text);
        GameManager.Instance.AddDiamond(1);
        PopupHandler.Instance.ShowPresentPopup(PresentHandler.PresentIds.Diamond, "1 Diamond!");
        Assert.True(PopupHandler.Instance.Btn_DoubleDiamonds.activeSelf);
        Run("click PresentHandler.WatchVideoDoubleDiamonds");
        // One diamond doubled by the video gives 2.
        Assert.Equal(2, GameManager.Instance.Diamond);
    }

    [Fact]
    public void EveryFourthPresentShowsAnInterstitialUnlessAdsWereBoughtOff()
    {
        Start();
        string four = After(() => { for (int i = 0; i < 4; i++) PopupHandler.Instance.ShowPresentPopup(PresentHandler.PresentIds.Cat); });
        // Four present popups produce exactly one interstitial; the count is the number of Split
        // pieces less one.
        Assert.Equal(1, four.Split("Ads: an interstitial was shown").Length - 1);

        UnityPurchasing.ApproveNextPurchase();
        Run("click iap_item_noads CG_IAP_ShopButton.OnClick");
        // After the no-ads purchase, four popups still reach the interstitial point, which logs
        // "Show interstitial here", but no ad is shown.
        string more = After(() => { for (int i = 0; i < 4; i++) PopupHandler.Instance.ShowPresentPopup(PresentHandler.PresentIds.Cat); });
        Assert.Contains("Show interstitial here", more);
        Assert.DoesNotContain("Ads: an interstitial was shown", more);
    }
}
