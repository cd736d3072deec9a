/*
 * Shows two yes/no settings stored in PlayerPrefs, audio mute and notifications, as pairs of
 * buttons, and saves them when a button is pressed. Each setter stores the flag, passes it on to
 * SoundManager or NotificationsHandler, and redraws the buttons from what was stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    public Image Btn_NotificationsYes;
    public Image Btn_NotificationsNo;

    public Image Btn_AudioON;
    public Image Btn_AudioOFF;

    private void OnEnable()
    {
        CheckButtons();
    }

    public void CheckButtons()
    {
        // Unset keys read as 0, so audio starts on and notifications start off.
        if (PlayerPrefs.GetInt("MuteAudio", 0) == 1)
        {
            // The chosen option gets sprites[0] and has its UIScaler turned off; the other gets
            // sprites[1] with its scaler on. Each SpriteSwap therefore needs at least two sprites.
            Btn_AudioON.sprite = Btn_AudioON.GetComponent<SpriteSwap>().sprites[0];
            Btn_AudioOFF.sprite = Btn_AudioOFF.GetComponent<SpriteSwap>().sprites[1];
            Btn_AudioON.GetComponent<UIScaler>().enabled = false;
            Btn_AudioOFF.GetComponent<UIScaler>().enabled = true;
        }
        else
        {
            Btn_AudioON.sprite = Btn_AudioON.GetComponent<SpriteSwap>().sprites[1];
            Btn_AudioOFF.sprite = Btn_AudioOFF.GetComponent<SpriteSwap>().sprites[0];
            Btn_AudioON.GetComponent<UIScaler>().enabled = true;
            Btn_AudioOFF.GetComponent<UIScaler>().enabled = false;
        }

        if (PlayerPrefs.GetInt("UseNotifications",0) == 1)
        {
            Btn_NotificationsYes.sprite = Btn_NotificationsYes.GetComponent<SpriteSwap>().sprites[0];
            Btn_NotificationsNo.sprite = Btn_NotificationsNo.GetComponent<SpriteSwap>().sprites[1];
            Btn_NotificationsYes.GetComponent<UIScaler>().enabled = false;
            Btn_NotificationsNo.GetComponent<UIScaler>().enabled = true;
        }
        else
        {
            Btn_NotificationsYes.sprite = Btn_NotificationsYes.GetComponent<SpriteSwap>().sprites[1];
            Btn_NotificationsNo.sprite = Btn_NotificationsNo.GetComponent<SpriteSwap>().sprites[0];
            Btn_NotificationsYes.GetComponent<UIScaler>().enabled = true;
            Btn_NotificationsNo.GetComponent<UIScaler>().enabled = false;
        }
    }

    public void MuteAudio(bool SET)
    {
        if (SET)
            PlayerPrefs.SetInt("MuteAudio", 1);
        else
            PlayerPrefs.SetInt("MuteAudio", 0);

        // Reads the stored value back, so SoundManager gets the same state the buttons show.
        SoundManager.Instance.Mute(PlayerPrefs.GetInt("MuteAudio", 0) == 1);
        CheckButtons();
    }

    public void SetNotifications(bool SET)
    {
        if (SET)
        {
            PlayerPrefs.SetInt("UseNotifications", 1);
            // Scheduled notifications are cancelled only when the setting is switched to yes.
            NotificationsHandler.Instance.CancelAllNotifications();
        }
        else
            PlayerPrefs.SetInt("UseNotifications", 0);

        NotificationsHandler.Instance.UseNotifications = PlayerPrefs.GetInt("UseNotifications", 0) != 1;
        CheckButtons();
    }
}
