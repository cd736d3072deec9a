// Stand-in for the game's rewarded video service: no ad network here, so the video is printed as
// shown and the reward callback runs at once.
using System;
using UnityEngine;

public class VideoAdHandler : MonoBehaviour
{
    public static VideoAdHandler Instance;

    void Awake() { Instance = this; }

    public void ShowAdvertisement(Action onFinished)
    {
        Debug.Log("Ads: a rewarded video was shown");
        onFinished();
    }
}
