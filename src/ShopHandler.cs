/*
 * Grants the rewards for shop purchases and rewarded videos, and switches between the shop's two
 * tabs. Each purchase handler adds its gold to GameManager and sends 10 to 14 gold particles from
 * the item popup image toward the gold counter. It then plays the purchase sound and logs a
 * Firebase Analytics "Shop" event. The video reward is paid only when VideoAdHandler calls back.
 */
using UnityEngine;

public class ShopHandler : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can reach the shop through ShopHandler.Instance. A second
	/// ShopHandler would overwrite it.
	/// </summary>
	public static ShopHandler Instance;
	public GameObject Tab_1;
	public GameObject Tab_2;

	void Awake() {
		Instance = this;
	}

	public void BoughtGoldPack_1() {
		GameManager.Instance.AddGold(500);
		ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10, 15), PopupHandler.Instance.ItemPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold, 0);
		SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_BuyIAP);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Shop", new Firebase.Analytics.Parameter("IAP", "pack 1, 500 gold"));
    }

	public void BoughtGoldPack_2() {
		GameManager.Instance.AddGold(1500);
		ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10, 15), PopupHandler.Instance.ItemPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold, 0);
		SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_BuyIAP);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Shop", new Firebase.Analytics.Parameter("IAP", "pack 2, 1500 gold"));
    }

	public void BoughtGoldPack_3() {
		GameManager.Instance.AddGold(3000);
		ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10, 15), PopupHandler.Instance.ItemPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold, 0);
		SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_BuyIAP);

        // Stores 1 under NoAds in PlayerPrefs. This pack, the special offer and BoughtNoAds set
        // it; packs 1 and 2 do not.
        PlayerPrefs.SetInt("NoAds", 1);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Shop", new Firebase.Analytics.Parameter("IAP", "pack 3, 3000 gold"));
    }

	public void BoughtSpecialOffer_1() {
		GameManager.Instance.AddGold(15000);
		ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10, 15), PopupHandler.Instance.ItemPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold, 0);
		SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_BuyIAP);

        PlayerPrefs.SetInt("NoAds", 1);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Shop", new Firebase.Analytics.Parameter("IAP", "specialoffer 1, 15000 gold"));
    }

	/// <summary>
	/// Adds no gold, but still shows the gold particles and plays the purchase sound before setting
	/// the NoAds flag.
	/// </summary>
	public void BoughtNoAds() {
		ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10, 15), PopupHandler.Instance.ItemPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold, 0);
		SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_BuyIAP);
		PlayerPrefs.SetInt("NoAds", 1);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Shop", new Firebase.Analytics.Parameter("IAP", "no ads, no ads"));
    }

public void WatchVideoForGold() {
		// Passes WatchVideoForGoldCompleted as the callback, so the 75 gold is granted only when
		// VideoAdHandler invokes it.
		VideoAdHandler.Instance.ShowAdvertisement(WatchVideoForGoldCompleted);
	}

	public void WatchVideoForGoldCompleted() { 
		GameManager.Instance.AddGold(75);
		ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10, 15), PopupHandler.Instance.ItemPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold, 0);

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Ads", new Firebase.Analytics.Parameter("Reward_video", "50 free gold"));

        SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_GetGold);
	}

	/// <summary>
	/// Any value other than 1, such as 0 or 3, shows Tab_2, so exactly one tab is active after each
	/// call.
	/// </summary>
	public void SwitchTab(int tab) {
		if(tab == 1) {
			Tab_1.SetActive(true);
			Tab_2.SetActive(false);
		}
		else {
			Tab_1.SetActive(false);
			Tab_2.SetActive(true);
		}
	}

}
