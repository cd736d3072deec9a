/*
 * Runs one claw-machine item from spawn to collection. While Grabbed, the item is parented to the
 * claw and eased toward it. Otherwise, if CanMove, it slides right and then left in an
 * eight-second cycle. ItemCollected branches on ItemType: it slots eggs, pays gold, diamonds or
 * puzzle pieces, and then destroys the item through RemoveItem. A piggy bank stays instead and
 * pays gold for each tap until MaxTaps. itemClass holds the per-type settings that ItemsHandler
 * copies onto each spawned Item.
 */
using UnityEngine;
using DG.Tweening;
using WelbeVel;
using WelbeVel.Rateme;
using TMPro;
using EZCameraShake;

public class Item : MonoBehaviour
{
	public ItemsHandler.ItemTypes ItemType;

	public Sprite ItemImage;
	/// <summary>
	/// Set by ItemGrabbed and cleared by ReleaseItem. While true, Update pulls the item toward the
	/// claw and skips the CanMove sliding.
	/// </summary>
	bool Grabbed;
	/// <summary>
	/// Set by ItemCollected. Only then does a tap on this item's collider count toward MaxTaps.
	/// </summary>
	public bool ItemIsCollected;
	public bool CanMove;

	Collider ItemCollider;

	[HideInInspector]
	public Rigidbody ItemRigidBody;

	Transform Tr;

	/// <summary>
	/// Taps counted so far on a collected item; RemoveItem runs once this reaches MaxTaps.
	/// </summary>
	int ItemTapped;

	[HideInInspector]
	public int MaxTaps;
	public int SpriteID;
	/// <summary>
	/// Seconds into the current eight-second sliding cycle used by Update.
	/// </summary>
	float MoveTimer;
	public int SelectedSlot;
	[HideInInspector]
	public int GoldRewardMax = 20;
	// Use this for initialization
	void Start ()
	{
		Tr = transform;
		ItemCollider = GetComponent<Collider>();
		ItemRigidBody = GetComponent<Rigidbody>();

		if(ItemType == ItemsHandler.ItemTypes.PiggyBank)
		{
			// When the item comes from SpawnItem, Start runs after MaxTaps was copied from the
			// settings, so for a piggy bank this random 5 to 9 replaces that value.
			MaxTaps = Random.Range(5,10);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		//Move to claw 
		if (Grabbed)
		{
			ItemCollider.GetComponent<CapsuleCollider>().radius = 0.4f;
			ItemCollider.GetComponent<CapsuleCollider>().height = 1.4f;

			// Each frame covers a deltaTime fraction of the remaining distance to a point 1.5
			// units along the claw bottom's down direction, used as a local offset under ClawBase,
			// so the approach slows as it nears.
			Tr.localPosition = Vector3.Lerp(Tr.localPosition, -ClawHandler.Instance.ClawBottom.transform.up * 1.5f, Time.deltaTime);
		}
		else if(CanMove)//move to left and right
		{
			
			MoveTimer += Time.deltaTime;
			// Wrapping after 8 seconds gives 4 seconds of rightward motion, then 4 seconds
			// leftward, at one unit per second, so the item sways around its start.
			if(MoveTimer > 8)
				MoveTimer = 0;
			
			if(MoveTimer > 4)
				ItemRigidBody.MovePosition(ItemRigidBody.position + (Vector3.left * Time.deltaTime));
			else
				ItemRigidBody.MovePosition(ItemRigidBody.position + (Vector3.right * Time.deltaTime));
		}


		if(ItemIsCollected)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// The tap is tested with a ray from the camera, so it reaches the 3D ItemCollider.
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;

				// Every collected item tests every click, so only the item whose own collider is
				// hit reacts.
				if(Physics.Raycast(ray, out hit) && hit.collider == ItemCollider)
				{
					ItemTapped++;
					// Integer Random.Range excludes its maximum. With GoldRewardMax 20 this pays
					// 10 to 19, and GoldReward/10 then passes 1 to the gold sound.
					int GoldReward = Random.Range(GoldRewardMax/2, GoldRewardMax);
					GameManager.Instance.AddGold(GoldReward);
					Vector3 ScreenPos = Camera.main.WorldToScreenPoint(hit.point);
					SoundManager.Instance.PlayGoldSound(GoldReward/10);
					ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(5, 15), new Vector2(ScreenPos.x, ScreenPos.y), GameManager.Instance.UI_Gold);
					// The count is already 1 on the first tap, so a MaxTaps of 0 or 1 ends the
					// item immediately.
					if(ItemTapped >= MaxTaps)
					{
						ClawHandler.Instance.Txt_TapMe.SetActive(false);
						RemoveItem();
					}
				}
			}
		}
	}


	public void ItemGrabbed()
	{
		// The Rigidbody is removed so physics no longer moves the item while it follows the claw
		// as a child of ClawBase; ReleaseItem adds a new one.
		Destroy(ItemRigidBody);

		Tr.parent = ClawHandler.Instance.ClawBase.transform;

		Grabbed = true;
	}


	public void ReleaseItem()
	{
		Debug.Log("Slots full, Releasing item");
		// The claw's reference is cleared only when it points at this item.
		if(ClawHandler.Instance.ItemInClaw == this)
		{
			ClawHandler.Instance.ItemInClaw = null;
		}
		//Go back to belt
		ItemCollider.enabled = true;

		// A fresh Rigidbody is needed because ItemGrabbed destroyed the previous one.
		// ItemRigidBody is read again so the CanMove sliding uses the new body.
		gameObject.AddComponent<Rigidbody>();
		ItemRigidBody = GetComponent<Rigidbody>();

		if(GameModeHandler.Instance.CurrentGameMode == GameModeHandler.GameModes.Running)
		{
			// X and Z rotation are both frozen, so the item cannot tip over.
			ItemRigidBody.constraints = RigidbodyConstraints.FreezeRotationX;
			ItemRigidBody.constraints |= RigidbodyConstraints.FreezeRotationZ;
		}

		ItemIsCollected = false;
		Tr.parent = null;
		Grabbed = false;
		SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_NoMoreSlots);
		PopupHandler.Instance.ShowNoMoreSlotsPop();
		ClawHandler.Instance.OpenClaws();
	}

	public void RemoveItem(bool Overide = false)
	{
		// Overide skips the claw bookkeeping, for removals that are not a catch, such as trigger
		// hits and machine clears.
		if(!Overide && ClawHandler.Instance.ItemInClaw == this)
		{
			if(!RandomEvents.Instance.BonusLevelRunning)
			{
				// SaveMachine runs while ItemInClaw still points here, and SaveMachine skips the
				// item in the claw, so the saved layout leaves this item out.
				ItemsHandler.Instance.SaveMachine();
			}
			ClawHandler.Instance.ItemInClaw = null;
			CameraShaker.Instance.Shake(CameraShakePresets.Bump);
			
			// Catches are counted in PlayerPrefs. On the fifth, the count resets to 0 and the
			// rating prompt shows, so it appears every fifth catch.
			PlayerPrefs.SetInt("RatemeCounter", PlayerPrefs.GetInt("RatemeCounter")+1);
			if(PlayerPrefs.GetInt("RatemeCounter") > 4)
			{
				PlayerPrefs.SetInt("RatemeCounter", 0);
				RatemeHandler.Instance.SecureShowNow();
			}
		}
		
		// This runs even when Overide is set, so each removal in Running mode spawns a running
		// egg.
		if(GameModeHandler.Instance.CurrentGameMode == GameModeHandler.GameModes.Running)
		{
			RunningHandler.Instance.SpawnRunningEgg();
		}
		
		Destroy(gameObject);
	}



	public void ItemCollected()
	{
		// The item is marked collected before the type branches; of the types handled, only the
		// piggy bank survives to use it for taps.
		ItemIsCollected = true;
		TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.Grab);


		PopupHandler.Instance.OpenEggGo.SetActive(false);
		PopupHandler.Instance.OpenLootCrate.SetActive(false);

		if(ItemType == ItemsHandler.ItemTypes.Egg || ItemType == ItemsHandler.ItemTypes.RareEgg || ItemType == ItemsHandler.ItemTypes.SpecialEgg || ItemType == ItemsHandler.ItemTypes.ChiefEgg)
		{
				// AddItemToSlot receives the claw's item. When it returns false, the egg is
				// dropped back through ReleaseItem instead of being destroyed.
				if(ItemSlotsHandler.Instance.AddItemToSlot(ItemType, ClawHandler.Instance.ItemInClaw))
				{
					if(!TutorialHandler.Instance.Tutorial)
					{
						// The popup sprite is read from the PlayerPrefs entry for the selected
						// slot, keyed as ItemSlots_ plus the slot number plus _SpriteID.
						PopupHandler.Instance.ShowItemPopup(ItemType, string.Empty, PlayerPrefs.GetInt("ItemSlots_" + ItemSlotsHandler.Instance.SelectedSlot + "_SpriteID"));
						ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Star, Random.Range(10,15), PopupHandler.Instance.ItemPopup_Image.rectTransform.position);
					}

					if(ItemType == ItemsHandler.ItemTypes.Egg)
					{
						SoundManager.Instance.PlayNormalEgg();
					}
					if(ItemType == ItemsHandler.ItemTypes.RareEgg)
					{
						SoundManager.Instance.PlayRareEgg();
					}
					if(ItemType == ItemsHandler.ItemTypes.SpecialEgg)
					{
						SoundManager.Instance.PlaySpecialEgg();
					}
					// ChiefEgg shares the SpecialEgg sound.
					if(ItemType == ItemsHandler.ItemTypes.ChiefEgg)
					{
						SoundManager.Instance.PlaySpecialEgg();
					}
					RemoveItem();
				}
				else
				{
					ReleaseItem();
				}
		}

		if(ItemType == ItemsHandler.ItemTypes.PuzzleEgg)
		{
			Vector3 ClawScreenPos = Camera.main.WorldToScreenPoint(ClawHandler.Instance.ClawBottom.position);
			ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Puzzle, Random.Range(10, 15), new Vector2(ClawScreenPos.x, ClawScreenPos.y));
			PuzzleHandler.Instance.GivePuzzlePiece();
			SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_PuzzlePiece);
			RemoveItem();
		}

		if(ItemType == ItemsHandler.ItemTypes.Gold)
		{
			int GoldReward = Random.Range(GoldRewardMax/2, GoldRewardMax);
			GameManager.Instance.AddGold(GoldReward);
			PopupHandler.Instance.ShowPresentPopup(PresentHandler.PresentIds.Gold, GoldReward + " Gold!");
			RemoveItem();
		}

		if(ItemType == ItemsHandler.ItemTypes.Diamond)
		{
			GameManager.Instance.AddDiamond(1);
			PopupHandler.Instance.ShowPresentPopup(PresentHandler.PresentIds.Diamond, "1 Diamond!");
			ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Diamond, Random.Range(10,15), PopupHandler.Instance.PresentPopup_Image.rectTransform.position, GameManager.Instance.UI_Diamond);
			SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_GetDiamonds);
			RemoveItem();
		}

		if(ItemType == ItemsHandler.ItemTypes.PiggyBank)
		{
			ClawHandler.Instance.Txt_TapMe.SetActive(true);
			// The collider is enabled so the tap raycast in Update can hit the piggy bank. The
			// item is not removed here; it waits for MaxTaps taps.
			ItemCollider.enabled = true;
		
			SoundManager.Instance.PlaySpecialEgg();
		}

		if(ItemType == ItemsHandler.ItemTypes.LootCrate)
		{
			// The slot result is not checked, so the loot crate is removed whatever AddItemToSlot
			// returns.
			ItemSlotsHandler.Instance.AddItemToSlot(ItemsHandler.ItemTypes.LootCrate, null);
			Vector3 ClawScreenPos = Camera.main.WorldToScreenPoint(ClawHandler.Instance.ClawBottom.position);
			
			PopupHandler.Instance.ShowItemPopup(ItemType, string.Empty, PlayerPrefs.GetInt("ItemSlots_" + ItemSlotsHandler.Instance.SelectedSlot + "_SpriteID"));
			ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10,15), PopupHandler.Instance.PresentPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold, 0.75f);
			SoundManager.Instance.PlayGoldSound(5);
			RemoveItem();
		}
	}
	void OnTriggerEnter(Collider other)
	{
		// Trigger removal passes Overide, so even a held item neither saves the machine nor counts
		// toward the rating prompt.
		if(other.CompareTag("DestroyEgg"))
		{
			RemoveItem(true);	
		}
	}
}







[System.Serializable]
public class itemClass
{
	public string ItemName;
	public ItemsHandler.ItemTypes ItemType;
	public Item ItemPrefab;
	public Sprite ItemImage;
	[Tooltip("used for random sprites on this type of item, leave empty to use the ItemImage above.")]
	public Sprite[] ItemImages;
	public Material[] ItemMaterials;
	[Tooltip("0 taps for auto pick up.")]
	public int MaxTaps;
	[Tooltip("Rewards the player with random gold reward after max taps")]
	public int MaxGoldReward;
	public string[] ItemDescriptions;
	public int SpriteID;
	public int SecondsToUnlock = 1800;
	public int Rareness = 1;

	/// <summary>
	/// ID indexes ItemImages directly; with no images, ID is ignored and ItemImage is returned.
	/// </summary>
	public Sprite GetCurrentSprite(int ID)
	{
		if(ItemImages.Length == 0)
		{
			return ItemImage;
		}
		else
		{
			return ItemImages[ID];
		}
	}
	public Sprite GetRandomSprite()
	{
		// The index is drawn before the length check but used only when ItemImages is not empty,
		// where it falls in 0 to Length minus 1.
		int RandomSprite = Random.Range(0, ItemImages.Length);
		if(ItemImages.Length == 0)
		{
			return ItemImage;
		}
		else
		{
			return ItemImages[RandomSprite];
		}
	}

	/// <summary>
	/// Returns the index of spr in ItemImages, or 0 when the array is empty or spr is absent, so an
	/// absent sprite reads as the first one.
	/// </summary>
	public int GetSpriteID(Sprite spr)
	{
		if(ItemImages.Length == 0)
		{
			return 0;
		}
		else
		{
			int RandomSpriteID = 0;
			for (int i = 0; i < ItemImages.Length; i++)
			{
				if(spr == ItemImages[i])
				{
					RandomSpriteID = i;
					break;
				}
			}
			return RandomSpriteID;
		}
	}
}
