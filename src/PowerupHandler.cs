/*
 * Runs one timed powerup at a time through a singleton. Buying SpeedGrab spends 100 gold and
 * starts a 20 second timer. While it runs, Update doubles the claw's speeds each frame from their
 * original values and drains the fill image. On expiry it restores the original speeds.
 */
using System;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class PowerupHandler : MonoBehaviour
{
    public enum Powerups
    {
        None,
        SpeedGrab
    }

    public static PowerupHandler Instance;

    public PowerupHandler.Powerups CurrentPowerup;

    public bool PowerupActive;

    public Image Image_SpeedGrab;

    private float PowerupTimer = 20f;

    private void Awake()
    {
        PowerupHandler.Instance = this;
    }

    public void StartPowerup(PowerupHandler.Powerups Pu)
    {
        this.CurrentPowerup = Pu;
        // Starting again while a powerup is active restarts the full 20 seconds.
        this.PowerupTimer = 20f;
        this.PowerupActive = true;
        this.Image_SpeedGrab.fillAmount = 1f;
    }

    public void BuyPowerUp_SpeedGrab()
    {
        // Exactly 100 gold is enough; short of that, the shop opens on tab 2 instead.
        if (GameManager.Instance.Gold >= 100)
        {
            GameManager.Instance.AddGold(-100);
            this.StartPowerup(PowerupHandler.Powerups.SpeedGrab);
            SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_GetDiamonds);
            ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, UnityEngine.Random.Range(10, 15), PopupHandler.Instance.PresentPopup_Image.rectTransform.position, null, 0f);
            FirebaseAnalytics.LogEvent("Currency", new Parameter[]
            {
                new Parameter("Powerup_speedgrab", "Paid 100 gold")
            });
            PopupHandler.Instance.HideSpeedGrabPop();
        }
        else
        {
            Debug.Log("Not enough Gold!");
            SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_NotEnoughCurrency);
            PopupHandler.Instance.ShowIapMenuPop(2);
        }
    }

    private void Update()
    {
        if (this.PowerupActive)
        {
            this.PowerupTimer -= Time.deltaTime;
            // On expiry the originals are restored and CurrentPowerup becomes None, so the
            // SpeedGrab block below skips this frame and does not double the speeds again.
            if (this.PowerupTimer <= 0f)
            {
                this.PowerupTimer = 20f;
                this.PowerupActive = false;
                this.CurrentPowerup = PowerupHandler.Powerups.None;
                this.Image_SpeedGrab.fillAmount = 1f;
                ClawHandler.Instance.ClawMoveSpeed = ClawHandler.Instance.OriginalClawMoveSpeed;
                ClawHandler.Instance.ClawVerticalSpeed = ClawHandler.Instance.OriginalClawVerticalSpeed;
            }
            if (this.CurrentPowerup == PowerupHandler.Powerups.SpeedGrab)
            {
                // With 5 seconds left the fill is 0.25. Speeds are recomputed from the originals
                // every frame, so the doubling never compounds.
                this.Image_SpeedGrab.fillAmount = this.PowerupTimer / 20f;
                ClawHandler.Instance.ClawMoveSpeed = ClawHandler.Instance.OriginalClawMoveSpeed * 2f;
                ClawHandler.Instance.ClawVerticalSpeed = ClawHandler.Instance.OriginalClawVerticalSpeed * 2f;
            }
        }
    }
}
