/*
 * Lets the player buy and pick skins with gold, keeping ownership and the current choice in
 * PlayerPrefs. At start SkinsHandler hides every skin and reselects the saved one. Buying an
 * unowned skin takes its price from GameManager, marks it unlocked and recurses into the owned
 * path to show it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one skin's objects and its price label. Hide and Show skip null entries in Go.
/// </summary>
[System.Serializable]
public class Skin {
	public GameObject[] Go;
	public Text Txt_Price;
	public int GoldPrice = 100;

	public void Hide() {
		for(int a = 0; a < Go.Length; a++) {
			if(Go[a] != null) {
				Go[a].SetActive(false);
			}
		}
	}

	public void Show() {
		for(int a = 0; a < Go.Length; a++) {
			if(Go[a] != null) {
				Go[a].SetActive(true);
			}
		}
	}
}

public class SkinsHandler : MonoBehaviour {

	public static SkinsHandler Instance;

	public Skin[] Skins;
	/// <summary>
	/// Stays true only until the first SelectSkin call ends, so the selection made from Start plays
	/// no sound and shows no stars.
	/// </summary>
	bool Startup = true;

	void Awake() {
		Instance = this;

        // The first skin is unlocked by default
        PlayerPrefs.SetInt("SkinUnlocked_0", 1);

        Startup = true;
	}

	void Start() {
		HideAllSkins();
		SelectSkin( PlayerPrefs.GetInt("SelectedSkin", 0) );
	}

	public void HideAllSkins() {
		for(int a = 0; a < Skins.Length; a++) {
			Skins[a].Hide();
		}
	}

	public void DisableAllSkins() {
		for(int a = 0; a < Skins.Length; a++) {
			Skins[a].Hide();

			// Keys are SkinUnlocked_ plus the index. A missing key reads as 0, so a skin that was
			// never bought shows its price.
			if(PlayerPrefs.GetInt("SkinUnlocked_" + a) == 1) {
				Skins[a].Txt_Price.text = "Select";
			}
			else {
				Skins[a].Txt_Price.text = Skins[a].GoldPrice.ToString();
			}
			
		}
	}

	public void SelectSkin(int ID) {
		if(PlayerPrefs.GetInt("SkinUnlocked_" + ID) == 1) {
			DisableAllSkins();
			PlayerPrefs.SetInt("SelectedSkin", ID);
			Skins[ID].Show();
			PopupHandler.Instance.HideSkinMenuPop();

			if(!Startup) {
				SoundManager.Instance.PlaySpecialEgg();
				ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Star, Random.Range(5, 15), new Vector2(Skins[ID].Txt_Price.transform.position.x, Skins[ID].Txt_Price.transform.position.y), null, 0);
			}
			
		}
		else {
			if(GameManager.Instance.Gold >= Skins[ID].GoldPrice) {
				GameManager.Instance.AddGold(-Skins[ID].GoldPrice);
				PlayerPrefs.SetInt("SkinUnlocked_" + ID, 1);
				// The recursive call now finds the skin unlocked and takes the first branch, which
				// shows the skin and hides the skin menu.
				SelectSkin(ID);
				SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_BuyIAP);
				ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(5, 15), new Vector2(Skins[ID].Txt_Price.transform.position.x, Skins[ID].Txt_Price.transform.position.y), null, 0);
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Shop", new Firebase.Analytics.Parameter("Skins", "bought skin: " + ID));
            }
            else {
                Debug.Log("Not enough Gold!");
                SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_NotEnoughCurrency);
                PopupHandler.Instance.ShowIapMenuPop(2);
            }
		}
		Startup = false;
	}
}
