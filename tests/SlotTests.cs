/*
 * Tests item slots: eggs are put in slots, made ready, claimed for a present or gold, opened early
 * for gold or a video, upgraded with a video, and locked slots are bought with diamonds. Slots is
 * read from the singleton on each use, so it follows the instance created by the latest Start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Types = ItemsHandler.ItemTypes;

/// <summary>Slots hatch eggs into presents or gold, opened early for gold or a video, bought with diamonds.</summary>
public class SlotTests : GameTest
{
    ItemSlotsHandler Slots { get { return ItemSlotsHandler.Instance; } }

    /// <summary>
    /// Setting GrabbedTime one second into the past and running 70 frames is how these tests make a
    /// slot ready without waiting out its countdown.
    /// </summary>
    void Hatched(int slot)
    {
        Slots.ItemSlots[slot].GrabbedTime = DateTime.Now.AddSeconds(-1);
        Run("frames 70");
        Assert.True(Slots.ItemSlots[slot].SlotReady);
    }

    [Fact]
    public void AReadyEggClaimedGivesAPresentOrGoldAndFreesTheSlot()
    {
        Start();
        Slots.AddItemToSlot(Types.Egg);
        Run("frames 70");
        // A fresh egg counts down from about a minute, so after 70 frames the text reads 00:5x.
        Assert.Matches("^00:5[0-9]$", Slots.ItemSlots[0].Txt_Countdown.text);
        Hatched(0);
        Assert.Equal("Ready", Slots.ItemSlots[0].Txt_Countdown.text);
        Run("click ItemSlotsHandler.ClaimItemInSlot 0");
        var popups = PopupHandler.Instance;
        Assert.True(popups.PresentPopup.activeSelf);
        string title = popups.PresentPopup_Title.text;
        // A claim gives either gold, whose total then matches the title, or a present named in the
        // title and marked claimed.
        Assert.True(title == GameManager.Instance.Gold + " Gold!" || PlayerPrefs.GetInt("Present_" + title + "_Claimed") == 1);
        Assert.False(Slots.ItemSlots[0].HasItem);
        Assert.Equal("Free", Slots.ItemSlots[0].Txt_Countdown.text);
    }

    [Fact]
    public void UpgradedEggsNeverGiveGoldAndClaimedPresentsAreNotGivenAgain()
    {
        Start();
        var rareness1 = PresentHandler.Instance.GetPresentsInList(1);
        // Every rareness-1 present but the first two is marked claimed. Two upgraded eggs then
        // give exactly those two, and no gold.
        foreach (var present in rareness1.Skip(2)) PlayerPrefs.SetInt("Present_" + present.PresentId + "_Claimed", 1);
        for (int i = 0; i < 2; i++)
        {
            Slots.AddItemToSlot(Types.Egg);
            // The video upgrade acts on the selected slot, so slot 0 is chosen before each
            // upgrade.
            Slots.SelectedSlot = 0;
            Run("click ItemSlotsHandler.WatchVideoToUpgradeItem");
            Hatched(0);
            Run("click ItemSlotsHandler.ClaimItemInSlot 0");
            Assert.Equal(0, GameManager.Instance.Gold);
        }
        Assert.All(rareness1, p => Assert.Equal(1, PlayerPrefs.GetInt("Present_" + p.PresentId + "_Claimed")));

        // SelectedSlot is still 0 from the loop. With every rareness-1 present claimed, the third
        // upgraded egg pays gold, at least 20.
        Slots.AddItemToSlot(Types.Egg);
        Run("click ItemSlotsHandler.WatchVideoToUpgradeItem");
        Hatched(0);
        Run("click ItemSlotsHandler.ClaimItemInSlot 0");
        Assert.EndsWith(" Gold!", PopupHandler.Instance.PresentPopup_Title.text);
        Assert.True(GameManager.Instance.Gold >= 20);
    }

    [Fact]
    public void AHatchingEggOpensItsPopupAndOpensEarlyForGoldOrAVideo()
    {
        Start();
        // The rare egg goes into slot 0 and the plain egg into slot 1. Claiming the unready rare
        // egg opens its item popup with an early price of 90.
        Slots.AddItemToSlot(Types.RareEgg);
        Slots.AddItemToSlot(Types.Egg);
        Run("frames 70", "click ItemSlotsHandler.ClaimItemInSlot 0");
        Assert.True(PopupHandler.Instance.ItemPopup.activeSelf);
        Assert.Equal(0, Slots.SelectedSlot);
        Assert.Equal("90", PopupHandler.Instance.ItemPopup_ClaimPrice.text);

        // 80 gold falls short of 90, so the egg stays and the shop opens. After 20 more, the 100
        // held pays 90 and leaves 10, plus any gold the egg itself gave, which then shows in the
        // title.
        GameManager.Instance.AddGold(80);
        Run("click ItemSlotsHandler.PurchaseItemClaim");
        Assert.True(Slots.ItemSlots[0].HasItem);
        Assert.True(PopupHandler.Instance.IapMenuPopup.activeSelf);
        GameManager.Instance.AddGold(20);
        Run("click ItemSlotsHandler.ClaimItemInSlot 0", "click ItemSlotsHandler.PurchaseItemClaim");
        Assert.False(Slots.ItemSlots[0].HasItem);
        Assert.True(GameManager.Instance.Gold == 10 || PopupHandler.Instance.PresentPopup_Title.text == GameManager.Instance.Gold - 10 + " Gold!");

        Run("click ItemSlotsHandler.ClaimItemInSlot 1");
        // The plain egg's early price is 50, and the video opens it without gold.
        Assert.Equal("50", PopupHandler.Instance.ItemPopup_ClaimPrice.text);
        Run("click ItemSlotsHandler.WatchVideoItemClaim");
        Assert.False(Slots.ItemSlots[1].HasItem);
        Assert.True(PopupHandler.Instance.PresentPopup.activeSelf);
    }

    [Fact]
    public void ALockedSlotIsBoughtWithDiamondsAndTooFewOpenTheShop()
    {
        Start();
        // Slot 3 starts locked. With 0 diamonds, unlocking opens the shop on tab 1 and the slot
        // stays locked.
        Assert.Equal("Locked", Slots.ItemSlots[3].Txt_Countdown.text);
        Run("click ItemSlotsHandler.BuySlot 3");
        Assert.True(PopupHandler.Instance.BuySlotPop.activeSelf);
        Run("click ItemSlotsHandler.UnlockSlot");
        Assert.True(PopupHandler.Instance.IapMenuPopup.activeSelf);
        Assert.True(ShopHandler.Instance.Tab_1.activeSelf);
        Assert.True(Slots.ItemSlots[3].SlotLocked);

        GameManager.Instance.AddDiamond(15);
        Run("click ItemSlotsHandler.BuySlot 3", "click ItemSlotsHandler.UnlockSlot");
        // 15 diamonds less the price leaves 5. The unlock is saved, the four slots each take an
        // egg, and a fifth AddItemToSlot returns false.
        Assert.Equal(5, GameManager.Instance.Diamond);
        Assert.Equal("Free", Slots.ItemSlots[3].Txt_Countdown.text);
        Assert.Equal(1, PlayerPrefs.GetInt("ItemSlots_3_Unlocked"));
        for (int i = 0; i < 4; i++) Assert.True(Slots.AddItemToSlot(Types.Egg));
        Assert.False(Slots.AddItemToSlot(Types.Egg));
    }
}
