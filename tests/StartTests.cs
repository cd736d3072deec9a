/*
 * Checks the loading scene and permission popup through Program.Start, and saved balances and the
 * special offer through GameTest's Start, with Screen returning the text logged by a "show"
 * command.
 */
using UnityEngine;
using Xunit;

/// <summary>Loading into the game, and balances kept over starts.</summary>
public class StartTests : GameTest
{
    string Screen() { return After(() => Run("show")); }

    [Fact]
    public void FirstStartAsksPermissionOnceThenASecondGoesStraightIn()
    {
        Program.Start();
        Run("frames 120");
        string loading = Screen();
        Assert.Contains("loadingText: READY!!", loading);
        Assert.Contains("shown: PermissionPopUp", loading);
        // On a first start the game stays in loading behind the permission popup, and GameManager
        // does not exist yet.
        Assert.True(GameManager.Instance == null);

        // Granting permission loads the game with 0 gold and the main menu. A second Program.Start
        // then reaches the main menu without the popup.
        Run("click MoveToGameScene.GivePermission", "frames 60");
        string game = Screen();
        Assert.Contains("Txt_Gold: 0", game);
        Assert.Contains("MainMenuPop", game);
        Assert.DoesNotContain("PermissionPopUp", game);

        Program.Start();
        Run("frames 40");
        Assert.Contains("MainMenuPop", Screen());
    }

    [Fact]
    public void BalancesAreSavedAndShownOnTheNextStart()
    {
        Start();
        Run("click GameManager.AddGold 125", "click GameManager.AddDiamond 3");
        Start();
        string screen = Screen();
        Assert.Contains("Txt_Gold: 125", screen);
        Assert.Contains("Txt_Diamond: 3", screen);
    }

    [Fact]
    public void SpecialOfferShowsOnTheFirstOfEveryThreeStarts()
    {
        var shown = new bool[4];
        // Across four consecutive starts the offer is shown on the first and fourth only, once
        // every three starts.
        for (int i = 0; i < shown.Length; i++)
        {
            Start();
            shown[i] = GameManager.Instance.SpecialOffer.activeSelf;
        }
        Assert.Equal(new[] { true, false, false, true }, shown);
    }
}
