/*
 * Manages the claw machine's contents through a singleton set in Awake. SpawnItem builds items
 * from the Items settings and tracks them in ItemsInMachine, or in WalkingItems in Running mode.
 * SaveMachine and LoadMachine persist their types and positions in PlayerPrefs. A free reset is
 * due three hours after the last reset, with the deadline stored as a DateTime binary string under
 * MachineResetTime. Update refreshes the countdown and the reset buttons twice a second and checks
 * for an empty machine.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Common;
using Firebase.Analytics;

public class ItemsHandler : MonoBehaviour
{
	
	/// <summary>
	/// Set in Awake, before any Start runs, so Item.RemoveItem and other scripts can reach it.
	/// </summary>
	public static ItemsHandler Instance;
	public itemClass[] Items;
	/// <summary>
	/// ResetMachine places item i at ItemSpawns[i], so this needs at least MaxItemsInMachine
	/// entries.
	/// </summary>
	public Transform[] ItemSpawns;

	public Transform SpecialSpawn;

	public Text Txt_ResetMachine;
	public UIScaler Btn_ResetMachine;
	
	public GameObject Btn_FreeReset;
	public GameObject Btn_VideoReset;
	
	public int MaxItemsInMachine = 20;
	
	public List<Item> ItemsInMachine = new List<Item>();
	public List<Item> WalkingItems = new List<Item>();
	
	public enum ItemTypes{Gold, Egg, PiggyBank, RareEgg, SpecialEgg, Diamond, ChiefEgg, WalkingEgg, PuzzleEgg, WalkingEgg3D, LootCrate}
	
	// Use this for initialization
	void Awake ()
	{
		Instance = this;
	}
	void Start()
	{
		Txt_ResetMachine.text = string.Empty;
		//check for store reset time
		if(!PlayerPrefs.HasKey("MachineResetTime"))
		{
			// The first run waits three hours before the first free reset.
			System.DateTime lt = System.DateTime.Now;
			lt = lt.AddMinutes(180);
			PlayerPrefs.SetString("MachineResetTime", lt.ToBinary().ToString());
		}

		//Load machine or reset machine
		if(TutorialHandler.Instance.Tutorial)
		{
			ResetMachine(true, true);
		}
		else if(PlayerPrefs.HasKey("ItemsInMachine_Total"))
		{
			LoadMachine();
		}
		else
		{
			ResetMachine(true, false);
		}
	}

	float tim;
	// Update is called once per frame
	void Update ()
	{
		
		tim += Time.deltaTime;
		if(tim > 0.5f)//UpdateResetimer
		{
			tim = 0;
			if(!PopupHandler.Instance.PopupIsOpen)
			{
				CheckForEmptyMachine();
			}
			// ts is now minus the stored deadline. It is negative while waiting and positive once
			// the free reset is due.
			long temp = System.Convert.ToInt64(PlayerPrefs.GetString("MachineResetTime"));
			
			System.TimeSpan ts = (System.DateTime.Now.Subtract(System.DateTime.FromBinary(temp)));
			
			// The absolute seconds are split into hours, minutes and seconds; 3725 seconds left
			// gives 1, 2 and 5, shown as 01:02:05.
			int sec = (int)Mathf.Abs((float)ts.TotalSeconds);
			
			int hour = 0;
			int min = 0;
			
			while(sec >= 60)
			{
				sec -= 60;
				min++;
			}
			while(min >= 60)
			{
				min -= 60;
				hour++;
			}
			
			if(ts.TotalSeconds > 0)
			{
				Txt_ResetMachine.text = "FREE RESET";
				Btn_ResetMachine.enabled = true;
				if(!Btn_FreeReset.activeSelf)
					Btn_FreeReset.SetActive(true);
				if(Btn_VideoReset.activeSelf)
					Btn_VideoReset.SetActive(false);
			}
			else
			{
				Txt_ResetMachine.text = string.Format("{0:00}:{1:00}:{2:00}", hour, min, sec);
				Btn_ResetMachine.enabled = false;
				if(Btn_FreeReset.activeSelf)
					Btn_FreeReset.SetActive(false);
				if(!Btn_VideoReset.activeSelf)
					Btn_VideoReset.SetActive(true);
			}
		}
		
	}

	/// <summary>
	/// Linear search that returns the first settings entry of that type, or null when none is
	/// configured.
	/// </summary>
	public itemClass GetItem(ItemTypes IType)
	{
		for (int i = 0; i < Items.Length; i++)
		{
			if(Items[i].ItemType == IType)
			{
				return Items[i];
			}
		}

		return null;
	}

	public void FreeResetMachine()
	{
		ResetMachine(true, false);
	}
	
	public void ResetMachine(bool Overide = false, bool Tutorial = false)
	{
		long temp = System.Convert.ToInt64(PlayerPrefs.GetString("MachineResetTime"));
		
		System.TimeSpan ts = (System.DateTime.Now.Subtract(System.DateTime.FromBinary(temp)));
		
		// Overide bypasses the deadline check. Without it, the reset happens only once the stored
		// time has passed.
		if(ts.TotalSeconds > 0 || Overide == true)
		{
			SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_ResetMachine);
			PopupHandler.Instance.HideResetMachinePop();
			
			List<itemClass> tempitems = new List<itemClass>();
			
			int RandomNR = Random.Range(0, 101);
			
			tempitems.Clear();
			
			//////////////FILL THE MACHINE WITH EGGS FIRST
			for (int i = 0; i < MaxItemsInMachine; i++)
			{
				tempitems.Add(new itemClass());
				tempitems[(tempitems.Count-1)] = GetItem(ItemTypes.Egg);
			}

			if(!Tutorial)
			{
				AddItemToList(tempitems, 2, ItemTypes.PuzzleEgg);
				AddItemToList(tempitems, 1, ItemTypes.LootCrate);
				AddItemToList(tempitems, 1, ItemTypes.SpecialEgg);
			}

			
			/////DELETE ALL THE ACTUAL ITEMS IN THE MACHINE
			for (int i = 0; i < ItemsInMachine.Count; i++)
			{
				if(ItemsInMachine[i] != null)
				{
					// RemoveItem is called without Overide, so an item still in the claw also
					// clears the claw reference and counts toward the rating prompt.
					ItemsInMachine[i].RemoveItem();
				}
				
			}
			
			// Destroy is deferred, so the list is cleared here rather than waiting for the old
			// entries to turn null.
			ItemsInMachine.Clear();
			
			Debug.Log ("tempitems: " + tempitems.Count);
			
			
			
			//////SPAWN THE NEW EGGS
			for (int i = 0; i < tempitems.Count; i++)
			{
				
				SpawnItem(tempitems[i].ItemType, ItemSpawns[i].position);
				
			}
			
			// The next free reset is due three hours from now, and the same time is handed to the
			// notification below.
			System.DateTime lt = System.DateTime.Now;
			lt = lt.AddMinutes(180);
			PlayerPrefs.SetString("MachineResetTime", lt.ToBinary().ToString());
			SaveMachine();

			TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.Resetmachine);


			NotificationsHandler.Instance.AddNotification(11, "You received a free reset!", "You can now refill your machine at any time!", "Group_ResetMachine", lt);
		}
	}

	public void EmptyMachine()
	{
		for (int i = 0; i < ItemsInMachine.Count; i++)
		{
			if(ItemsInMachine[i] != null)
			{
				// Overide makes RemoveItem skip the claw bookkeeping and saving.
				ItemsInMachine[i].RemoveItem(true);
			}
		}
		ItemsInMachine.Clear();
	}
	
	public void SpawnItem(ItemTypes Itype, Vector3 Pos)
	{
		itemClass CurrentItem = GetItem(Itype);
		
		Item tempItem = Instantiate(CurrentItem.ItemPrefab, Pos, transform.rotation);
		tempItem.ItemImage = CurrentItem.GetRandomSprite();
		tempItem.SpriteID = CurrentItem.GetSpriteID(tempItem.ItemImage);

		MeshRenderer[] TempRenderer = tempItem.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < TempRenderer.Length; i++)
		{
			// One index picks both the sprite and the material, so ItemMaterials needs an entry
			// for every sprite index, and index 0 when ItemImages is empty.
			TempRenderer[i].material = CurrentItem.ItemMaterials[tempItem.SpriteID];
		}


		tempItem.MaxTaps = CurrentItem.MaxTaps;
		tempItem.GoldRewardMax = CurrentItem.MaxGoldReward;

		// Running-mode items go to WalkingItems, so SaveMachine does not save them and
		// CheckForEmptyMachine does not count them.
		if(GameModeHandler.Instance.CurrentGameMode == GameModeHandler.GameModes.Running)
		{
			WalkingItems.Add(tempItem);
		}
		else
		{
			ItemsInMachine.Add(tempItem);
		}
	}

	void AddItemToList(List<itemClass> templst, int amount, ItemTypes type)
	{
		for (int i = 0; i < amount; i++)
		{
			// A random slot is tried first. If it already holds a swapped item, the first plain
			// egg from the start is used. When no plain egg is left, that swap is skipped.
			int r = Random.Range(0, templst.Count);
			
			if(templst[r].ItemType == ItemTypes.Egg) //if it is a normal egg, replace with the given type
			{
				templst[r] = GetItem(type);
			}
			else//if it is already replaced, find a normal egg and replace with the given type
			{
				for (int t = 0; t < templst.Count; t++)
				{
					if(templst[t].ItemType == ItemTypes.Egg)
					{
						templst[t] = GetItem(type);
						break;
					}
				}
			}
		}
	}
	
	
	public void SaveMachine()
	{
		Debug.Log("Save Machine");
		int i = 0;
		// Keys are numbered consecutively over the items kept, skipping destroyed entries and the
		// item in the claw, so LoadMachine reads 0 to Total minus 1 with no gaps.
		foreach (Item item in ItemsInMachine)
		{
			
			if(item != null && ClawHandler.Instance.ItemInClaw != item)
			{
				PlayerPrefs.SetString("ItemsInMachine_Type_" + i, (item.ItemType).ToString());
				PlayerPrefs.SetString("ItemsInMachine_Position_" + i, item.transform.position.ToString());
				i++;
			}
		}
		PlayerPrefs.SetInt("ItemsInMachine_Total", i);
	}
	
	public void LoadMachine()
	{
		if(PlayerPrefs.GetInt("ItemsInMachine_Total") > 0)
		{
			for (int i = 0; i < PlayerPrefs.GetInt("ItemsInMachine_Total"); i++)
			{
				// Types are stored by enum name, so a saved name must still match an ItemTypes
				// member for Enum.Parse to succeed.
				ItemTypes tempType = (ItemTypes)System.Enum.Parse(typeof(ItemTypes), PlayerPrefs.GetString("ItemsInMachine_Type_" + i));
				
				SpawnItem(tempType, StringToVector3(PlayerPrefs.GetString("ItemsInMachine_Position_" + i)));
			}
		}
	}
	/// <summary>
	/// Expects three comma-separated numbers with dots as decimal marks, optionally wrapped in
	/// parentheses; "(1.5, 0.2, -3.0)" yields (1.5, 0.2, -3).
	/// </summary>
	public Vector3 StringToVector3(string sVector)
	{
		// Remove the parentheses
		if (sVector.StartsWith ("(") && sVector.EndsWith (")")) {
			sVector = sVector.Substring(1, sVector.Length-2);
		}

		// split the items
		string[] sArray = sVector.Split(',');

		// store as a Vector3
		Vector3 result = new Vector3(
			float.Parse(sArray[0], CultureInfo.InvariantCulture),
			float.Parse(sArray[1], CultureInfo.InvariantCulture),
			float.Parse(sArray[2], CultureInfo.InvariantCulture));
		return result;
	}
	public void PayDiamondsToResetmachine()
	{
		// Charges 250 gold and resets with Overide. With less gold, it plays a sound and opens the
		// IAP menu with argument 2.
		if(GameManager.Instance.Gold >= 250)
		{

			GameManager.Instance.AddGold(-250);
			ResetMachine(true, false);
			ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10, 15), PopupHandler.Instance.PresentPopup_Image.rectTransform.position);
			FirebaseAnalytics.LogEvent("Currency", new Parameter("Reset_machine", "Paid 250 gold"));
		}
		else
		{
			Debug.Log("Not enough Gold!");
			SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_NotEnoughCurrency);
			PopupHandler.Instance.ShowIapMenuPop(2);
		}
	}
	public void WatchVideoToResetmachine()
	{
		// The reset runs only when VideoAdHandler invokes the completion callback.
		VideoAdHandler.Instance.ShowAdvertisement(WatchVideoToResetmachineCompleted);
	}
	public void WatchVideoToResetmachineCompleted()
	{
		ResetMachine(true, false);
		FirebaseAnalytics.LogEvent("Ads", new Parameter("Reward_video", "Reset machine"));
	}


	public void CheckForEmptyMachine()
	{
		//Check for empty machine
		bool machineIsEmpty = true;
		// Destroyed items compare equal to null in Unity, so the machine counts as empty once
		// every entry is destroyed or the list is empty.
		for (int i = 0; i < ItemsInMachine.Count; i++)
		{
			if(ItemsInMachine[i] != null)
			{
				machineIsEmpty = false;
				break;
			}
		}
		if(machineIsEmpty)
		{
			// During a bonus level, an empty machine ends it: remaining entries are cleared and
			// the last saved layout is reloaded. RemoveItem does not save while a bonus level
			// runs.
			if(RandomEvents.Instance.BonusLevelRunning)
			{
				EZCameraShake.CameraShaker.Instance.Shake(EZCameraShake.CameraShakePresets.Bump);
				ItemsHandler.Instance.EmptyMachine();
				ItemsHandler.Instance.LoadMachine();
				RandomEvents.Instance.EventRunning = false;
				RandomEvents.Instance.BonusLevelRunning = false;
				SoundManager.Instance.PlayMusic();
			}
			else
			{
				PopupHandler.Instance.ShowResetMachinePop();
			}
		}
	}
	public void ResetWalkingEggs()
	{
		for (int i = 0; i < WalkingItems.Count; i++)
		{
			if(WalkingItems[i] != null)
			{
				// Overide is passed, but in Running mode RemoveItem still spawns a running egg for
				// each item removed.
				WalkingItems[i].RemoveItem(true);
			}
		}
		WalkingItems.Clear();
	}
}
