/*
 * Drives the alpha of a full-screen Image and enables this component only while a fade is in
 * progress, so Update runs only then. Start sets the opening state and the Start methods begin
 * fades; other scripts can poll the Done flags.
 */
using UnityEngine;
using UnityEngine.UI;

//Fades in and out the screen image.

public class ScreenFader : MonoBehaviour
{
    public Image Fader;
    public float FadeSpeed = 0.1f;
    public bool FadingIn;
    public bool FadingOut;
    public bool StartWithFadeOut = true;
    public bool StartFadedIn;
    public bool FadingInDone;
    public bool FadingOutDone;
    public bool ShowAds = true;

    private Color FC;

    void Start()
    {
        // Disabled before StartFadeOut, which turns it back on; in the reverse order the opening
        // fade would never run.
        enabled = false;
        FC = Fader.color;
        FC.a = 0;

        if (StartWithFadeOut)
        {
            FC.a = 0.99f;
            Fader.color = FC;
            StartFadeOut();
        }

        if (StartFadedIn)
        {
            FC.a = 0.99f;
            Fader.color = FC;
        }

        Fader.color = FC;
    }

    public void StartFadeIn()
    {
        FadingIn = true;
        FadingOut = false;
        FadingInDone = false;
        FadingOutDone = false;
        Fader.enabled = true;
        enabled = true;
    }

    public void StartFadeOut()
    {
        FadingIn = false;
        FadingOut = true;
        FadingInDone = false;
        FadingOutDone = false;
        Fader.enabled = true;
        enabled = true;
    }

    public void SetAlphaZero()
    {
        FC = Fader.color;
        FC.a = 0;
        Fader.color = FC;

        FadingOutDone = true;
        FadingIn = false;
        FadingOut = false;
        Fader.enabled = false;
        enabled = false;
    }



    // Update is called once per frame
    void Update()
    {
        FC = Fader.color;

        if (FadingIn)
        {
            // Steps are per frame, not per second. At a FadeSpeed of 0.1, a fade-in from 0 takes
            // about 20 frames and a fade-out from 0.99 takes 5.
            FC.a += FadeSpeed/2;
        }

        if (FadingOut)
        {
            FC.a -= FadeSpeed*2;
        }

        Fader.color = FC;

        if (FC.a <= 0 && FadingOut)
        {
            FadingOutDone = true;
            FadingIn = false;
            FadingOut = false;
            Fader.enabled = false;
            enabled = false;
        }

        if (FC.a >= 1 && FadingIn)
        {
            FadingInDone = true;
            FadingIn = false;
            FadingOut = false;
            // Unlike fade-out, the image stays enabled, so the screen remains covered.
            enabled = false;
        }

    }
}
