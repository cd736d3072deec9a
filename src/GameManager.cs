/*
 * Loads gold and diamond counts from PlayerPrefs in Awake and shows them. Each add saves the new
 * total, refreshes its text and records the amount, so the Double methods can grant it again.
 * ShowSpecialOffer runs a saved counter that shows the offer once per three starts.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Common;
using WelbeVel.MoreGames;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public int Gold;
    public int Diamond;

    public Text Txt_Gold;
    public Transform UI_Gold;
    public Text Txt_Diamond;
    public Transform UI_Diamond;

    [HideInInspector]
    public int LastGainedGold;
    [HideInInspector]
    public int LastGainedDiamond;

    public GameObject SpecialOffer;

    void Awake()
    {
        Instance = this;
        Gold = PlayerPrefs.GetInt("Gold", 0);
        Diamond = PlayerPrefs.GetInt("Diamond", 0);
        Txt_Gold.text = Gold.ToString();
        Txt_Diamond.text = Diamond.ToString();
    }

    void Start()
    {
        ShowSpecialOffer();
    }

    public void AddGold(int Amount)
    {
        Gold = Gold + Amount;
        LastGainedGold = Amount;
        PlayerPrefs.SetInt("Gold", Gold);
        Txt_Gold.text = Gold.ToString();
    }

    /// <summary>
    /// Re-adds the last gain. Because AddGold records the same amount again, repeated calls keep
    /// adding that amount.
    /// </summary>
    public void DoubleGoldReward()
    {
        AddGold(LastGainedGold);
    }

    public void AddDiamond(int Amount)
    {
        Diamond = Diamond + Amount;
        LastGainedDiamond = Amount;
        PlayerPrefs.SetInt("Diamond", Diamond);
        Txt_Diamond.text = Diamond.ToString();
    }

    public void DoubleDiamondReward()
    {
        AddDiamond(LastGainedDiamond);
    }

    public void ShowMoreGames()
    {
        Singleton<MoreGamesManager>.Instance.Show();
    }

    public void ShowSpecialOffer()
    {
        if(PlayerPrefs.GetInt("ShowSpecialOffer") == 0)
        {
            SpecialOffer.SetActive(true);

        }
        else
        {
            SpecialOffer.SetActive(false);

        }

        // Trace: a stored 0 shows the offer and becomes 1. A 1 hides it and becomes 2. A 2 hides
        // it, becomes 3 and is reset to 0, so the cycle repeats.
        PlayerPrefs.SetInt("ShowSpecialOffer", PlayerPrefs.GetInt("ShowSpecialOffer") + 1);
        
        if(PlayerPrefs.GetInt("ShowSpecialOffer") >= 3)
        {
            PlayerPrefs.SetInt("ShowSpecialOffer", 0);
        }
    }
}
