/*
 * Holds the inspector-assigned table of presents and answers lookups on it: by id, a random
 * unclaimed present of a given rareness, or every present of a rareness, with Gold and Diamond
 * left out of both rareness queries. Claimed state lives in PlayerPrefs, not in the table. The
 * watch methods hand their matching completion method to VideoAdHandler as the callback. That
 * method doubles the reward through GameManager, shows the popup, logs a Firebase event, and plays
 * particles and sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using System.Collections.Generic;

public class PresentHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from Start onward; a second instance in the scene
    /// would overwrite it.
    /// </summary>
    public static PresentHandler Instance;

    public PresentClass[] Presents;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Linear scan that returns the first entry with the id, or null when none matches, so callers
    /// must check the result.
    /// </summary>
    public PresentClass GetPresent(PresentIds ID)
    {
        for (int I = 0; I < Presents.Length; I++)
        {
            if (Presents[I].PresentId == ID)
            {
                return Presents[I];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns null when nothing qualifies, for example once every present of this rareness has
    /// been claimed.
    /// </summary>
    public PresentClass GetRandomPresent(int Rareness)
    {
        List<PresentClass> Presents_Rarity = new List<PresentClass>();

        for (int I = 0; I < Presents.Length; I++)
        {
            // Concatenating an enum gives its name, so the key reads like Present_Cat_Claimed. A
            // key never written reads as 0, which counts as unclaimed.
            if (Presents[I].Rareness == Rareness && Presents[I].PresentId != PresentIds.Gold && Presents[I].PresentId != PresentIds.Diamond && PlayerPrefs.GetInt("Present_" + Presents[I].PresentId + "_Claimed") == 0)

            {
                //Assign to list
                Presents_Rarity.Add(Presents[I]);
            }
        }

        if (Presents_Rarity.Count > 0)
        {
            // The int overload excludes the upper bound, so with 3 candidates the index is 0, 1 or
            // 2, each equally likely.
            return Presents_Rarity[Random.Range(0, Presents_Rarity.Count)];
        }
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Uses the same filter as GetRandomPresent but without the claimed check. It returns an empty
    /// list, never null, when nothing matches.
    /// </summary>
    public List<PresentClass> GetPresentsInList(int Rareness)
    {
        List<PresentClass> Presents_Rarity = new List<PresentClass>();

        for (int I = 0; I < Presents.Length; I++)
        {
            if (Presents[I].Rareness == Rareness && Presents[I].PresentId != PresentIds.Gold && Presents[I].PresentId != PresentIds.Diamond)
            {
                //Assign to list
                Presents_Rarity.Add(Presents[I]);
            }
        }

        return Presents_Rarity;
    }




    /// <summary>
    /// Values are numbered from 0 in declaration order, so Gold is 0 and Diamond is 1. Unity saves
    /// enum fields by number, so inserting a member before the end shifts what already saved
    /// PresentId values point to.
    /// </summary>
    public enum PresentIds
    {
        //Base items
        Gold,
        Diamond,

        Cat,
        Chicken,
        Cow,
        Dog,
        Duck,
        Goat,
        Pig,
        Pony,
        Puppy,
        Sheep,

        Boat,
        DuckToy,
        FidgetRed,
        FidgetBlue,
        FidgetYellow,
        Helicopter,
        Octopus,
        Rocket,
        Sprinkler,
        RocketBlue,

        Acorn,
        Airplane,
        Ant,
        Backpack,
        Bag,
        Bee,
        Bicycle,
        Bow,
        Butterfly,
        Cake,
        Cannon,
        Car,
        CatHead,
        Clock,
        CowHead,
        Dice,
        DogHead,
        Dragonfly,
        DuckHead,
        EagleHead,

        Apple,
        Banana,
        Candy,
        Carrot,
        Drum,
        Elephant,
        Fish,
        Fox,
        Giraffe,
        Jar,
        Jewel,
        Megaphone,
        Piano,
        Pizza,
        Train,
        Violin,

        C,
        H,
        I,
        E,
        F

    }

    public void WatchVideoDoubleGold()
    {
        VideoAdHandler.Instance.ShowAdvertisement(WatchVideoDoubleGoldCompleted);
    }

    public void WatchVideoDoubleDiamonds()
    {
        VideoAdHandler.Instance.ShowAdvertisement(WatchVideoDoubleDiamondsCompleted);
    }

    /// <summary>
    /// Runs only as the ad callback. The popup shows twice LastGainedGold, read after
    /// DoubleGoldReward has run.
    /// </summary>
    public void WatchVideoDoubleGoldCompleted()
    {
        GameManager.Instance.DoubleGoldReward();
        PopupHandler.Instance.ShowPresentPopup(PresentHandler.PresentIds.Gold, GameManager.Instance.LastGainedGold * 2 + " Gold!", -1);
        PopupHandler.Instance.SetSingleButton();

        FirebaseAnalytics.LogEvent("Ads", new Parameter("Reward_video", "double gold from grabbed gold"));

        // Random.Range(10, 15) gives 10 to 14 particles, which fly from the popup image to the
        // gold counter.
        ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10, 15), PopupHandler.Instance.PresentPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold);
        SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_GetGold);
        // Integer division: 45 gold passes 4, and anything under 10 passes 0.
        SoundManager.Instance.PlayGoldSound(GameManager.Instance.LastGainedGold / 10);
    }
    public void WatchVideoDoubleDiamondsCompleted()
    {
        GameManager.Instance.DoubleDiamondReward();
        PopupHandler.Instance.ShowPresentPopup(PresentHandler.PresentIds.Diamond, GameManager.Instance.LastGainedDiamond * 2 + " Diamonds!", -1);
        PopupHandler.Instance.SetSingleButton();

        FirebaseAnalytics.LogEvent("Ads",new Parameter("Reward_video", "double diamond from grabbed diamond"));

        ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Diamond, Random.Range(10, 15), PopupHandler.Instance.PresentPopup_Image.rectTransform.position, GameManager.Instance.UI_Diamond);
        SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_GetDiamonds);
    }

}
