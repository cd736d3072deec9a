/*
 * Serializable per-slot record: the held item's settings, price, lock and ready flags, grab time,
 * minutes left, and the UI elements that show them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class ItemSlot
{
	public itemClass Item;
	public int SlotPrice;
	public bool SlotReady;
	public System.DateTime GrabbedTime;
	public Image ItemSlotImage;
	public GameObject ItemSlotClock;
	public GameObject DiamondImage;
	public bool SlotLocked = true;
	public Text TxtTapMe;
	public Text Txt_Countdown;
	public Text Txt_SlotPrice;
	public bool HasItem;
	[HideInInspector]
	public int MinutesLeft = 1;
}
