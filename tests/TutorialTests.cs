/*
 * Walks the first-run tutorial through its states in order, checking after each action that the
 * state has moved on and that its arrow is showing. A second test does the later actions out of
 * order and shows that none of them advances the tutorial, ends it or pays.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using States = TutorialHandler.TutorialStates;

/// <summary>The tutorial on a fresh start, each step moving the arrow on.</summary>
public class TutorialTests : GameTest
{
    TutorialHandler Tutorial { get { return TutorialHandler.Instance; } }

    /// <summary>
    /// Two frames are run after the commands before the state is read. The map lists an arrow for
    /// every state except Joystick, whose arrow is checked directly.
    /// </summary>
    void Step(States expected, params string[] commands)
    {
        Run(commands);
        Run("frames 2");
        Assert.Equal(expected, Tutorial.TutorialState);
        var arrows = new Dictionary<States, GameObject>
        {
            { States.Grab, Tutorial.Arrow_Grab }, { States.OpenEgg, Tutorial.Arrow_OpenEgg },
            { States.InstantOpen, Tutorial.Arrow_InstantOpen }, { States.OpenLibrary, Tutorial.Arrow_OpenLibrary },
            { States.ShowPresent, Tutorial.Arrow_ShowPresent }, { States.ClosePresentPop, Tutorial.Arrow_ClosePresentPop },
            { States.OpenResetMachine, Tutorial.Arrow_OpenResetMachine }, { States.Resetmachine, Tutorial.Arrow_ResetMachine },
            { States.BackToMenu, Tutorial.Arrow_BackToMenu },
        };
        Assert.True(arrows[expected].activeSelf);
    }

    [Fact]
    public void EachStepMovesTheArrowOnAndTheEndPays300()
    {
        Start(tutorialDone: false);
        Run("click PopupHandler.HideMainMenuPopup");
        // A tutorial start gives 140 gold.
        Assert.Equal(140, GameManager.Instance.Gold);
        Assert.True(Tutorial.Arrow_Joystick.activeSelf);
        // Holding the joystick right for 30 frames advances to Grab; Space and 300 frames for the
        // catch then reach OpenEgg.
        Step(States.Grab, "axis Horizontal 1", "frames 30", "axis Horizontal 0");
        Step(States.OpenEgg, "key Space", "frames 300");
        Step(States.InstantOpen, "click ItemSlotsHandler.ClaimItemInSlot 0");
        Step(States.OpenLibrary, "click ItemSlotsHandler.PurchaseItemClaim");
        // Opening the egg instantly gives the cat present.
        Assert.Equal(1, PlayerPrefs.GetInt("Present_Cat_Claimed"));
        Step(States.ShowPresent, "click PopupHandler.ShowLibraryPop");
        Step(States.ClosePresentPop, "click LibraryHandler.ShowPresent 0");
        Step(States.OpenResetMachine, "click PopupHandler.HidePresentPopup");
        Step(States.Resetmachine, "click PopupHandler.ShowResetMachinePop");
        Step(States.BackToMenu, "click ItemsHandler.FreeResetMachine");
        Run("click GameModeHandler.SwitchToMenu");
        Assert.False(Tutorial.Tutorial);
        // Going back to the menu ends the tutorial, leaving 390 gold from the starting 140, sets
        // TutorialFinished and sets the game mode to None.
        Assert.Equal(390, GameManager.Instance.Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialFinished"));
        Assert.Equal(GameModeHandler.GameModes.None, GameModeHandler.Instance.CurrentGameMode);
    }

    [Fact]
    public void StepsOutOfOrderAreIgnored()
    {
        Start(tutorialDone: false);
        Run("click PopupHandler.HideMainMenuPopup",
            "click PopupHandler.ShowLibraryPop", "click PopupHandler.HideLibraryPop",
            "click PopupHandler.ShowResetMachinePop", "click ItemsHandler.FreeResetMachine",
            "click TutorialHandler.FinishTutorial", "click GameModeHandler.SwitchToMenu", "frames 2");
        // The actions are done out of order and none of them advances the tutorial: it stays at
        // Joystick and active, the mode stays Machine and the gold stays at 140.
        Assert.Equal(States.Joystick, Tutorial.TutorialState);
        Assert.True(Tutorial.Tutorial);
        Assert.Equal(GameModeHandler.GameModes.Machine, GameModeHandler.Instance.CurrentGameMode);
        Assert.Equal(140, GameManager.Instance.Gold);
    }
}
