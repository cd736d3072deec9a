/*
 * Runs a first-play tutorial that shows one guiding arrow per step until the player completes it.
 * Awake reads TutorialFinished from PlayerPrefs. StartTutorial shows the tutorial UI, gives
 * starting gold and hard-resets the item slots. Other scripts then report completed steps through
 * NextTutorialStage, which moves forward only from the step it expects. FinishTutorial, once the
 * tutorial is past the Grab step, saves the finished flag, pays a bonus and returns to the menu.
 */
using System;
using UnityEngine;

public class TutorialHandler : MonoBehaviour {

	public static TutorialHandler Instance;
	public GameObject Arrow_Joystick;
	public GameObject Arrow_Grab;
	public GameObject Arrow_OpenEgg;
	public GameObject Arrow_InstantOpen;
	public GameObject Arrow_OpenLibrary;
	public GameObject Arrow_ShowPresent;
	public GameObject Arrow_ClosePresentPop;
	public GameObject Arrow_OpenResetMachine;
	public GameObject Arrow_ResetMachine;
	public GameObject Arrow_BackToMenu;

	public GameObject TutorialParent;
	public bool Tutorial;

	public enum TutorialStates {
		Joystick,
		Grab,
		OpenEgg,
		InstantOpen,
		OpenLibrary,
		ShowPresent,
		ClosePresentPop,
		OpenResetMachine,
		Resetmachine,
		BackToMenu
	}

	public TutorialStates TutorialState;
	
	void Awake() {
		Instance = this;

		if(PlayerPrefs.GetInt("TutorialFinished", 0) == 1) {
			Tutorial = false;
		}
		else {
			Tutorial = true;
		}
	}

	void Start () {
		TutorialParent.SetActive(false);
		CloseAllArrow();
	}
	
	public void StartTutorial() {
		if(Tutorial) {
            TutorialParent.SetActive(true);
			// Adds 140 rather than topping up, so 100 gold becomes 240, while 140 or more gets
			// nothing.
			if(GameManager.Instance.Gold < 140) {
				GameManager.Instance.AddGold(140);
			}
			CloseAllArrow();
			TutorialState = TutorialStates.Joystick;
			Arrow_Joystick.SetActive(true);
            // Stores a reset time one minute in the past, as DateTime.ToBinary text, just before
            // the hard reset.
            System.DateTime old = System.DateTime.Now;
			old = old.AddMinutes(-1);
            PlayerPrefs.SetString("MachineResetTime", old.ToBinary().ToString());
            ItemSlotsHandler.Instance.DoHardReset();

            Firebase.Analytics.FirebaseAnalytics.LogEvent("Gameplay", new Firebase.Analytics.Parameter("Tutorial", "Tutorial started"));
        }
	}

	public void FinishTutorial() {
		if(Tutorial) {
            // Enum order decides this: calls made while still at Joystick or Grab are ignored, and
            // the tutorial stays active.
            if (TutorialState > TutorialStates.Grab)
            {
                Tutorial = false;
                Debug.Log("Finished tutorial!");
                PlayerPrefs.SetInt("TutorialFinished", 1);
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gameplay", new Firebase.Analytics.Parameter("Tutorial", "Tutorial finished"));

                GameManager.Instance.AddGold(300);
                GameModeHandler.Instance.SwitchToMenu();
            }
        }
	}

	public void CloseAllArrow() {
		Arrow_Joystick.SetActive(false);
		Arrow_Grab.SetActive(false);
		Arrow_OpenEgg.SetActive(false);
		Arrow_InstantOpen.SetActive(false);
		Arrow_OpenLibrary.SetActive(false);
		Arrow_ShowPresent.SetActive(false);
		Arrow_ClosePresentPop.SetActive(false);
		Arrow_OpenResetMachine.SetActive(false);
		Arrow_ResetMachine.SetActive(false);
		Arrow_BackToMenu.SetActive(false);
	}

	public void NextTutorialStage(TutorialStates State) {
		// A call naming any step other than the current one is ignored, so repeated reports of the
		// same action advance the tutorial only once.
		if(Tutorial && TutorialState == State) {
			CloseAllArrow();
			// For example, Grab becomes OpenEgg and shows Arrow_OpenEgg. Stepping past BackToMenu
			// gives a value that no branch matches, so no arrow shows.
			TutorialState++;
			if(TutorialState == TutorialStates.Joystick) {
				Arrow_Joystick.SetActive(true);
			}
			if(TutorialState == TutorialStates.Grab) {
				Arrow_Grab.SetActive(true);
			}
			if(TutorialState == TutorialStates.OpenEgg) {
				Arrow_OpenEgg.SetActive(true);
			}
			if(TutorialState == TutorialStates.InstantOpen) {
				Arrow_InstantOpen.SetActive(true);
			}
			if(TutorialState == TutorialStates.OpenLibrary) {
				Arrow_OpenLibrary.SetActive(true);
			}
			if(TutorialState == TutorialStates.ShowPresent) {
				Arrow_ShowPresent.SetActive(true);
			}
			if(TutorialState == TutorialStates.ClosePresentPop) {
				Arrow_ClosePresentPop.SetActive(true);
			}
			if(TutorialState == TutorialStates.OpenResetMachine) {
				Arrow_OpenResetMachine.SetActive(true);
			}
			if(TutorialState == TutorialStates.Resetmachine) {
				Arrow_ResetMachine.SetActive(true);
			}
			if(TutorialState == TutorialStates.BackToMenu) {
				Arrow_BackToMenu.SetActive(true);
			}
		}
	}

}
