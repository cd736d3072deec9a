/*
 * Drives the game through GameTest's Start and Run, passing command strings such as "click
 * Type.Method arg" and "frames n", then reads handler singletons, UI state and PlayerPrefs to
 * check the present library, the puzzle, the speed grab powerup and skins. Several tests call
 * Start a second time partway through, so the checks after it show what survives a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The present library, the puzzle, the speed grab and the skins.</summary>
public class RewardTests : GameTest
{
    [Fact]
    public void TheLibraryShowsClaimedPresentsInColourAndOpensOnlyThose()
    {
        Start();
        // Only the chicken is marked claimed before the library opens, so slot 1 (chicken) is
        // drawn white while slot 0 (cat) stays greyed at 0.2 and cannot be opened.
        PlayerPrefs.SetInt("Present_Chicken_Claimed", 1);
        Run("click PopupHandler.ShowLibraryPop");
        var shown = LibraryHandler.Instance.Presents;
        Assert.Equal(PresentHandler.PresentIds.Cat, shown[0].PresentId);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), shown[0].PresentRawImage.color);
        Assert.Equal(Color.white, shown[1].PresentRawImage.color);

        // Slot 0 holds the unclaimed cat, so showing it leaves the present popup closed; slot 1
        // opens it under the chicken's title.
        Run("click LibraryHandler.ShowPresent 0");
        Assert.False(PopupHandler.Instance.PresentPopup.activeSelf);
        Run("click LibraryHandler.ShowPresent 1");
        Assert.True(PopupHandler.Instance.PresentPopup.activeSelf);
        Assert.Equal("Chicken", PopupHandler.Instance.PresentPopup_Title.text);

        // On page 3 only the first two images stay enabled and the third is hidden, so that page
        // holds two presents; page 4 is full and begins with the acorn.
        Run("click LibraryHandler.ShowPage 3");
        Assert.Equal(new[] { true, true, false }, shown.Take(3).Select(p => p.PresentRawImage.enabled));
        Run("click LibraryHandler.ShowPage 4");
        Assert.Equal(PresentHandler.PresentIds.Acorn, shown[0].PresentId);
        Assert.True(shown.All(p => p.PresentRawImage.enabled));
        // ShowPresents 2, run after ShowPage 1, is expected to show the acorn first as well, the
        // same as ShowPage 4.
        Run("click LibraryHandler.ShowPage 1", "click LibraryHandler.ShowPresents 2");
        Assert.Equal(PresentHandler.PresentIds.Acorn, shown[0].PresentId);
    }

    [Fact]
    public void PiecesAreGivenUntilThePuzzleIsFullAndItsRewardPays500()
    {
        Start();
        var puzzle = PuzzleHandler.Instance;
        // Eight pieces leave the puzzle one short: the claim button stays hidden and exactly eight
        // piece objects are active. The ninth completes it and shows both the claim button and the
        // puzzle popup.
        for (int i = 0; i < 8; i++) puzzle.GivePuzzlePiece();
        Assert.False(puzzle.Btn_ClaimReward.activeSelf);
        Assert.Equal(8, puzzle.Puzzle_1_Pieces.Count(p => p.activeSelf));
        puzzle.GivePuzzlePiece();
        Assert.True(puzzle.Puzzle_1_Pieces.All(p => p.activeSelf));
        Assert.True(puzzle.Btn_ClaimReward.activeSelf);
        Assert.True(PopupHandler.Instance.PuzzlePop.activeSelf);

        // The completed puzzle survives the restart, so the claim button is shown again; claiming
        // pays 500 onto 0 gold, and afterwards the puzzle no longer counts as complete.
        Start();
        Assert.True(PuzzleHandler.Instance.Btn_ClaimReward.activeSelf);
        Run("click PuzzleHandler.ClaimReward");
        Assert.Equal(500, GameManager.Instance.Gold);
        Assert.Equal("500 Gold!", PopupHandler.Instance.PresentPopup_Title.text);
        Assert.False(PuzzleHandler.Instance.CheckIfPuzzleComplete());
    }

    [Fact]
    public void SpeedGrabDoublesTheClawSpeedsFor20SecondsFor100Gold()
    {
        Start();
        var claw = ClawHandler.Instance;
        // With 0 gold the purchase opens the IAP menu and the powerup does not start.
        Run("click PowerupHandler.BuyPowerUp_SpeedGrab");
        Assert.True(PopupHandler.Instance.IapMenuPopup.activeSelf);
        Assert.False(PowerupHandler.Instance.PowerupActive);

        GameManager.Instance.AddGold(150);
        // 150 gold less the 100 price leaves 50. After 600 frames the fill is near one half with
        // both speeds doubled; 610 more frames take it past its end, and both speeds return to
        // their originals.
        Run("click PowerupHandler.BuyPowerUp_SpeedGrab", "frames 600");
        Assert.Equal(50, GameManager.Instance.Gold);
        Assert.Equal(claw.OriginalClawMoveSpeed * 2, claw.ClawMoveSpeed);
        Assert.Equal(claw.OriginalClawVerticalSpeed * 2, claw.ClawVerticalSpeed);
        Assert.InRange(PowerupHandler.Instance.Image_SpeedGrab.fillAmount, 0.49f, 0.51f);
        Run("frames 610");
        Assert.False(PowerupHandler.Instance.PowerupActive);
        Assert.Equal(claw.OriginalClawMoveSpeed, claw.ClawMoveSpeed);
        Assert.Equal(claw.OriginalClawVerticalSpeed, claw.ClawVerticalSpeed);
    }

    [Fact]
    public void SkinsAreSelectedBoughtForGoldAndComeBackOnTheNextStart()
    {
        Start();
        var skins = SkinsHandler.Instance.Skins;
        // Skin 0 is the one shown on a fresh start.
        Assert.True(skins[0].Go[0].activeSelf);
        // Skin 2 costs more than the 0 gold on hand, so the shop opens and skin 0 stays shown.
        Run("click SkinsHandler.SelectSkin 2");
        Assert.True(PopupHandler.Instance.IapMenuPopup.activeSelf);
        Assert.True(skins[0].Go[0].activeSelf);

        // 300 gold less skin 2's price leaves 50. Once owned, its label reads "Select", while the
        // unowned skin 1 still shows its price of 100.
        GameManager.Instance.AddGold(300);
        Run("click SkinsHandler.SelectSkin 2");
        Assert.Equal(50, GameManager.Instance.Gold);
        Assert.True(skins[2].Go[0].activeSelf && !skins[0].Go[0].activeSelf);
        Assert.Equal("Select", skins[2].Txt_Price.text);
        Assert.Equal("100", skins[1].Txt_Price.text);

        // The bought and selected skin 2 comes back after the restart. Selecting the owned skin 0
        // stores 0 under SelectedSkin.
        Start();
        Assert.True(SkinsHandler.Instance.Skins[2].Go[0].activeSelf);
        Run("click SkinsHandler.SelectSkin 0");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedSkin"));
        Assert.True(SkinsHandler.Instance.Skins[0].Go[0].activeSelf);
    }
}
