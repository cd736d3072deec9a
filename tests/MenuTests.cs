/*
 * Switches modes through menu buttons and keys, then checks the claw holder's spawn point and the
 * camera's eased position. It also checks that opening a popup closes the others while PopupIsOpen
 * follows them, and that the library side button mirrors when the claw moves.
 */
using UnityEngine;
using Xunit;
using Modes = GameModeHandler.GameModes;

/// <summary>Switching modes from the menu, and the popups.</summary>
public class MenuTests : GameTest
{
    GameModeHandler Handler { get { return GameModeHandler.Instance; } }

    void InMode(Modes mode, Transform clawSpawn, Transform cameraPosition)
    {
        // 120 frames let the camera ease in, so its position only has to be within 0.05. The claw
        // holder must sit exactly on the spawn.
        Run("frames 120");
        Assert.Equal(mode, Handler.CurrentGameMode);
        if (clawSpawn != null) Assert.Equal(clawSpawn.position, Handler.ClawHolder.position);
        Assert.True(Vector3.Distance(cameraPosition.position, Handler.CameraTr.position) < 0.05f);
    }

    [Fact]
    public void ButtonsAndKeysSwitchModeMoveTheClawAndEaseTheCamera()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup");
        Assert.True(PopupHandler.Instance.SelectGameMode.activeSelf);
        Run("click GameModeHandler.SwitchToConveyor");
        InMode(Modes.Conveyor, Handler.ClawSpawn_Conveyor, Handler.CameraPosition_Conveyor);
        Assert.False(PopupHandler.Instance.SelectGameMode.activeSelf);
        Run("click GameModeHandler.SwitchToRunning");
        InMode(Modes.Running, Handler.ClawSpawn_Running, Handler.CameraPosition_Running);
        Run("click GameModeHandler.SwitchToMachine");
        InMode(Modes.Machine, Handler.ClawSpawn_Machine, Handler.CameraPosition_Machine);
        Run("click GameModeHandler.SwitchToMenu");
        InMode(Modes.None, null, Handler.CameraPosition_Menu);
        Assert.True(PopupHandler.Instance.SelectGameMode.activeSelf);

        // LeftShift leads to conveyor, RightShift to machine and CapsLock back to the menu.
        Run("key LeftShift");
        InMode(Modes.Conveyor, Handler.ClawSpawn_Conveyor, Handler.CameraPosition_Conveyor);
        Run("key RightShift");
        InMode(Modes.Machine, Handler.ClawSpawn_Machine, Handler.CameraPosition_Machine);
        Run("key CapsLock");
        InMode(Modes.None, null, Handler.CameraPosition_Menu);
    }

    [Fact]
    public void EachPopupClosesTheOthersAndPopupIsOpenFollows()
    {
        Start();
        var popups = PopupHandler.Instance;
        Run("click PopupHandler.ShowLibraryPop");
        Assert.True(popups.LibraryPopup.activeSelf && popups.PopupIsOpen);
        Run("click PopupHandler.ShowSkinMenuPop");
        Assert.False(popups.LibraryPopup.activeSelf);
        Assert.True(popups.SkinMenuPop.activeSelf && popups.PopupIsOpen);
        // The trailing 2 selects the shop tab, which shows up as Tab_2.
        Run("click PopupHandler.ShowIapMenuPop 2");
        Assert.False(popups.SkinMenuPop.activeSelf);
        Assert.True(popups.IapMenuPopup.activeSelf && ShopHandler.Instance.Tab_2.activeSelf);
        Run("click PopupHandler.HideIapMenuPop");
        Assert.False(popups.PopupIsOpen);
    }

    [Fact]
    public void SideButtonsMoveWithTheClaw()
    {
        Start();
        var library = PopupHandler.Instance.Btn_PresentsLibrary;
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "frames 10");
        Assert.Equal(91, library.anchoredPosition.x);
        ClawHandler.Instance.transform.position += new Vector3(-1.5f, 0, 0);
        Run("frames 60");
        // Moved 1.5 units left, the button mirrors from x 91 to -91 and is anchored to the right
        // edge (anchorMin.x 1).
        Assert.Equal(-91, library.anchoredPosition.x);
        Assert.Equal(1, library.anchorMin.x);
    }
}
