/*
 * Checks the settings menu, local notifications, sharing, remote config, the rating prompt and
 * more games. Most checks look for log lines in the text that After captures around a Run, or in
 * the whole Output. Mute state and reminder scheduling are also checked after a restart or a
 * pause.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Settings, notifications, sharing, remote config, rating and more games.</summary>
public class ServiceTests : GameTest
{
    /// <summary>
    /// Inactive objects are included in the search (the true argument) because the settings popup
    /// is closed at most points where this is read; the first match is used.
    /// </summary>
    SettingsMenu Settings { get { return (SettingsMenu)UnityEngine.Object.FindObjectsOfType(typeof(SettingsMenu), true)[0]; } }

    [Fact]
    public void MuteSilencesSoundAndMusicAndMarksTheButtons()
    {
        Start();
        var sound = SoundManager.Instance;
        // Muting sets both music volumes to zero and disables the claw movement sound.
        Run("click SettingsMenu.MuteAudio true");
        Assert.True(sound.Muted);
        Assert.Equal(0, sound.Sound_Music.volume + sound.BonusSound_Music.volume);
        Assert.False(sound.Sound_MoveClaw.enabled);
        // The popup is opened and 600 frames are run before the buttons are read. By then the OFF
        // button shows its second sprite and its UIScaler is on.
        PopupHandler.Instance.SettingsMenuPop.SetActive(true);
        Run("frames 600");
        Assert.Equal(Settings.Btn_AudioOFF.GetComponent<SpriteSwap>().sprites[1], Settings.Btn_AudioOFF.sprite);
        Assert.True(Settings.Btn_AudioOFF.GetComponent<UIScaler>().enabled);
        // While muted, the gold video logs no sound line.
        Assert.DoesNotContain("Sound:", After(() => Run("click ShopHandler.WatchVideoForGold", "frames 30")));

        // Mute survives the restart. Unmuting brings the music back to 0.2, and the gold video
        // then plays Sound_GetGold.
        Start();
        Assert.True(SoundManager.Instance.Muted);
        Run("click SettingsMenu.MuteAudio false");
        Assert.Equal(0.2f, SoundManager.Instance.Sound_Music.volume);
        Assert.Equal(Settings.Btn_AudioON.GetComponent<SpriteSwap>().sprites[1], Settings.Btn_AudioON.sprite);
        Assert.Contains("Sound: Sound_GetGold", After(() => Run("click ShopHandler.WatchVideoForGold")));
    }

    [Fact]
    public void EachPauseSchedulesTheRemindersStillToComeAndResumeClearsThem()
    {
        Start();
        // The rare egg in a slot gives reminders to schedule. Notification 3 is dated a minute in
        // the past, so the pause must leave it out while listing 0, 11 and 12, due just under 10
        // minutes, 3 hours and 24 hours ahead.
        ItemSlotsHandler.Instance.AddItemToSlot(ItemsHandler.ItemTypes.RareEgg);
        NotificationsHandler.Instance.AddNotification(3, "Old", "Already due", "Group_Eggs", DateTime.Now.AddMinutes(-1));
        string paused = After(() => Run("pause"));
        Assert.Contains("Notification 0 scheduled in 00:09:5", paused);
        Assert.Contains("Notification 11 scheduled in 02:59:5", paused);
        Assert.Contains("Notification 12 scheduled in 23:59:5", paused);
        Assert.DoesNotContain("Notification 3 ", paused);
        // Resume logs cancellations. Pausing again after 30 frames schedules the same three ids,
        // so scheduling repeats on every pause.
        Assert.Contains(" cancelled", After(() => Run("resume")));
        Run("frames 30");
        string again = After(() => Run("pause"));
        foreach (int id in new[] { 0, 11, 12 }) Assert.Contains("Notification " + id + " scheduled", again);
        Run("resume");

        // SetNotifications true switches the No button to its second sprite. After that, a pause
        // with an egg in a slot schedules nothing.
        Run("click SettingsMenu.SetNotifications true");
        Assert.Equal(Settings.Btn_NotificationsNo.GetComponent<SpriteSwap>().sprites[1], Settings.Btn_NotificationsNo.sprite);
        ItemSlotsHandler.Instance.AddItemToSlot(ItemsHandler.ItemTypes.Egg);
        Assert.DoesNotContain("scheduled", After(() => Run("pause")));
    }

    [Fact]
    public void SharesHandTextAndNumberedScreenshotsAndTheVideo()
    {
        Start();
        Assert.Contains("Share: Surprise eggs claw machine! | Join the fun!", After(() => Run("click ShareHandler.ShareText")));
        Run("click ShareHandler.ShareTextAndImage", "frames 1", "click ShareHandler.ShareTextAndImage", "frames 1");
        foreach (int n in new[] { 0, 1 })
        {
            string shot = Path.Combine(Application.persistentDataPath, "screenshot+" + n + ".png");
            Assert.Contains(shot + " (image/*", Output);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(shot).Take(4));
        }
        // The method name ShareTextAndVIdeo is used as it stands; the share points at
        // small_1_1.mp4 under the persistent data path.
        string video = After(() => Run("click ShareHandler.ShareTextAndVIdeo", "frames 1"));
        Assert.Contains(Path.Combine(Application.persistentDataPath, "small_1_1.mp4") + " (video/mp4", video);
    }

    [Fact]
    public void RemoteConfigSetsItsDefaultFetchesAndActivates()
    {
        Start();
        // Remote config completes after Start returns, so Output is polled up to 100 times at 20
        // ms, about two seconds, for the activation line.
        for (int i = 0; i < 100 && !Output.Contains("fetched values activated"); i++) Thread.Sleep(20);
        int defaults = Output.IndexOf("Remote config: defaults set for installedwithlink");
        // InRange requires the defaults line to appear and to come before the fetch-completed
        // line. If either is missing, IndexOf gives -1 and the check fails.
        Assert.InRange(defaults, 0, Output.IndexOf("Remote config: fetch completed"));
        Assert.Contains("Remote config: fetched values activated", Output);
    }

    [Fact]
    public void EveryFifthCatchAsksForARatingAndMoreGamesShowTheOthers()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "frames 10");
        // With the counter at 3, the first grab takes it to 4 and shows no prompt. Its popups are
        // then closed, and the second grab reaches 5, shows the prompt and resets the counter to
        // 0.
        PlayerPrefs.SetInt("RatemeCounter", 3);
        Assert.DoesNotContain("Rate me", After(() => Run("click ClawHandler.Grab", "frames 300", "click PopupHandler.HideItemPopup", "click PopupHandler.HidePuzzlePop")));
        Assert.Contains("Rate me: the rating prompt is shown", After(() => Run("click ClawHandler.Grab", "frames 300")));
        Assert.Equal(0, PlayerPrefs.GetInt("RatemeCounter"));
        Assert.Contains("More games: the other games are shown", After(() => Run("click GameManager.ShowMoreGames")));
    }
}
