/*
 * Loads the scene at build index 1 in the background while a slider and text show progress. It
 * holds activation until a screen fade finishes and the player has given permission. The
 * permission flag lives in PlayerPrefs and GivePermission sets it, so once given, the popup is
 * skipped on later launches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoveToGameScene : MonoBehaviour {

	private const float LOAD_READY_PERCENTAGE = 0.9f;
	private AsyncOperation sceneAO;
    

    [SerializeField]
	private Slider loadingProgbar;
	[SerializeField]
	private Text loadingText;

    public GameObject PermissionPopUp;

    void Start() {
        PermissionPopUp.SetActive(false);

        StartCoroutine(go());
    }

	IEnumerator go() {
		loadingText.text = "LOADING...";

        sceneAO = SceneManager.LoadSceneAsync(1);

        // With activation held, Unity stops the reported progress at 0.9, which is why reaching
        // 0.9 is treated as loaded.
        sceneAO.allowSceneActivation = false;

        while (!sceneAO.isDone) {
			loadingProgbar.value = sceneAO.progress;
			if (sceneAO.progress >= LOAD_READY_PERCENTAGE) {
				loadingProgbar.value = 1;
				loadingText.text = "READY!!";
				ScreenFader Sf = FindObjectOfType<ScreenFader>();
				Sf.StartFadeIn();

				while(!Sf.FadingInDone) {
					yield return null;
				}

                // Loops each frame until GivePermission stores the flag; a missing key reads as 0.
                while(PlayerPrefs.GetInt("UserHasGivenPermission") == 0) {
                    if(PermissionPopUp.activeSelf == false) {
                        PermissionPopUp.SetActive(true);
                    }

                    yield return null;
                }

                sceneAO.allowSceneActivation = true;
            }

            yield return null;
		}
	}

    public void GivePermission() {
        PlayerPrefs.SetInt("UserHasGivenPermission", 1);
    }
}
