/*
 * Plays the claw through GameTest's command lines (clicks, keys, axis values and frame counts) and
 * checks the claw's state, the slots, the popups, PlayerPrefs and the printed sounds. Most tests
 * first hide the main menu and switch to machine mode, giving it ten frames before they act.
 * OnlyItem empties the machine and spawns one item below the claw, so a single Grab catches a
 * known type. Item counts are measured against a fresh machine's 20 items.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The claw's grab, and what a caught item becomes by its type.</summary>
public class ClawTests : GameTest
{
    ClawHandler Claw { get { return ClawHandler.Instance; } }

    /// <summary>Leaves one item of the type right under the claw.</summary>
    Item OnlyItem(ItemsHandler.ItemTypes type)
    {
        ItemsHandler.Instance.EmptyMachine();
        // The item is spawned at height 1 under the claw base's x and z, and two frames run before
        // the last entry of ItemsInMachine is returned as the new item.
        ItemsHandler.Instance.SpawnItem(type, new Vector3(Claw.ClawBase.position.x, 1, Claw.ClawBase.position.z));
        Run("frames 2");
        return ItemsHandler.Instance.ItemsInMachine.Last();
    }

    [Fact]
    public void StickMovesTheClawAndAGrabCatchesRisesAndCollects()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "frames 10");
        float x = Claw.transform.position.x;
        // Horizontal is held at 1 for 30 frames and then released, and the 60 frames after that
        // let the claw settle before its x is compared.
        Run("axis Horizontal 1", "frames 30", "axis Horizontal 0", "frames 60");
        Assert.True(Claw.transform.position.x > x + 0.5f);

        float top = Claw.ClawBottom.position.y;
        Run("key Space", "frames 2");
        Assert.Equal(ClawHandler.ClawState.MoveDown, Claw.CurrentClawMovementState);
        // The first claw's motor target is -ClawGrabSpeed while the claw goes down and
        // +ClawGrabSpeed once it holds an item, so the sign flips at the catch.
        Assert.Equal(-Claw.ClawGrabSpeed, Claw.Claws[0].motor.targetVelocity);
        Run("frames 60");
        Assert.True(Claw.ItemInClaw != null);
        Assert.True(Claw.ClawBottom.position.y < top - 1);
        Assert.Equal(Claw.ClawGrabSpeed, Claw.Claws[0].motor.targetVelocity);
        Run("frames 240");
        Assert.True(Claw.ItemInClaw == null);
        Assert.True(ItemSlotsHandler.Instance.ItemSlots[0].HasItem);
        // The fresh machine's 20 items, less the one collected into slot 0, leave 19.
        Assert.Equal(19, ItemsHandler.Instance.ItemsInMachine.Count(i => i != null));
    }

    [Fact]
    public void AGrabWithNothingBelowClosesOnTheFloorAndRisesEmpty()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "frames 10");
        // Shifted 2.6 units left, where the test expects nothing below. It then checks that the
        // claw rises above y 3.5 empty, no slot fills and all 20 items stay.
        Claw.transform.position += new Vector3(-2.6f, 0, 0);
        Run("frames 30");
        Grab();
        Assert.Equal(ClawHandler.ClawState.Idle, Claw.CurrentClawMovementState);
        Assert.True(Claw.ClawBottom.position.y > 3.5f);
        Assert.False(ItemSlotsHandler.Instance.ItemSlots[0].HasItem);
        Assert.Equal(20, ItemsHandler.Instance.ItemsInMachine.Count(i => i != null));
    }

    [Fact]
    public void AGrabIsIgnoredWhileAPopupIsOpenOrAnItemIsHeld()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "click PopupHandler.ShowLibraryPop", "frames 10");
        // The library popup is still open, so the grab must leave the claw idle.
        Run("click ClawHandler.Grab", "frames 10");
        Assert.Equal(ClawHandler.ClawState.Idle, Claw.CurrentClawMovementState);

        Run("click PopupHandler.HideLibraryPop", "click ClawHandler.Grab", "frames 60");
        Assert.True(Claw.ItemInClaw != null);
        // Forcing Idle while an item is still held leaves ItemInClaw as the only thing that can
        // block the grab, because the popup is already closed; the missing grab sound proves it
        // was refused.
        Claw.CurrentClawMovementState = ClawHandler.ClawState.Idle;
        string heldGrab = After(() => Run("click ClawHandler.Grab"));
        Assert.DoesNotContain("Sound_Grab", heldGrab);
        Assert.Equal(ClawHandler.ClawState.Idle, Claw.CurrentClawMovementState);
    }

    [Fact]
    public void ACaughtEggGoesToTheFirstFreeUnlockedSlotWithItsPopupAndSound()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "frames 10");
        // Slot 0 is filled first, so the first free slot is 1, and the saved key ItemSlots_1_Name
        // uses that same index.
        ItemSlotsHandler.Instance.AddItemToSlot(ItemsHandler.ItemTypes.Egg);
        OnlyItem(ItemsHandler.ItemTypes.RareEgg);
        string caught = After(Grab);
        Assert.Equal(ItemsHandler.ItemTypes.RareEgg, ItemSlotsHandler.Instance.ItemSlots[1].Item.ItemType);
        Assert.Equal("RareEgg", PlayerPrefs.GetString("ItemSlots_1_Name"));
        Assert.True(PopupHandler.Instance.ItemPopup.activeSelf);
        Assert.Equal("Rare Egg", PopupHandler.Instance.ItemPopup_Title.text);
        Assert.Contains("Sound: Sound_GetRareEgg", caught);
    }

    [Fact]
    public void APuzzleEggGivesAPieceALootCrateTakesASlotAndAPiggyBankPaysForTaps()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "frames 10");
        OnlyItem(ItemsHandler.ItemTypes.PuzzleEgg);
        Grab();
        // Exactly one of puzzle 1's nine pieces is marked collected, and the egg takes no slot.
        Assert.Equal(1, Enumerable.Range(0, 9).Count(i => PlayerPrefs.GetInt("Puzzle_1_Piece_" + i + "_Collected") == 1));
        Assert.True(PopupHandler.Instance.PuzzlePop.activeSelf);
        Assert.False(ItemSlotsHandler.Instance.ItemSlots[0].HasItem);

        Run("click PopupHandler.HidePuzzlePop");
        OnlyItem(ItemsHandler.ItemTypes.LootCrate);
        Grab();
        Assert.Equal(ItemsHandler.ItemTypes.LootCrate, ItemSlotsHandler.Instance.ItemSlots[0].Item.ItemType);

        Run("click PopupHandler.HideItemPopup");
        Item piggy = OnlyItem(ItemsHandler.ItemTypes.PiggyBank);
        Grab();
        Assert.True(Claw.Txt_TapMe.activeSelf);
        // Taps are given in screen coordinates, so the piggy's world position is projected through
        // the main camera. Invariant formatting keeps a decimal point in the command in any
        // culture.
        Vector3 at = Camera.main.WorldToScreenPoint(piggy.transform.position);
        string tap = FormattableString.Invariant($"tap {at.x} {at.y}");
        int gold = GameManager.Instance.Gold;
        Run(tap, "frames 1");
        Assert.InRange(GameManager.Instance.Gold - gold, 30, 59);
        // Starting at 1 counts the tap already made, so MaxTaps taps in all destroy the piggy,
        // which Unity's == then reports as null.
        for (int i = 1; i < piggy.MaxTaps; i++) Run(tap, "frames 1");
        Assert.True(piggy == null);
        Assert.False(Claw.Txt_TapMe.activeSelf);
    }

    [Fact]
    public void WithEverySlotFullTheEggIsDroppedAndTheBuySlotOfferOpens()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "frames 10");
        // Three added eggs fill slots 0 to 2. The caught egg is then expected to be let go
        // unparented, with the buy offer for slot 3 priced at 10.
        for (int i = 0; i < 3; i++) ItemSlotsHandler.Instance.AddItemToSlot(ItemsHandler.ItemTypes.Egg);
        Item egg = OnlyItem(ItemsHandler.ItemTypes.Egg);
        Grab();
        Assert.True(egg != null);
        Assert.True(Claw.ItemInClaw == null);
        Assert.True(egg.transform.parent == null);
        Assert.True(PopupHandler.Instance.BuySlotPop.activeSelf);
        Assert.Equal(3, ItemSlotsHandler.Instance.SelectedSlot);
        Assert.Equal("10", PopupHandler.Instance.SlotPopup_Price.text);
    }
}
