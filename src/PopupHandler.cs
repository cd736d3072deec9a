/*
 * Shows and hides the game's popup panels through a singleton. Most Show methods first hide every
 * other panel, then activate their own and set PopupIsOpen. Hide methods deactivate their panel
 * and clear the flag, and several Show methods do nothing while the tutorial runs. The present
 * popup also spawns a present model under an egg or crate anchor and drives their animators.
 * DelayedHidePresentPop plays the away animations, hides the popup and later resets both
 * animators.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; PowerupHandler and this class's own DelayedHidePresentPop reach the panels
    /// through it.
    /// </summary>
    public static PopupHandler Instance;

    public GameObject ItemPopup;

    public GameObject GuaranteedStar;

    public GameObject Btn_Share;

    public GameObject Btn_DoubleGold;

    public GameObject Btn_DoubleDiamonds;

    public Image ItemPopup_Image;

    public Text ItemPopup_Title;

    public Text ItemPopup_Description;

    public Text ItemPopup_ClaimPrice;

    public Transform PresentSpawnTransform;

    public Transform PresentSpawnTransformCrate;

    public GameObject OpenEggGo;

    public GameObject OpenLootCrate;

    public GameObject PresentPopup;

    public Image PresentPopup_Image;

    public Text PresentPopup_Title;

    public Text PresentPopup_Description;

    public GameObject GuaranteedPresentPop;

    public GameObject BuySlotPop;

    public Text SlotPopup_Price;

    public GameObject LibraryPopup;

    public GameObject ResetMachinePopup;

    public GameObject IapMenuPopup;

    public GameObject MainMenuPop;

    public GameObject SkinMenuPop;

    public GameObject SettingsMenuPop;

    public GameObject PuzzlePop;

    public GameObject BonusEventPop;

    public GameObject SpeedGrabPop;

    public GameObject SelectGameMode;

    public RectTransform Btn_PresentsLibrary;

    public RectTransform Btn_Skins;

    /// <summary>
    /// One shared flag, not a count: every Hide clears it even for a panel that was already hidden,
    /// so each Show sets it only after its Hide calls.
    /// </summary>
    public bool PopupIsOpen;

    public GameObject[] PresentStars;

    public GameObject[] ItemStars;

    /// <summary>
    /// The present model spawned by ShowPresentPopup; the previous one is destroyed before each new
    /// spawn.
    /// </summary>
    private GameObject TempPresentGo;

    /// <summary>
    /// Counts present popups opened outside the tutorial; ShowPresentPopup resets it when it
    /// triggers an ad.
    /// </summary>
    private int AdCounter;

    public Text PurchaseOptionsIapPrice;

    private void Awake()
    {
        PopupHandler.Instance = this;
    }

    private void Start()
    {
        // Each Hide below clears PopupIsOpen, so after Start the flag is false even though the
        // main menu is visible. HidePresentPopup also reports ClosePresentPop to the tutorial
        // here.
        this.ShowMainMenu();
        this.HideItemPopup();
        this.HidePresentPopup();
        this.HideGuaranteedPresentPop();
        this.HideBuySlotPop();
        this.HideSpeedGrabPop();
        this.HideLibraryPop();
        this.HideResetMachinePop();
        this.HideIapMenuPop();
        this.HideSkinMenuPop();
        this.HideSettingsMenuPop();
        this.HidePuzzlePop();
        this.HideBonusEventPop();
    }

    public void HideMainMenuPopup()
    {
        EZCameraShake.CameraShaker.Instance.Shake(EZCameraShake.CameraShakePresets.Bump);
        this.MainMenuPop.SetActive(false);
        // Game-mode selection appears only outside the tutorial, but StartTutorial is called
        // either way.
        if (!TutorialHandler.Instance.Tutorial)
        {
            this.SelectGameMode.SetActive(true);
        }
        this.PopupIsOpen = false;
        TutorialHandler.Instance.StartTutorial();
    }

    public void HideItemPopup()
    {
        // Closing the item popup this way also closes the guaranteed-present panel.
        this.HideGuaranteedPresentPop();
        this.ItemPopup.SetActive(false);
        this.PopupIsOpen = false;
    }

    public void HidePresentPopup()
    {
        this.PresentPopup.SetActive(false);
        this.PopupIsOpen = false;
        // Every close of this popup reports this stage, including the closes done inside other
        // Show methods and in Start.
        TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.ClosePresentPop);
    }

    /// <summary>
    /// Both animators get the away trigger, whichever one is showing. The popup hides after 0.5 s,
    /// and both objects are reset and deactivated 1.5 s later, 2 s in all.
    /// </summary>
    private IEnumerator HidePresentPopup_IE()
    {
        this.OpenEggGo.GetComponent<Animator>().SetTrigger("EggAway");
        this.OpenLootCrate.GetComponent<Animator>().SetTrigger("ChestAway");
        yield return new WaitForSeconds(0.5f);
        this.HidePresentPopup();
        yield return new WaitForSeconds(1.5f);
        this.OpenEggGo.GetComponent<Animator>().SetTrigger("Reset");
        this.OpenLootCrate.GetComponent<Animator>().SetTrigger("Reset");
        this.OpenEggGo.SetActive(false);
        this.OpenLootCrate.SetActive(false);
    }

    public void DelayedHidePresentPop()
    {
        // Random.Range with ints excludes the maximum, so 15 to 19 stars burst from the item popup
        // image's position.
        ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Star, UnityEngine.Random.Range(15, 20), PopupHandler.Instance.ItemPopup_Image.rectTransform.position, null, 0f);
        // ShowPresentPopup calls StopAllCoroutines, so opening another present within these 2
        // seconds cancels the remaining steps, including the Reset triggers and deactivation.
        base.StartCoroutine(this.HidePresentPopup_IE());
    }

    /// <summary>
    /// Leaves PopupIsOpen unchanged, unlike the other Hide methods.
    /// </summary>
    public void HideGuaranteedPresentPop()
    {
        this.GuaranteedPresentPop.SetActive(false);
    }

    public void HideSpeedGrabPop()
    {
        this.SpeedGrabPop.SetActive(false);
        this.PopupIsOpen = false;
    }

    public void HideBuySlotPop()
    {
        this.BuySlotPop.SetActive(false);
        this.PopupIsOpen = false;
    }

    public void HideLibraryPop()
    {
        this.LibraryPopup.SetActive(false);
        this.PopupIsOpen = false;
    }

    public void HideResetMachinePop()
    {
        this.ResetMachinePopup.SetActive(false);
        this.PopupIsOpen = false;
    }

    public void HideIapMenuPop()
    {
        this.IapMenuPopup.SetActive(false);
        this.PopupIsOpen = false;
    }

    public void HideSkinMenuPop()
    {
        this.SkinMenuPop.SetActive(false);
        this.PopupIsOpen = false;
    }

    public void HideSettingsMenuPop()
    {
        this.SettingsMenuPop.SetActive(false);
        this.PopupIsOpen = false;
    }

    public void HidePuzzlePop()
    {
        this.PuzzlePop.SetActive(false);
        this.PopupIsOpen = false;
    }

    public void HideBonusEventPop()
    {
        this.BonusEventPop.SetActive(false);
        this.PopupIsOpen = false;
    }

    /// <summary>
    /// SetSingleButton first hides both double buttons and centers Share; Share then moves to x
    /// -165 and the gold button appears.
    /// </summary>
    public void SetDoubleGold()
    {
        this.SetSingleButton();
        this.Btn_Share.GetComponent<RectTransform>().anchoredPosition = new Vector2(-165f, 100f);
        this.Btn_DoubleGold.SetActive(true);
    }

    public void SetDoubleDiamonds()
    {
        this.SetSingleButton();
        this.Btn_Share.GetComponent<RectTransform>().anchoredPosition = new Vector2(-165f, 100f);
        this.Btn_DoubleDiamonds.SetActive(true);
    }

    public void SetSingleButton()
    {
        // With only one button showing, Share sits centered at x 0.
        this.Btn_Share.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 100f);
        this.Btn_DoubleGold.SetActive(false);
        this.Btn_DoubleDiamonds.SetActive(false);
    }

    /// <summary>
    /// An empty TitleOveride falls back to the item's name, and SpriteIdOveride is passed on to
    /// GetCurrentSprite. If the item has no descriptions, the description text keeps whatever it
    /// showed before.
    /// </summary>
    public void ShowItemPopup(ItemsHandler.ItemTypes Itype, string TitleOveride = "", int SpriteIdOveride = 0)
    {
        itemClass item = ItemsHandler.Instance.GetItem(Itype);
        this.ItemPopup_Image.sprite = item.GetCurrentSprite(SpriteIdOveride);
        if (TitleOveride.Length > 0)
        {
            this.ItemPopup_Title.text = TitleOveride;
        }
        else
        {
            this.ItemPopup_Title.text = item.ItemName;
        }
        if (item.ItemDescriptions.Length >= 1)
        {
            this.ItemPopup_Description.text = item.ItemDescriptions[0];
        }
        for (int i = 0; i < this.ItemStars.Length; i++)
        {
            // The first Rareness stars light up: Rareness 2 shows stars 0 and 1, and a Rareness
            // above the star count lights them all.
            if (i < item.Rareness)
            {
                this.ItemStars[i].SetActive(true);
            }
            else
            {
                this.ItemStars[i].SetActive(false);
            }
        }
        // Reads the selected slot's upgrade flag from PlayerPrefs; a missing key reads as 0, which
        // hides the star.
        if (PlayerPrefs.GetInt("ItemSlots_" + ItemSlotsHandler.Instance.SelectedSlot + "_Upgraded") == 1)
        {
            this.GuaranteedStar.SetActive(true);
        }
        else
        {
            this.GuaranteedStar.SetActive(false);
        }
        // Ten per minute left, at least 50: 3 minutes gives 30, raised to 50, while 12 minutes
        // gives 120.
        int ClaimPrice = ItemSlotsHandler.Instance.ItemSlots[ItemSlotsHandler.Instance.SelectedSlot].MinutesLeft * 10;
        if (ClaimPrice < 50)
        {
            ClaimPrice = 50;
        }
        this.ItemPopup_ClaimPrice.text = ClaimPrice.ToString();
        this.HidePresentPopup();
        this.HideBuySlotPop();
        this.HideSpeedGrabPop();
        this.HideLibraryPop();
        this.HideIapMenuPop();
        this.HideResetMachinePop();
        this.HideSkinMenuPop();
        this.HideSettingsMenuPop();
        this.HidePuzzlePop();
        this.HideBonusEventPop();
        this.HideGuaranteedPresentPop();
        this.ItemPopup.SetActive(true);
        this.PopupIsOpen = true;
    }

    /// <summary>
    /// SlotID -1 means no slot and takes the egg path below; any other value must be a valid
    /// ItemSlots index.
    /// </summary>
    public void ShowPresentPopup(PresentHandler.PresentIds ID, string TitleOveride = "", int SlotID = -1)
    {
        PresentClass present = PresentHandler.Instance.GetPresent(ID);
        this.PresentPopup_Image.sprite = present.PresentImage;
        if (TitleOveride.Length > 0)
        {
            this.PresentPopup_Title.text = TitleOveride;
        }
        else
        {
            this.PresentPopup_Title.text = present.PresentName;
        }
        // As with items, the description keeps its previous text when the present has none.
        if (present.PresentDescriptions.Length >= 1)
        {
            this.PresentPopup_Description.text = present.PresentDescriptions[0];
        }
        // Stars follow Rareness the same way as in ShowItemPopup.
        for (int i = 0; i < this.PresentStars.Length; i++)
        {
            if (i < present.Rareness)
            {
                this.PresentStars[i].SetActive(true);
            }
            else
            {
                this.PresentStars[i].SetActive(false);
            }
        }
        // Only Gold and Diamond presents get a doubling button next to Share.
        if (ID == PresentHandler.PresentIds.Gold)
        {
            this.SetDoubleGold();
        }
        else if (ID == PresentHandler.PresentIds.Diamond)
        {
            this.SetDoubleDiamonds();
        }
        else
        {
            this.SetSingleButton();
        }
        if (this.TempPresentGo != null)
        {
            UnityEngine.Object.Destroy(this.TempPresentGo);
        }
        // A slot holding a LootCrate spawns the model under the crate anchor and later opens the
        // crate; every other case uses the egg anchor and the egg animation.
        if (SlotID != -1 && ItemSlotsHandler.Instance.ItemSlots[SlotID].Item.ItemType == ItemsHandler.ItemTypes.LootCrate)
        {
            this.TempPresentGo = UnityEngine.Object.Instantiate<GameObject>(present.PresentGo, this.PresentSpawnTransformCrate.position, Quaternion.identity);
            // Setting transform.parent keeps the world position, so the model stays where it was
            // spawned.
            this.TempPresentGo.transform.parent = this.PresentSpawnTransformCrate;
        }
        else
        {
            this.TempPresentGo = UnityEngine.Object.Instantiate<GameObject>(present.PresentGo, this.PresentSpawnTransform.position, Quaternion.identity);
            this.TempPresentGo.transform.parent = this.PresentSpawnTransform;
        }
        this.TempPresentGo.transform.localEulerAngles = new Vector3(0f, -45f, 0f);
        this.HideItemPopup();
        this.HideBuySlotPop();
        this.HideSpeedGrabPop();
        this.HideLibraryPop();
        this.HideIapMenuPop();
        this.HidePuzzlePop();
        this.HideSkinMenuPop();
        this.HideSettingsMenuPop();
        this.HideResetMachinePop();
        this.HideBonusEventPop();
        this.HideGuaranteedPresentPop();
        if (SlotID != -1)
        {
            Debug.Log("awdavgdfbhftrhtyjty" + ItemSlotsHandler.Instance.ItemSlots[SlotID].Item.ItemType);
        }
        if (SlotID != -1 && ItemSlotsHandler.Instance.ItemSlots[SlotID].Item.ItemType == ItemsHandler.ItemTypes.LootCrate)
        {
            this.OpenLootCrate.SetActive(true);
            this.OpenLootCrate.GetComponent<Animator>().SetTrigger("isOpened");
        }
        else
        {
            this.OpenEggGo.SetActive(true);
            this.OpenEggGo.GetComponent<Animator>().SetTrigger("OpenEgg");
        }
        // Cancels a pending HidePresentPopup_IE, and any other coroutine on this component, before
        // the popup reopens.
        base.StopAllCoroutines();
        this.PresentPopup.SetActive(true);
        this.PopupIsOpen = true;
        if (!TutorialHandler.Instance.Tutorial)
        {
            // Only the fourth, eighth and later multiples of four outside the tutorial pass this
            // check: the count runs 1, 2, 3, 4 and resets at 4. An ad loads only when NoAds reads
            // 0, which includes a missing key.
            this.AdCounter++;
            if (this.AdCounter > 3)
            {
                this.AdCounter = 0;
                Debug.Log("Show interstitial here");
                if (PlayerPrefs.GetInt("NoAds") == 0)
                {
                    AdsHandler.Instance.LoadAd();
                }
            }
        }
    }

    /// <summary>
    /// Shows only for a slot whose upgrade flag reads 0 or is missing. It closes just the buy-slot
    /// panel and leaves PopupIsOpen unchanged.
    /// </summary>
    public void ShowGuaranteedPresentPopup()
    {
        if (PlayerPrefs.GetInt("ItemSlots_" + ItemSlotsHandler.Instance.SelectedSlot + "_Upgraded") == 0)
        {
            this.HideBuySlotPop();
            this.GuaranteedPresentPop.SetActive(true);
        }
    }

    public void ShowBuySlotPop()
    {
        // While the tutorial runs this popup never opens; the same guard appears in several Show
        // methods below.
        if (TutorialHandler.Instance.Tutorial)
        {
            return;
        }
        this.HideItemPopup();
        this.HidePresentPopup();
        this.HideGuaranteedPresentPop();
        this.HideLibraryPop();
        this.HideResetMachinePop();
        this.HideIapMenuPop();
        this.HideSkinMenuPop();
        this.HidePuzzlePop();
        this.HideSettingsMenuPop();
        this.HideBonusEventPop();
        this.HideSpeedGrabPop();
        this.PopupIsOpen = true;
        this.BuySlotPop.SetActive(true);
        // The price comes from the currently selected slot, which must be a valid ItemSlots index.
        this.SlotPopup_Price.text = ItemSlotsHandler.Instance.ItemSlots[ItemSlotsHandler.Instance.SelectedSlot].SlotPrice.ToString();
    }

    /// <summary>
    /// PowerupHandler closes this panel again after a successful SpeedGrab purchase.
    /// </summary>
    public void ShowSpeedGrabPop()
    {
        if (TutorialHandler.Instance.Tutorial)
        {
            return;
        }
        this.HideItemPopup();
        this.HidePresentPopup();
        this.HideGuaranteedPresentPop();
        this.HideLibraryPop();
        this.HideResetMachinePop();
        this.HideIapMenuPop();
        this.HideSkinMenuPop();
        this.HidePuzzlePop();
        this.HideSettingsMenuPop();
        this.HideBonusEventPop();
        this.HideBuySlotPop();
        this.PopupIsOpen = true;
        this.SpeedGrabPop.SetActive(true);
    }

    public void ShowNoMoreSlotsPop()
    {
        if (TutorialHandler.Instance.Tutorial)
        {
            return;
        }
        this.HideItemPopup();
        this.HidePresentPopup();
        this.HideGuaranteedPresentPop();
        this.HideBuySlotPop();
        this.HideSpeedGrabPop();
        this.HideResetMachinePop();
        this.HideIapMenuPop();
        this.HideSkinMenuPop();
        this.HidePuzzlePop();
        this.HideBonusEventPop();
        this.HideSettingsMenuPop();
        this.HideLibraryPop();
        // If GetLockedSlot returns null, every popup stays closed and PopupIsOpen remains false
        // from the Hide calls above. Otherwise the buy-slot panel opens with that locked slot's
        // price rather than the selected slot's.
        ItemSlot lockedSlot = ItemSlotsHandler.Instance.GetLockedSlot();
        if (lockedSlot != null)
        {
            this.PopupIsOpen = true;
            this.BuySlotPop.SetActive(true);
            this.SlotPopup_Price.text = lockedSlot.SlotPrice.ToString();
        }
    }

    public void ShowLibraryPop()
    {
        this.HideItemPopup();
        this.HidePresentPopup();
        this.HideGuaranteedPresentPop();
        this.HideBuySlotPop();
        this.HideSpeedGrabPop();
        this.HideSkinMenuPop();
        this.HideResetMachinePop();
        this.HidePuzzlePop();
        this.HideIapMenuPop();
        this.HideSettingsMenuPop();
        this.HideBonusEventPop();
        this.PopupIsOpen = true;
        this.LibraryPopup.SetActive(true);
        // Opens even during the tutorial, calls ShowPresents with 1 and advances the tutorial's
        // OpenLibrary stage.
        LibraryHandler.Instance.ShowPresents(1);
        TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.OpenLibrary);
    }

    public void ShowResetMachinePop()
    {
        // Nothing opens while a bonus level runs, and PopupIsOpen keeps its value.
        if (!RandomEvents.Instance.BonusLevelRunning)
        {
            this.HideItemPopup();
            this.HidePresentPopup();
            this.HideGuaranteedPresentPop();
            this.HideBuySlotPop();
            this.HideSpeedGrabPop();
            this.HideLibraryPop();
            this.HidePuzzlePop();
            this.HideIapMenuPop();
            this.HideSkinMenuPop();
            this.HideSettingsMenuPop();
            this.HideBonusEventPop();
            this.PopupIsOpen = true;
            this.ResetMachinePopup.SetActive(true);
            TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.OpenResetMachine);
        }
    }

    public void ShowIapMenuPop(int Tab = 1)
    {
        if (TutorialHandler.Instance.Tutorial)
        {
            return;
        }
        this.HideItemPopup();
        this.HidePresentPopup();
        this.HideGuaranteedPresentPop();
        this.HideBuySlotPop();
        this.HideSpeedGrabPop();
        this.HideLibraryPop();
        this.HideSkinMenuPop();
        this.HidePuzzlePop();
        this.HideResetMachinePop();
        this.HideSettingsMenuPop();
        this.HideBonusEventPop();
        this.PopupIsOpen = true;
        this.IapMenuPopup.SetActive(true);
        // Tab picks the shop tab; PowerupHandler opens tab 2 when gold runs short. The special
        // offer is shown only when a GameManager exists.
        ShopHandler.Instance.SwitchTab(Tab);
        if (GameManager.Instance != null)
        {
            GameManager.Instance.ShowSpecialOffer();
        }
    }

    public void ShowSkinMenuPop()
    {
        this.HideItemPopup();
        this.HidePresentPopup();
        this.HideGuaranteedPresentPop();
        this.HideBuySlotPop();
        this.HideSpeedGrabPop();
        this.HidePuzzlePop();
        this.HideLibraryPop();
        this.HideIapMenuPop();
        this.HideSettingsMenuPop();
        this.HideResetMachinePop();
        this.HideBonusEventPop();
        this.PopupIsOpen = true;
        this.SkinMenuPop.SetActive(true);
    }

    /// <summary>
    /// Unlike most Show methods, this one and ShowSettingsMenu open over other panels without
    /// hiding them.
    /// </summary>
    public void ShowMainMenu()
    {
        this.PopupIsOpen = true;
        this.MainMenuPop.SetActive(true);
    }

    public void ShowSettingsMenu()
    {
        this.PopupIsOpen = true;
        this.SettingsMenuPop.SetActive(true);
    }

    public void ShowPuzzlePop()
    {
        if (TutorialHandler.Instance.Tutorial)
        {
            return;
        }
        this.HideItemPopup();
        this.HidePresentPopup();
        this.HideGuaranteedPresentPop();
        this.HideBuySlotPop();
        this.HideSpeedGrabPop();
        this.HideSkinMenuPop();
        this.HideLibraryPop();
        this.HideIapMenuPop();
        this.HideSettingsMenuPop();
        this.HideResetMachinePop();
        this.HideBonusEventPop();
        this.PopupIsOpen = true;
        this.PuzzlePop.SetActive(true);
        PuzzleHandler.Instance.CheckPuzzle();
    }

    /// <summary>
    /// No tutorial guard here, unlike ShowPuzzlePop.
    /// </summary>
    public void ShowBonusEventPop()
    {
        this.HideItemPopup();
        this.HidePresentPopup();
        this.HideGuaranteedPresentPop();
        this.HideBuySlotPop();
        this.HideSpeedGrabPop();
        this.HideSkinMenuPop();
        this.HideLibraryPop();
        this.HideIapMenuPop();
        this.HideSettingsMenuPop();
        this.HideResetMachinePop();
        this.HidePuzzlePop();
        this.PopupIsOpen = true;
        this.BonusEventPop.SetActive(true);
    }

    public void SwitchButtonsToSide(bool LeftSide)
    {
        if (TutorialHandler.Instance.Tutorial)
        {
            return;
        }
        // The x position doubles as a record of the current side: 91 on the left, -91 on the
        // right. The anchors move to the top-left or top-right corner, with the skins button 162
        // units below the library button.
        if (LeftSide)
        {
            if (this.Btn_PresentsLibrary.anchoredPosition.x != 91f)
            {
                this.Btn_PresentsLibrary.anchorMin = new Vector2(0f, 1f);
                this.Btn_PresentsLibrary.anchorMax = new Vector2(0f, 1f);
                this.Btn_Skins.anchorMin = new Vector2(0f, 1f);
                this.Btn_Skins.anchorMax = new Vector2(0f, 1f);
                this.Btn_PresentsLibrary.anchoredPosition = new Vector3(91f, -200f, 0f);
                this.Btn_Skins.anchoredPosition = new Vector3(91f, -362f, 0f);
            }
            return;
        }
        if (this.Btn_PresentsLibrary.anchoredPosition.x != -91f)
        {
            this.Btn_PresentsLibrary.anchorMin = new Vector2(1f, 1f);
            this.Btn_PresentsLibrary.anchorMax = new Vector2(1f, 1f);
            this.Btn_Skins.anchorMin = new Vector2(1f, 1f);
            this.Btn_Skins.anchorMax = new Vector2(1f, 1f);
            this.Btn_PresentsLibrary.anchoredPosition = new Vector3(-91f, -200f, 0f);
            this.Btn_Skins.anchoredPosition = new Vector3(-91f, -362f, 0f);
        }
    }

    /// <summary>
    /// Deactivates any object passed in and leaves PopupIsOpen as it is.
    /// </summary>
    public void DisableMenu(GameObject Menu)
    {
        Menu.SetActive(false);
    }
}
