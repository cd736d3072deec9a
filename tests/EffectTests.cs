/*
 * Runs each effect component directly or through the game and checks its end state after a set
 * number of frames. The effects covered are the particles that fly to the gold counter, the UI
 * pulse, the sprite swap, the spinner, the clouds, the render-once object, the screen fader and
 * the chest. It also checks the camera shakes from a preset, from mode switches and from the shift
 * keys, and reads the printed sound lines, including while muted.
 */
using System.Linq;
using DG.Tweening;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The visual effects, the camera shakes and the sounds.</summary>
public class EffectTests : GameTest
{
    /// <summary>
    /// Passing true makes FindObjectsOfType include inactive objects, which matters for RenderOnce
    /// because it is expected to be inactive. Indexing [0] throws if no such component exists.
    /// </summary>
    T First<T>() where T : Component { return (T)Object.FindObjectsOfType(typeof(T), true)[0]; }

    [Fact]
    public void ParticlesBurstFlyToTheGoldCounterAndFade()
    {
        Start();
        var gold = GameManager.Instance.UI_Gold;
        gold.position = new Vector3(600, 1200, 0);
        // Five gold particles start from screen point (100, 100) and head for the counter, which
        // has been moved to (600, 1200).
        ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, 5, new Vector2(100, 100), gold);
        Run("frames 2");
        var flying = ParticleHandler.Instance.Particles.Where(p => p.gameObject.activeSelf).ToList();
        Assert.Equal(5, flying.Count);
        Assert.All(flying, p => Assert.Equal(ParticleHandler.Instance.Gold, p.img.sprite));
        // Each flies along its own up.
        Assert.All(flying, p => Assert.Equal(p.transform.up, (p.transform.position - new Vector3(100, 100, 0)) / Vector3.Distance(p.transform.position, new Vector3(100, 100, 0))));
        Run("frames 32");
        float far = Vector3.Distance(flying[0].transform.position, gold.position);
        Run("frames 30");
        // Over the 30 frames between the two readings, the first particle closes about 100 units
        // on the counter, checked to within 1, and it fades below alpha 0.6.
        Assert.InRange(Vector3.Distance(flying[0].transform.position, gold.position), far - 101, far - 99);
        Assert.True(flying[0].img.color.a < 0.6f);
        Run("frames 90");
        Assert.All(flying, p => Assert.False(p.gameObject.activeSelf));
    }

    [Fact]
    public void DecorationsPulseSwapSpinDriftRenderOnceAndFade()
    {
        Start();
        var piece = PuzzleHandler.Instance.Puzzle_1_Pieces[0];
        piece.transform.parent.gameObject.SetActive(true);
        piece.SetActive(true);
        // Pulse5 moves the piece's scale away from one. Within 400 frames it returns to exactly
        // one and the UIScaler disables itself.
        piece.GetComponent<UIScaler>().Pulse5();
        Run("frames 10");
        Assert.NotEqual(Vector3.one, piece.transform.localScale);
        Run("frames 400");
        Assert.Equal(Vector3.one, piece.transform.localScale);
        Assert.False(piece.GetComponent<UIScaler>().enabled);

        Image decoration = Object.FindObjectsOfType(typeof(SpriteSwap), false).Cast<SpriteSwap>().First(s => s.name == "SwapDecoration").GetComponent<Image>();
        Run("frames 2");
        // With its sprite cleared, the decoration should take one of its SpriteSwap's own sprites
        // again within 310 frames.
        decoration.sprite = null;
        Run("frames 310");
        Assert.Contains(decoration.sprite, decoration.GetComponent<SpriteSwap>().sprites);

        Transform spinner = PopupHandler.Instance.PresentSpawnTransform;
        Vector3 angles = spinner.eulerAngles;
        Run("frames 10");
        Assert.NotEqual(angles, spinner.eulerAngles);

        var cloud = Object.FindObjectsOfType(typeof(BackgroundClouds), false).Cast<BackgroundClouds>().First(c => c.CanSpawn);
        cloud.transform.position = new Vector3(cloud.MaxXRight + 0.1f, 7, 0);
        // The cloud sits just past MaxXRight and is pushed right, so within one frame it should
        // wrap back near its spawn range, at least 1 unit inside MaxXRight.
        cloud.move2 = new Vector3(1, 0, 0);
        Run("frames 1");
        Assert.InRange(cloud.transform.position.x, cloud.SpawnXLeft - 2, cloud.SpawnXRight + 2);
        Assert.True(cloud.transform.position.x < cloud.MaxXRight - 1);

        Assert.False(First<RenderOnce>().gameObject.activeSelf);
        var fader = First<ScreenFader>();
        // After start the fader has finished fading out and its image is disabled. StartFadeIn
        // reaches full alpha within 25 frames.
        Assert.True(fader.FadingOutDone && !fader.Fader.enabled);
        fader.StartFadeIn();
        Run("frames 25");
        Assert.True(fader.FadingInDone && fader.Fader.color.a >= 1);
    }

    [Fact]
    public void AChestOpensOnlyWhenUnlockedAndTheTypeTestAnswers()
    {
        Start();
        var chest = First<ChestController>();
        // Open does nothing while the chest is locked. Once it is unlocked, Open and Close toggle
        // isOpened.
        chest.Open();
        Assert.False(chest.isOpened);
        chest.isLocked = false;
        chest.Open();
        Assert.True(chest.isOpened);
        chest.Close();
        Assert.False(chest.isOpened);
        Assert.True(chest.IsSameOrSubclassOf<MonoBehaviour>());
        Assert.False(chest.transform.IsSameOrSubclassOf<Collider>());
    }

    [Fact]
    public void TheCameraShakesOnBumpsKeysDistanceAndInItsZone()
    {
        Start();
        Transform camera = Camera.main.transform;
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "frames 120");
        // After 120 frames in machine mode the camera is at rest. A Bump shake moves it and
        // settles within 65 frames.
        Assert.Equal(Vector3.zero, camera.localPosition);
        CameraShaker.Instance.Shake(CameraShakePresets.Bump);
        Run("frames 5");
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Run("frames 60");
        Assert.Equal(Vector3.zero, camera.localPosition);
        Run("click GameModeHandler.SwitchToConveyor", "frames 120");
        // Conveyor and running modes leave the camera off zero even after 240 frames, and machine
        // mode stills it again.
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Run("click GameModeHandler.SwitchToRunning", "frames 240");
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Run("click GameModeHandler.SwitchToConveyor", "frames 240");
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Run("click GameModeHandler.SwitchToMachine", "frames 240");
        Assert.Equal(Vector3.zero, camera.localPosition);

        // The shift keys switch to conveyor and then back to machine, and the camera moves during
        // the switches. It is at rest again 320 frames later.
        Run("key LeftShift", "frames 5", "key RightShift", "frames 5");
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Run("frames 320");
        Assert.Equal(Vector3.zero, camera.localPosition);
    }

    [Fact]
    public void SoundsPlayOnceOrLoopedByAmountAndNotWhileMuted()
    {
        Start();
        var sound = SoundManager.Instance;
        Assert.Contains("Sound: Sound_Click", After(() => sound.PlayClick()));
        string gold = After(() => { sound.PlayGoldSound(3); Run("frames 30"); });
        // Splitting on the marker gives one more piece than there are matches, so Length - 1
        // counts the plays: 3 for an amount of 3. An amount of 0 still plays once.
        Assert.Equal(3, gold.Split("Sound: Sound_GetGold").Length - 1);
        Assert.Equal(1, After(() => { sound.PlayGoldSound(0); Run("frames 30"); }).Split("Sound_GetGold").Length - 1);

        Assert.Equal(0.2f, sound.Sound_Music.volume);
        // With a bonus level running, PlayMusic gives the bonus track volume 0.2 and silences the
        // normal track.
        RandomEvents.Instance.BonusLevelRunning = true;
        sound.PlayMusic();
        Assert.Equal(0.2f, sound.BonusSound_Music.volume);
        Assert.Equal(0, sound.Sound_Music.volume);

        sound.Mute(true);
        Assert.DoesNotContain("Sound:", After(() => { sound.PlayNormalEgg(); sound.PlayGoldSound(2); Run("frames 30"); }));
    }
}
