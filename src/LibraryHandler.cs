/*
 * Fills a fixed set of album cells with presents from PresentHandler for one rareness and page.
 * Claimed presents are shown in full colour and unclaimed ones are darkened. Pages 1 to 3 browse
 * rareness 1, and page 4 switches to rareness 2 from its first page. In the tutorial only the
 * first page of rareness 1 is shown. Tapping a cell opens its present popup only if that present
 * has been claimed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LibraryPresentClass {
    public RawImage PresentRawImage;
    public Image ShadowImage;
    public PresentHandler.PresentIds PresentId;
}

public class LibraryHandler : MonoBehaviour {
    public static LibraryHandler Instance;

    public LibraryPresentClass[] Presents;

    private int CurrentPage = 1;

    private int CurrentRareness = 1;

    private void Awake() {
        Instance = this;
    }

    public void ShowPresents(int Rareness) {
        ShowPage(1);

        // ShowPage sets rareness 1, so outside the tutorial the asked album is loaded after it.
        if (!TutorialHandler.Instance.Tutorial) {
            CurrentRareness = Rareness;
            LoadPresents(CurrentRareness);
        }
    }

    public void ShowPage(int Page) {
        if(!TutorialHandler.Instance.Tutorial) {
            CurrentPage = Page;

            // Page 4 stands for rareness 2 shown from its start, so the page used for the offset
            // goes back to 1.
            if (CurrentPage == 4) {
                CurrentRareness = 2;
                CurrentPage = 1;
            }
            else {
                CurrentRareness = 1;
            }

            LoadPresents(CurrentRareness);
        }
        else {
            CurrentPage = 1;
            LoadPresents(1);
        }
    }

    public void LoadPresents(int Rareness) {
        List<PresentClass> Temp = PresentHandler.Instance.GetPresentsInList(Rareness);
        if (Temp.Count >= Presents.Length) {
            Debug.Log("Multiple pages available!");
        }

        // Skips the presents of earlier pages: with 6 cells, page 3 starts at list index 12 and
        // shows entries 12 to 17.
        int PresentCounter = Presents.Length * (CurrentPage - 1);

        for (int i = 0; i < Presents.Length; i++) {
            // Cells past the end of the list are hidden along with their shadows.
            if (i + PresentCounter < Temp.Count) {
                Presents[i].PresentRawImage.enabled = true;
                Presents[i].ShadowImage.enabled = true;

                Presents[i].PresentRawImage.texture = Temp[i + PresentCounter].PresentRawImage;
                Presents[i].PresentId = Temp[i + PresentCounter].PresentId;

                if (PlayerPrefs.GetInt("Present_" + Presents[i].PresentId + "_Claimed") == 1) {
                    Presents[i].PresentRawImage.color = Color.white;
                }
                else {
                    Presents[i].PresentRawImage.color = new Color(0.2f, 0.2f, 0.2f, 1);
                }
            }
            else {
                Presents[i].PresentRawImage.enabled = false;
                Presents[i].ShadowImage.enabled = false;
            }
        }
    }

    public void ShowPresent(int ID) {
        // ID is a cell index, not a present id; tapping an unclaimed cell does nothing.
        if (PlayerPrefs.GetInt("Present_" + Presents[ID].PresentId + "_Claimed") == 1) {
            PopupHandler.Instance.ShowPresentPopup(Presents[ID].PresentId, string.Empty, -1);
            PopupHandler.Instance.SetSingleButton();

            TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.ShowPresent);
        }
    }
}
