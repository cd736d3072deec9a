/*
 * Switches between menu, machine, conveyor and running modes. Each play mode resets the claw,
 * moves the claw holder to its spawn point and shows the claw UI, while the menu hides that UI.
 * Every switch sets a target camera transform, which Update eases toward each frame. Start hides
 * the claw UI and enters Machine mode during the tutorial, or the menu otherwise.
 */
using UnityEngine;

public class GameModeHandler : MonoBehaviour
{
    public static GameModeHandler Instance;

    /// <summary>
    /// None is the menu mode.
    /// </summary>
    public enum GameModes
    {
        Machine,
        Conveyor,
        None,
        Running
    };

    public GameModes CurrentGameMode;

    public Transform CameraTr;
    public Transform ClawHolder;

    public Transform CameraPosition_Machine;
    public Transform CameraPosition_Conveyor;
    public Transform CameraPosition_Menu;
    public Transform CameraPosition_Running;

    public Transform ClawSpawn_Machine;
    public Transform ClawSpawn_Conveyor;
    public Transform ClawSpawn_Running;

    public GameObject[] ClawModesCanvasObject;
    public GameObject[] MenuCanvasObjects;
    public GameObject[] WalkingEggs;

    /// <summary>
    /// Written only by SwitchGameMode; Start always sets it before the first Update reads it.
    /// </summary>
    Transform TargetCamPos;

    void Awake() { Instance = this; }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < ClawModesCanvasObject.Length; i++)
        {
            ClawModesCanvasObject[i].SetActive(false);
        }
        PopupHandler.Instance.DisableMenu(PopupHandler.Instance.SelectGameMode);
        if (TutorialHandler.Instance.Tutorial)
        {
            SwitchGameMode(GameModes.Machine);
        }
        else
        {
            SwitchGameMode(GameModes.None);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Key shortcuts call SwitchGameMode directly, skipping the tutorial check in SwitchToMenu.
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            SwitchGameMode(GameModes.Conveyor);
        }
        if (Input.GetKeyDown(KeyCode.RightShift))
        {
            SwitchGameMode(GameModes.Machine);
        }
        if (Input.GetKeyDown(KeyCode.CapsLock))
        {
            SwitchGameMode(GameModes.None);
        }

        // Position uses t = deltaTime × 8, about 0.13 at 60 fps, so it closes 13% of the gap per
        // frame. Rotation eases at rate 3, with LerpAngle taking the short way around 360° on each
        // axis.
        CameraTr.position = Vector3.Lerp(CameraTr.position, TargetCamPos.position, Time.deltaTime * 8);
        CameraTr.eulerAngles = new Vector3(Mathf.LerpAngle(CameraTr.eulerAngles.x, TargetCamPos.eulerAngles.x, Time.deltaTime * 3f)
            , Mathf.LerpAngle(CameraTr.eulerAngles.y, TargetCamPos.eulerAngles.y, Time.deltaTime * 3f)
            , Mathf.LerpAngle(CameraTr.eulerAngles.z, TargetCamPos.eulerAngles.z, Time.deltaTime * 3f));
    }

    public void SwitchToMachine()
    {
        SwitchGameMode(GameModes.Machine);
    }

    public void SwitchToConveyor()
    {
        SwitchGameMode(GameModes.Conveyor);
    }

    public void SwitchToMenu()
    {
        // The menu is reachable outside the tutorial, or only at its BackToMenu stage; either way
        // the stage is advanced and the tutorial finished.
        if (!TutorialHandler.Instance.Tutorial || TutorialHandler.Instance.TutorialState == TutorialHandler.TutorialStates.BackToMenu)
        {
            SwitchGameMode(GameModes.None);
            TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.BackToMenu);
            TutorialHandler.Instance.FinishTutorial();            
        }
    }

    public void SwitchToRunning()
    {
        SwitchGameMode(GameModes.Running);
    }

    /// <summary>
    /// Shakes the camera on every call, even when the mode does not change.
    /// </summary>
    public void SwitchGameMode(GameModes Mode)
    {
        EZCameraShake.CameraShaker.Instance.Shake(EZCameraShake.CameraShakePresets.Bump);
        CurrentGameMode = Mode;
        if (Mode == GameModes.None)
        {
            TargetCamPos = CameraPosition_Menu;
            for (int i = 0; i < ClawModesCanvasObject.Length; i++)
            {
                ClawModesCanvasObject[i].SetActive(false);
            }
            // The mode-select popup opens only while the main menu popup is inactive.
            if (!PopupHandler.Instance.MainMenuPop.activeSelf)
            {
                PopupHandler.Instance.SelectGameMode.SetActive(true);
            }            
        }

        if (Mode == GameModes.Machine)
        {
            // ResetClaw starts a coroutine that restores the claw's cached local poses over the
            // next frames.
            ClawHandler.Instance.ResetClaw();
            ClawHolder.position = ClawSpawn_Machine.position;
            TargetCamPos = CameraPosition_Machine;
            for (int i = 0; i < ClawModesCanvasObject.Length; i++)
            {
                ClawModesCanvasObject[i].SetActive(true);
            }
            PopupHandler.Instance.DisableMenu(PopupHandler.Instance.SelectGameMode);
        }

        if (Mode == GameModes.Conveyor)
        {
            ClawHandler.Instance.ResetClaw();
            ClawHolder.position = ClawSpawn_Conveyor.position;
            TargetCamPos = CameraPosition_Conveyor;
            for (int i = 0; i < ClawModesCanvasObject.Length; i++)
            {
                ClawModesCanvasObject[i].SetActive(true);
            }
            PopupHandler.Instance.DisableMenu(PopupHandler.Instance.SelectGameMode);
        }

        if (Mode == GameModes.Running)
        {
            ClawHandler.Instance.ResetClaw();
            ClawHolder.position = ClawSpawn_Running.position;
            TargetCamPos = CameraPosition_Running;
            for (int i = 0; i < ClawModesCanvasObject.Length; i++)
            {
                ClawModesCanvasObject[i].SetActive(true);
            }
            PopupHandler.Instance.DisableMenu(PopupHandler.Instance.SelectGameMode);
            // Running mode also seeds its starting eggs through RunningHandler.
            RunningHandler.Instance.SpawnStartingEggs();
        }
    }
}
