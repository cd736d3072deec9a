/*
 * Acts as the central audio player. One-shot effects go through the AudioSource on this
 * GameObject, and every play method does nothing while Muted is set. Awake reads the mute choice
 * from PlayerPrefs and applies it to the claw source and both music tracks. Gold pickups repeat a
 * clip through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	/// <summary>
	/// Fetched in Awake from the same GameObject; every one-shot clip plays through it.
	/// </summary>
	private AudioSource AS;
	public AudioSource Sound_MoveClaw;
	public AudioSource Sound_Music;
    public AudioSource BonusSound_Music;
	public AudioClip Sound_Click;
	public AudioClip[] Sound_GetNormalEgg;
	public AudioClip[] Sound_GetRareEgg;
	public AudioClip[] Sound_GetSpecialEgg;
	public AudioClip Sound_GetGold;
	public AudioClip Sound_GetDiamonds;
	public AudioClip Sound_GetPresent;
	public AudioClip Sound_BuyIAP;
	public AudioClip Sound_Grab;
	public AudioClip Sound_BuySlot;
	public AudioClip Sound_NotEnoughCurrency;
	public AudioClip Sound_ResetMachine;
	public AudioClip Sound_NoMoreSlots;
	public AudioClip Sound_GuaranteedPresent;
	public AudioClip Sound_Bird;
	public AudioClip Sound_PuzzlePiece;
	public AudioClip Sound_RandomEvent;
	public AudioClip Sound_TappedFlyingEgg;
	public AudioClip Sound_EggStolen;
	public AudioClip Sound_Wind;
    public AudioClip Sound_Shake;
	public bool Muted;

	void Awake() {
		Instance = this;
		AS = GetComponent<AudioSource>();

        Muted = PlayerPrefs.GetInt("MuteAudio", 0) == 1;
        Mute(Muted);

	}

	/// <summary>
	/// Muting disables the claw source and silences both music tracks. Unmuting re-enables the claw
	/// source and lets PlayMusic choose which track gets volume.
	/// </summary>
	public void Mute(bool SET) {
		Muted = SET;


		if(Muted) {
			Sound_MoveClaw.enabled = false;
			Sound_MoveClaw.volume = 0;
			Sound_Music.volume = 0;
            BonusSound_Music.volume = 0;
		}
		else {
			Sound_MoveClaw.enabled = true;
            PlayMusic();
        }
	}


	public void PlayClick() {
		if(!Muted) {
			AS.PlayOneShot(Sound_Click);
		}
	}
		
	public void PlayNormalEgg() {
		if(!Muted) {
			AS.PlayOneShot(Sound_GetNormalEgg[ Random.Range(0, Sound_GetNormalEgg.Length) ]);
		}
	}

	public void PlayRareEgg() {
		if(!Muted) {
			AS.PlayOneShot(Sound_GetRareEgg[ Random.Range(0, Sound_GetRareEgg.Length) ]);
		}
	}

	public void PlaySpecialEgg() {
		if(!Muted) {
			AS.PlayOneShot(Sound_GetSpecialEgg[ Random.Range(0, Sound_GetSpecialEgg.Length) ]);
		}
	}


	/// <summary>
	/// An Amount of 0 or less is raised to 1. An Amount of 3 plays the gold clip at 0, 0.15 and 0.3
	/// seconds.
	/// </summary>
	public void PlayGoldSound(int Amount = 1) {
		if(Amount <= 0) {
			Amount = 1;
		}

		if(!Muted) {
			StartCoroutine( LoopSound(Sound_GetGold, Amount) );
		}
	}

	public void playSingleShot(AudioClip AC) {
		if(!Muted) {
			AS.PlayOneShot(AC);
		}
	}

    public void PlayMusic()
    {
        if (!Muted)
        {
            Debug.Log(RandomEvents.Instance.BonusLevelRunning);
            // During a bonus level only the bonus track is audible at 0.2; otherwise only the
            // normal track is. The two tracks are switched by volume.
            if (RandomEvents.Instance.BonusLevelRunning)
            {
                Sound_Music.volume = 0f;
                BonusSound_Music.volume = 0.2f;
            }
            else
            {
                Sound_Music.volume = 0.2f;
                BonusSound_Music.volume = 0f;
            }
        }
    }
	
	/// <summary>
	/// Each shot goes through playSingleShot, so muting part-way through silences the remaining
	/// repeats.
	/// </summary>
	IEnumerator LoopSound(AudioClip Clip, int Amount) {
		for(int a = 0; a < Amount; a++) {
			playSingleShot(Clip);
			yield return new WaitForSeconds(0.15f);
		}
	}

}
