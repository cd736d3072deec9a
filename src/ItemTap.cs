/*
 * Counts taps on an egg-stealer object that holds the claw. Enabling it shows the claw's tap
 * prompt, and each tap fires stars, a camera shake and a sound. When the count reaches
 * RequiredTaps, the counter resets and the claw is set to move up. The running random event and
 * its particle system stop, and the object disables itself.
 */
using UnityEngine;

public class ItemTap : MonoBehaviour {

    public enum ThisItems {
        EggStealer,
        FlyingEgg,
        Bird,
        Shake
    }
    public ThisItems ThisItem;

    public bool DisableAtStart;

    private Collider2D ItemCollider;

    /// <summary>
    /// Only reset on reaching RequiredTaps, so taps made before the object was last disabled still
    /// count when it is enabled again.
    /// </summary>
    [HideInInspector]
    public int tapped;

    public int RequiredTaps = 10;

    private float ItemTapTimer;

    void Start() {
        ItemCollider = GetComponent<Collider2D>();

        if (DisableAtStart) {
            gameObject.SetActive(false);
        }
    }

    private void OnEnable() {
        // The null check covers enabling before ClawHandler's Awake has run.
        if (ThisItem == ThisItems.EggStealer && ClawHandler.Instance != null) {
            ClawHandler.Instance.Txt_TapMe.SetActive(true);
        }

        ItemTapTimer = 0f;
    }

    public void Tapped() {
        if (ThisItem == ThisItems.EggStealer) {
            ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Star, UnityEngine.Random.Range(5, 10), PopupHandler.Instance.PresentPopup_Image.rectTransform.position, null, 0f);

            EZCameraShake.CameraShaker.Instance.Shake(EZCameraShake.CameraShakePresets.SmallBump);
            SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_Shake);

            tapped++;

            if (tapped >= RequiredTaps) {
                tapped = 0;

                ClawHandler.Instance.Txt_TapMe.SetActive(false);

                ClawHandler.Instance.CurrentClawMovementState = ClawHandler.ClawState.MoveUp;

                RandomEvents.Instance.EventRunning = false;
                RandomEvents.Instance.ClawStuckPS.Stop();
                SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_Shake);

                gameObject.SetActive(false);
            }
        }
    }

    private void Update() {
    }
}
