/*
 * Manages a row of egg slots whose state is kept in PlayerPrefs under keys built from the slot
 * index: item name, finish time as a binary DateTime, sprite index, an unlocked flag and an
 * upgraded flag. Start rebuilds the slots from those keys. Adding an egg fills the first free
 * unlocked slot, stores its finish time and records a notification under the slot index. A check
 * that runs about once a second marks finished slots ready, and claiming a slot rolls for a
 * present, gold or a puzzle piece before clearing it. Gold purchases, rewarded videos and diamond
 * purchases act on whichever slot SelectedSlot points to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;
using Firebase.Analytics;

public class ItemSlotsHandler : MonoBehaviour {

    /// <summary>
    /// Set in Awake; if more than one handler wakes, the last one to do so is kept.
    /// </summary>
    public static ItemSlotsHandler Instance;

    public ItemSlot[] ItemSlots;

    [HideInInspector]
    public bool LootCrate;
    public Transform Btn_OpenNowGold;

    /// <summary>
    /// Accumulates frame time so CheckSlots runs roughly once a second instead of every frame.
    /// </summary>
    private float CheckSlotsTimer;

    /// <summary>
    /// Acts as a one-shot trigger: the first frame it is true, Update clears it and runs
    /// DoHardReset.
    /// </summary>
    public bool HardReset;

    /// <summary>
    /// Index of the slot that popups and paid or video actions work on. AddItemToSlot,
    /// ClaimItemInSlot, BuySlot and GetLockedSlot set it. PurchaseItemClaim, the video callbacks
    /// and UnlockSlot read it.
    /// </summary>
    public int SelectedSlot;
    public bool CanOpenEgg = true;

    /// <summary>
    /// When true, ClaimItemInSlot opens a slot even if its timer has not finished. ClaimItemInSlot
    /// clears it at the end of every call, so it covers a single claim.
    /// </summary>
    public bool ClaimOveride;

    private void Awake() {
        Instance = this;

        HardReset = false;

        // The first three slots are stored as unlocked before Start runs SetupSlots, so they
        // always load open. Slots from index 3 up stay locked until UnlockSlot stores their flag.
        PlayerPrefs.SetInt("ItemSlots_" + 0 + "_Unlocked", 1);
        PlayerPrefs.SetInt("ItemSlots_" + 1 + "_Unlocked", 1);
        PlayerPrefs.SetInt("ItemSlots_" + 2 + "_Unlocked", 1);
    }

    private void Start() {

        SetupSlots();
    }

    /// <summary>
    /// Rebuilds every slot's state and UI from PlayerPrefs. A slot with a stored name gets its item
    /// back by parsing that name into ItemTypes, its finish time from the stored binary value and
    /// its sprite from the stored index. A slot with no name is shown either as Locked, with its
    /// price and diamond icon, or as Free.
    /// </summary>
    public void SetupSlots() {
        for (int i = 0; i < ItemSlots.Length; i++) {
            if (PlayerPrefs.GetInt("ItemSlots_" + i + "_Unlocked") == 1) {
                ItemSlots[i].SlotLocked = false;
            }
            else {
                ItemSlots[i].SlotLocked = true;
            }

            // An empty or missing name means the slot holds nothing; ResetSlot writes an empty
            // string here.
            if (PlayerPrefs.GetString("ItemSlots_" + i + "_Name").Length > 0) {
                ItemSlots[i].Item = ItemsHandler.Instance.GetItem((ItemsHandler.ItemTypes)Enum.Parse(typeof(ItemsHandler.ItemTypes), PlayerPrefs.GetString("ItemSlots_" + i + "_Name")));
                if (ItemSlots[i] != null && ItemSlots[i].Item.ItemPrefab != null) {
                    // GrabbedTime holds the finish time rather than the time the egg was taken;
                    // CheckSlots counts down to it.
                    long temp = Convert.ToInt64(PlayerPrefs.GetString("ItemSlots_" + i + "_FinishTime"));
                    ItemSlots[i].GrabbedTime = DateTime.FromBinary(temp);

                    ItemSlots[i].ItemSlotImage.sprite = ItemSlots[i].Item.GetCurrentSprite(PlayerPrefs.GetInt("ItemSlots_" + i + "_SpriteID"));
                }

                ItemSlots[i].ItemSlotImage.enabled = true;

                ItemSlots[i].HasItem = true;

                ItemSlots[i].ItemSlotClock.SetActive(true);

                ItemSlots[i].DiamondImage.SetActive(false);

                ItemSlots[i].TxtTapMe.text = "TAP ME!";
                ItemSlots[i].Txt_SlotPrice.text = string.Empty;
            }
            else {
                ItemSlots[i].ItemSlotImage.enabled = false;

                ItemSlots[i].HasItem = false;

                ItemSlots[i].ItemSlotClock.SetActive(false);

                if (ItemSlots[i].SlotLocked) {
                    ItemSlots[i].Txt_Countdown.text = "Locked";

                    ItemSlots[i].TxtTapMe.text = "UNLOCK";
                    ItemSlots[i].Txt_SlotPrice.text = ItemSlots[i].SlotPrice.ToString();

                    ItemSlots[i].DiamondImage.SetActive(true);
                }
                else {
                    ItemSlots[i].Txt_Countdown.text = "Free";
                    ItemSlots[i].TxtTapMe.text = string.Empty;
                    ItemSlots[i].Txt_SlotPrice.text = string.Empty;

                    ItemSlots[i].DiamondImage.SetActive(false);
                }
            }
        }
    }

    private void Update() {
        CheckSlotsTimer += Time.deltaTime;
        // Setting the timer back to zero drops the leftover fraction, so each interval runs
        // slightly over a second.
        if (CheckSlotsTimer > 1) {
            CheckSlotsTimer = 0;
            CheckSlots();
        }

        if (HardReset) {
            HardReset = false;
            DoHardReset();
        }
    }

    /// <summary>
    /// Updates the countdown of each unlocked slot that holds an item and is not yet ready. Now
    /// minus the finish time is negative while the egg is still waiting, and its absolute value is
    /// split into minutes and seconds. Once that difference turns positive, the slot is marked
    /// ready, the ready animation plays and the clock is hidden.
    /// </summary>
    public void CheckSlots() {
        for (int i = 0; i < ItemSlots.Length; i++) {
            if (!ItemSlots[i].SlotLocked && ItemSlots[i].Item != null && ItemSlots[i].Item.ItemPrefab != null && !ItemSlots[i].SlotReady) {
                TimeSpan TimeLeft = DateTime.Now.Subtract(ItemSlots[i].GrabbedTime);
                // For a finish time 125.4 seconds away, TimeLeft is about -125.4 and Seconds
                // becomes 125. The loop below turns that into 2 minutes and 5 seconds, shown as
                // 02:05.
                int Seconds = (int)Mathf.Abs((float)TimeLeft.TotalSeconds);
                int Minutes = 0;
                while (Seconds >= 60) {
                    Seconds -= 60;
                    Minutes += 1;
                }

                // MinutesLeft is the number of whole minutes remaining; PurchaseItemClaim uses it
                // to set the gold price.
                ItemSlots[i].MinutesLeft = Minutes;
                ItemSlots[i].Txt_Countdown.text = string.Format("{0:00}:{1:00}", Minutes, Seconds);

                if (TimeLeft.TotalSeconds > 0) {
                    // During the tutorial SlotReady stays false, so the slot keeps passing the
                    // check above and its ready animation replays each second.
                    if (!TutorialHandler.Instance.Tutorial) {
                        ItemSlots[i].SlotReady = true;
                    }

                    ItemSlots[i].ItemSlotImage.GetComponent<Animation>().Play("Slot_Ready");
                    ItemSlots[i].ItemSlotClock.SetActive(false);
                    ItemSlots[i].DiamondImage.SetActive(false);
                    ItemSlots[i].Txt_Countdown.text = "Ready";
                }
            }
        }
    }

    /// <summary>
    /// Clears every slot, then rebuilds the UI from the cleared PlayerPrefs. Unlocked flags are not
    /// touched, so unlocked slots stay unlocked.
    /// </summary>
    public void DoHardReset() {
        for (int i = 0; i < ItemSlots.Length; i++) {
            ResetSlot(i);
        }

        SetupSlots();
    }

    /// <summary>
    /// Empties one slot in memory, on screen and in PlayerPrefs. It also cancels the notification
    /// that AddItemToSlot recorded under the same index. The Upgraded flag is cleared too, so a
    /// video upgrade only applies to the egg it was earned for.
    /// </summary>
    public void ResetSlot(int SlotID) {
        NotificationsHandler.Instance.CancelNotification(SlotID);

        ItemSlots[SlotID].Item = null;
        ItemSlots[SlotID].SlotReady = false;
        ItemSlots[SlotID].GrabbedTime = DateTime.Now;

        ItemSlots[SlotID].ItemSlotImage.sprite = null;
        ItemSlots[SlotID].ItemSlotImage.enabled = false;
        ItemSlots[SlotID].ItemSlotClock.SetActive(false);
        ItemSlots[SlotID].DiamondImage.SetActive(false);
        ItemSlots[SlotID].TxtTapMe.text = string.Empty;
        ItemSlots[SlotID].Txt_SlotPrice.text = string.Empty;

        ItemSlots[SlotID].HasItem = false;
        ItemSlots[SlotID].Txt_Countdown.text = "Free";

        PlayerPrefs.SetString("ItemSlots_" + SlotID + "_FinishTime", DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetString("ItemSlots_" + SlotID + "_Name", string.Empty);
        PlayerPrefs.SetInt("ItemSlots_" + SlotID + "_Upgraded", 0);

        PlayerPrefs.SetInt("ItemSlots_" + SlotID + "_SpriteID", 0);

        ItemSlots[SlotID].ItemSlotImage.GetComponent<Animation>().Play("Slot_Idle");
    }

    /// <summary>
    /// Places an egg of the given type in the first unlocked, empty slot, scanning from index 0.
    /// The finish time is now plus the item's unlock time. It goes into both GrabbedTime and
    /// PlayerPrefs, so SetupSlots can restore it after a restart. Returns false only when no
    /// unlocked empty slot exists. If a free slot is found but the item has no prefab, only the
    /// slot's Item is set and the method still returns true.
    /// </summary>
    public bool AddItemToSlot(ItemsHandler.ItemTypes IType, Item ItemInClaw = null) {
        bool FoundSlot = false;

        for (int i = 0; i < ItemSlots.Length; i++) {
            if (!ItemSlots[i].SlotLocked && !ItemSlots[i].HasItem) {
                ItemSlots[i].Item = ItemsHandler.Instance.GetItem(IType);

                if (ItemSlots[i].Item.ItemPrefab != null) {
                    DateTime objFinishTime = DateTime.Now;
                    // SecondsToUnlock / 60 is passed as minutes; for SecondsToUnlock of 300, the
                    // finish time is five minutes from now.
                    objFinishTime = objFinishTime.AddMinutes(ItemSlots[i].Item.SecondsToUnlock / 60);

                    ItemSlots[i].GrabbedTime = objFinishTime;
                    ItemSlots[i].SlotReady = false;

                    // A sprite index carried by the grabbed item is kept, so the slot image, the
                    // item popup and the egg materials in ClaimItemInSlot all use the same
                    // variant. With no grabbed item, variant 0 is used.
                    if (ItemInClaw != null) {
                        ItemSlots[i].ItemSlotImage.sprite = ItemSlots[i].Item.GetCurrentSprite(ItemInClaw.SpriteID);
                        ItemSlots[i].Item.SpriteID = ItemInClaw.SpriteID;
                    }
                    else {
                        ItemSlots[i].ItemSlotImage.sprite = ItemSlots[i].Item.GetCurrentSprite(0);
                    }

                    ItemSlots[i].ItemSlotImage.GetComponent<Animation>().Play("Slot_Idle");
                    ItemSlots[i].ItemSlotImage.enabled = true;
                    ItemSlots[i].ItemSlotClock.SetActive(true);
                    ItemSlots[i].DiamondImage.SetActive(false);

                    ItemSlots[i].HasItem = true;
                    ItemSlots[i].TxtTapMe.text = "TAP ME!";
                    ItemSlots[i].Txt_SlotPrice.text = string.Empty;
                    ItemSlots[i].Txt_Countdown.text = string.Empty;

                    PlayerPrefs.SetString("ItemSlots_" + i + "_FinishTime", objFinishTime.ToBinary().ToString());
                    PlayerPrefs.SetString("ItemSlots_" + i + "_Name", IType.ToString());
                    PlayerPrefs.SetInt("ItemSlots_" + i + "_Upgraded", 0);

                    if (ItemInClaw != null) {
                        PlayerPrefs.SetInt("ItemSlots_" + i + "_SpriteID", ItemInClaw.SpriteID);
                    }
                    else {
                        PlayerPrefs.SetInt("ItemSlots_" + i + "_SpriteID", 0);
                    }

                    SelectedSlot = i;
                    // Running CheckSlots at once fills in the countdown text instead of leaving it
                    // blank for up to a second.
                    CheckSlots();

                    // The notification id equals the slot index, which ResetSlot later uses to
                    // cancel it. NotificationsHandler only records the entry here and schedules it
                    // when the app pauses.
                    NotificationsHandler.Instance.AddNotification(i, "Your egg is ready!", "An egg is ready, open it up and claim your present!", "Group_Eggs", objFinishTime);
                }

                FoundSlot = true;
                break;
            }
        }

        return FoundSlot;
    }

    /// <summary>
    /// Opens a ready slot, or any slot while ClaimOveride is set. Otherwise it shows the item popup
    /// for a slot that is still counting down. Before the reward is chosen, the opening egg model
    /// takes the material that matches the slot's stored sprite index. The slot is reset after the
    /// reward.
    /// </summary>
    public void ClaimItemInSlot(int SlotID) {
        if (ItemSlots[SlotID].SlotReady || ClaimOveride) {

            // Range with integer bounds returns 0 to 100 inclusive, so 51 to 100, 50 of the 101
            // outcomes, lead to gold below. The tutorial forces 0, so it never reaches the gold
            // branch.
            int RandomNumber = UnityEngine.Random.Range(0, 101);

            if (TutorialHandler.Instance.Tutorial) {
                RandomNumber = 0;
            }

            PresentClass TempPresent;
            var MyMeshes = PopupHandler.Instance.OpenEggGo.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < MyMeshes.Length; i++) {

                MyMeshes[i].material = ItemSlots[SlotID].Item.ItemMaterials[PlayerPrefs.GetInt("ItemSlots_" + SlotID + "_SpriteID")];
            }

           
            // A WalkingEgg always gives a puzzle piece. Other eggs give gold when the roll is
            // above 50, the slot was not upgraded by video and the egg is not a LootCrate. An
            // upgraded slot therefore always goes to the present branch.
            if (ItemSlots[SlotID].Item.ItemType == ItemsHandler.ItemTypes.WalkingEgg) {
                PuzzleHandler.Instance.GivePuzzlePiece();
                SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_PuzzlePiece);
            }
            else if (RandomNumber > 50 && PlayerPrefs.GetInt("ItemSlots_" + SlotID + "_Upgraded") == 0 && ItemSlots[SlotID].Item.ItemType != ItemsHandler.ItemTypes.LootCrate) {
                GiveGoldPresent(SlotID);
            }
            else {
                // Rareness picks the pool to draw from. A null result is treated as every present
                // in that pool being claimed already, and gold is given instead.
                TempPresent = PresentHandler.Instance.GetRandomPresent(ItemSlots[SlotID].Item.Rareness);

                if (TutorialHandler.Instance.Tutorial) {
                    TempPresent = PresentHandler.Instance.GetPresent(PresentHandler.PresentIds.Cat);
                }

                if (TempPresent == null) {
                    Debug.Log("All present already claimed!");
                    GiveGoldPresent(SlotID);
                }
                else {
                    // LibraryHandler reads this claimed flag to show the present in full colour
                    // and to let it be opened.
                    PlayerPrefs.SetInt("Present_" + TempPresent.PresentId + "_Claimed", 1);

                    if (TutorialHandler.Instance.Tutorial) {
                        PopupHandler.Instance.HideItemPopup();
                    }
                    else {
                        PopupHandler.Instance.ShowPresentPopup(TempPresent.PresentId, string.Empty, SlotID);

                        // Rareness 2 eggs get a larger star burst: 30 to 39 particles, against 15
                        // to 19.
                        if (ItemSlots[SlotID].Item.Rareness == 2) {
                            ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Star, UnityEngine.Random.Range(30, 40), PopupHandler.Instance.ItemPopup_Image.rectTransform.position, null, 0.75f);
                            Debug.Log("FH@P#FH@#FHP#HPPF(@#@#F@");
                        }
                        else {
                            ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Star, UnityEngine.Random.Range(15, 20), PopupHandler.Instance.ItemPopup_Image.rectTransform.position, null, 0.75f);
                            Debug.Log("noraml");
                        }
                    }
                    

                    SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_GetPresent);
                }
            }

            // Every claim path resets the slot, including the gold and puzzle branches, which also
            // cancels its notification.
            ResetSlot(SlotID);
        }
        else {
            if (!ItemSlots[SlotID].SlotReady && !ClaimOveride && ItemSlots[SlotID].Item != null && ItemSlots[SlotID].Item.ItemPrefab != null) {
                // SelectedSlot is set here so the instant-open and upgrade actions offered from
                // the popup act on this slot.
                SelectedSlot = SlotID;
                PopupHandler.Instance.ShowItemPopup(ItemSlots[SlotID].Item.ItemType, string.Empty, PlayerPrefs.GetInt("ItemSlots_" + SelectedSlot + "_SpriteID"));

                TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.OpenEgg);
            }
        }

        ClaimOveride = false;
    }

    /// <summary>
    /// Awards gold for the slot's egg type. The amount is drawn from half the item's MaxGoldReward
    /// up to one less than it, for example 50 to 99 when the maximum is 100. The gold sound
    /// receives a tenth of the amount, 7 for 75 gold.
    /// </summary>
    public void GiveGoldPresent(int SlotID) {
        PresentClass TempPresent;

        itemClass TempItem = ItemsHandler.Instance.GetItem(ItemSlots[SlotID].Item.ItemType);
        Debug.Log("gold from type: " + ItemSlots[SlotID].Item.ItemType + " | Max gold reward: " + TempItem.MaxGoldReward);

        int RandomGold = UnityEngine.Random.Range(TempItem.MaxGoldReward / 2, TempItem.MaxGoldReward);
        GameManager.Instance.AddGold(RandomGold);

        TempPresent = PresentHandler.Instance.GetPresent(PresentHandler.PresentIds.Gold);
        PopupHandler.Instance.ShowPresentPopup(TempPresent.PresentId, RandomGold + " Gold!", -1);

        SoundManager.Instance.PlayGoldSound(RandomGold / 10);

        ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, UnityEngine.Random.Range(10, 15), PopupHandler.Instance.PresentPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold, 0.75f);
    }

    /// <summary>
    /// Spends gold to open SelectedSlot at once. The price is 10 gold per whole minute left, never
    /// below 50: 7 minutes cost 70, and 3 minutes would cost 30 and are raised to 50. The gold is
    /// taken before ClaimOveride forces the claim. When the player is short, a store popup opens
    /// and nothing else changes.
    /// </summary>
    public void PurchaseItemClaim() {
        int Gold = ItemSlots[SelectedSlot].MinutesLeft * 10;
        if (Gold < 50) {
            Gold = 50;
        }

        if (GameManager.Instance.Gold >= Gold) {
            GameManager.Instance.AddGold(-Gold);

            FirebaseAnalytics.LogEvent("Currency", new Parameter[]{
                   new Parameter("Instant_open", "Egg: " + ItemSlots[SelectedSlot].Item.ItemType),
               });

            ClaimOveride = true;
            ClaimItemInSlot(SelectedSlot);

            TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.InstantOpen);

            // The button's anchoredPosition is treated as a world point and converted to screen
            // space to place the gold particle burst.
            Vector3 ScreenPos = Camera.main.WorldToScreenPoint(Btn_OpenNowGold.GetComponent<RectTransform>().anchoredPosition);

            ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, UnityEngine.Random.Range(5, 15), new Vector2(ScreenPos.x, ScreenPos.y), GameManager.Instance.UI_Gold, 0f);
        }
        else {
            Debug.Log("Not enough Gold!");
            SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_NotEnoughCurrency);

            PopupHandler.Instance.ShowIapMenuPop(2);
        }
    }

    public void WatchVideoItemClaim() {
        // Passes WatchVideoItemClaimCompleted as the callback; the claim itself happens only in
        // that method.
        VideoAdHandler.Instance.ShowAdvertisement(WatchVideoItemClaimCompleted);
    }

    /// <summary>
    /// Forces the claim of SelectedSlot the same way a gold purchase does, but at no cost.
    /// </summary>
    public void WatchVideoItemClaimCompleted() {
        FirebaseAnalytics.LogEvent("Ads", new Parameter[]{
                   new Parameter("Reward_video", "Instant open egg: " + ItemSlots[SelectedSlot].Item.ItemType),
               });

        ClaimOveride = true;
        ClaimItemInSlot(SelectedSlot);
    }

    public void WatchVideoToUpgradeItem() {
        VideoAdHandler.Instance.ShowAdvertisement(WatchVideoToUpgradeItemCompleted);
    }

    /// <summary>
    /// The Upgraded flag keeps ClaimItemInSlot out of its gold branch for this slot, so opening it
    /// yields a present. ResetSlot clears the flag again.
    /// </summary>
    public void WatchVideoToUpgradeItemCompleted() {
        PlayerPrefs.SetInt("ItemSlots_" + SelectedSlot + "_Upgraded", 1);

        PopupHandler.Instance.GuaranteedStar.SetActive(true);
        PopupHandler.Instance.HideGuaranteedPresentPop();

        SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_GuaranteedPresent);

        FirebaseAnalytics.LogEvent("Ads", new Parameter[]{
                   new Parameter("Reward_video", "Guaranteed Present: " + ItemSlots[SelectedSlot].Item.ItemType),
               });

        Debug.Log(ItemSlots[SelectedSlot].Item.ItemType);
    }

    //Unlock slot
    public void UnlockSlot() {
        // Acts on SelectedSlot, which BuySlot or GetLockedSlot sets before the buy popup is shown.
        // An already unlocked slot is ignored.
        if (ItemSlots[SelectedSlot].SlotLocked) {
            if (GameManager.Instance.Diamond >= ItemSlots[SelectedSlot].SlotPrice) {
                GameManager.Instance.AddDiamond(-ItemSlots[SelectedSlot].SlotPrice);

                FirebaseAnalytics.LogEvent("Currency", new Parameter[]{
                   new Parameter("Slots", "Unlock slot_" + SelectedSlot + "_price_" + ItemSlots[SelectedSlot].SlotPrice),
               });

                ItemSlots[SelectedSlot].SlotLocked = false;
                // Storing the flag makes SetupSlots keep the slot unlocked after a restart.
                // ResetSlot then puts the slot into its empty Free state.
                PlayerPrefs.SetInt("ItemSlots_" + SelectedSlot + "_Unlocked", 1);
                ResetSlot(SelectedSlot);

                PopupHandler.Instance.HideBuySlotPop();
                SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_BuySlot);
            }
            else {
                Debug.Log("Not enough Diamonds!");
                SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_NotEnoughCurrency);
                PopupHandler.Instance.ShowIapMenuPop(1);
            }
        }
    }

    /// <summary>
    /// Returns the first locked slot by index, or null when every slot is unlocked. As a side
    /// effect it points SelectedSlot at that slot so UnlockSlot can buy it.
    /// </summary>
    public ItemSlot GetLockedSlot() {
        ItemSlot TempSlot = null;

        for (int i = 0; i < ItemSlots.Length; i++) {
            if (ItemSlots[i].SlotLocked) {
                SelectedSlot = i;
                TempSlot = ItemSlots[i];
                break;
            }
        }

        return TempSlot;
    }

    public void BuySlot(int SlotID) {
        if (ItemSlots[SlotID].SlotLocked) {
            SelectedSlot = SlotID;
            PopupHandler.Instance.ShowBuySlotPop();
        }
    }

    public void ClaimLootCrate(int SlotID) {
    }
}
