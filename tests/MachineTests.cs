/*
 * Checks the machine's starting contents and its saving, which is restored on the next start even
 * under a decimal-comma culture. Also checks the reset timer stored as DateTime.ToBinary text
 * under MachineResetTime, and the free, paid and video resets. Tests edit PlayerPrefs and then run
 * frames so the machine can pick up the new values.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using Types = ItemsHandler.ItemTypes;

/// <summary>The machine's contents, their saving, and its resets.</summary>
public class MachineTests : GameTest
{
    ItemsHandler Machine { get { return ItemsHandler.Instance; } }

    /// <summary>
    /// The null check skips destroyed items, which Unity's == reports as null.
    /// </summary>
    int Count(Types type) { return Machine.ItemsInMachine.Count(i => i != null && i.ItemType == type); }

    [Fact]
    public void AFreshMachineHoldsTwentyItemsWithItsSpecialOnes()
    {
        Start();
        // The expected 20 are 16 plain eggs, 2 puzzle eggs, 1 loot crate and 1 special egg.
        Assert.Equal(20, Machine.ItemsInMachine.Count(i => i != null));
        Assert.Equal(2, Count(Types.PuzzleEgg));
        Assert.Equal(1, Count(Types.LootCrate));
        Assert.Equal(1, Count(Types.SpecialEgg));
        Assert.Equal(16, Count(Types.Egg));
    }

    [Fact]
    public void TheMachineIsSavedOnACatchAndComesBackOnTheNextStart()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "click ClawHandler.Grab", "frames 300");
        // The entries are type-and-position strings sorted, so the comparison ignores the order of
        // the list.
        var saved = Machine.ItemsInMachine.Where(i => i != null).Select(i => i.ItemType + " " + i.transform.position).OrderBy(s => s).ToArray();
        Assert.Equal(19, saved.Length);
        // A device whose numbers take a decimal comma reads the saved positions the same.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Start(); } finally { CultureInfo.CurrentCulture = culture; }
        // Every loaded entry, unfiltered, must match the 19 items saved before the restart.
        var loaded = Machine.ItemsInMachine.Select(i => i.ItemType + " " + i.transform.position).OrderBy(s => s).ToArray();
        Assert.Equal(saved, loaded);
    }

    [Fact]
    public void TheResetTimerCountsDownToAFreeReset()
    {
        Start();
        // 3725 seconds is 1 h 2 min 5 s. After 40 frames the countdown is expected to start with
        // 01:02:0.
        PlayerPrefs.SetString("MachineResetTime", DateTime.Now.AddSeconds(3725).ToBinary().ToString());
        Run("frames 40");
        Assert.StartsWith("01:02:0", Machine.Txt_ResetMachine.text);
        Assert.True(Machine.Btn_VideoReset.activeSelf);
        Assert.False(Machine.Btn_FreeReset.activeSelf);

        PlayerPrefs.SetString("MachineResetTime", DateTime.Now.AddSeconds(-5).ToBinary().ToString());
        Run("frames 40");
        Assert.Equal("FREE RESET", Machine.Txt_ResetMachine.text);
        Assert.True(Machine.Btn_FreeReset.activeSelf);
        Assert.True(Machine.Btn_ResetMachine.enabled);

        Item before = Machine.ItemsInMachine[0];
        Run("click ItemsHandler.FreeResetMachine", "frames 40");
        Assert.True(before == null);
        Assert.Equal(20, Machine.ItemsInMachine.Count(i => i != null));
        // A free reset refills the machine to 20 new items and restarts the countdown just under
        // three hours.
        Assert.StartsWith("02:59:", Machine.Txt_ResetMachine.text);
    }

    [Fact]
    public void APaidResetTakes250GoldAndTooLittleOpensTheShop()
    {
        Start();
        GameManager.Instance.AddGold(200);
        Item first = Machine.ItemsInMachine[0];
        // 200 gold is short of the 250 a reset costs. The shop opens on tab 2 and nothing is reset
        // or charged.
        Run("click ItemsHandler.PayDiamondsToResetmachine", "frames 2");
        Assert.Equal(200, GameManager.Instance.Gold);
        Assert.True(PopupHandler.Instance.IapMenuPopup.activeSelf);
        Assert.True(ShopHandler.Instance.Tab_2.activeSelf);
        Assert.True(first != null);

        GameManager.Instance.AddGold(100);
        Run("click ItemsHandler.PayDiamondsToResetmachine", "frames 2");
        // 300 - 250 leaves 50, and the old first item is destroyed.
        Assert.Equal(50, GameManager.Instance.Gold);
        Assert.True(first == null);

        first = Machine.ItemsInMachine[0];
        string video = After(() => Run("click ItemsHandler.WatchVideoToResetmachine", "frames 2"));
        Assert.Contains("Ads: a rewarded video was shown", video);
        Assert.True(first == null);
        Assert.Equal(20, Machine.ItemsInMachine.Count(i => i != null));
    }

    [Fact]
    public void AnEmptyMachineOpensTheResetPopup()
    {
        Start();
        Machine.EmptyMachine();
        Run("frames 40");
        Assert.True(PopupHandler.Instance.ResetMachinePopup.activeSelf);
    }
}
