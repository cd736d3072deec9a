/*
 * Shares through NativeShare: plain text, text with a screenshot of the current screen, or text
 * with a bundled video. The image and video paths run as coroutines, because capture must wait for
 * the frame to finish and the video load spans several frames. Both write a file under
 * persistentDataPath and pass its path to the share call.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using PartaGames.Social;
using System.Collections;
public class ShareHandler : MonoBehaviour
{

	private static readonly string FILE_PROVIDER_NAME = "com.example.surpriseeggsclawmachine.nativeshare.fileprovider";

	private static readonly string TITLE = "Surprise eggs claw machine!";
	private static readonly string TEXT = "Join the fun! https://share.example/surpriseegg";

	public RenderTexture tex;
	public Texture2D tex2d;


    /// <summary>
    /// Renders the main camera once into an offscreen target and saves it as screenshot.png.
    /// targetTexture and RenderTexture.active are reset to null afterwards so the camera draws to
    /// the screen again.
    /// </summary>
    private string TakeScreenshot()
    {
        
        RenderTexture renderTexture = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
        renderTexture.Create();
        int width = renderTexture.width;
        int height = renderTexture.height;
        Camera.main.targetTexture = renderTexture;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        Camera.main.Render();
        RenderTexture.active = renderTexture;
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        Camera.main.targetTexture = null;
        RenderTexture.active = null; // added to avoid errors
        renderTexture.Release();
        byte[] bytes = tex.EncodeToPNG();

        string filePath = Application.persistentDataPath + "/screenshot.png";
        System.IO.File.WriteAllBytes(filePath, bytes);

        return filePath;
    }

    public void ShareText()
	{
		NativeShare.Share(TITLE, TEXT, FILE_PROVIDER_NAME);
	}

	public void ShareTextAndImage()
	{
		StartCoroutine(captureScreenshot());
	}

	public void ShareTextAndVIdeo()
	{
		StartCoroutine(DoShareTextAndVideo());
	}

	public IEnumerator DoShareTextAndVideo()
	{
		string videoPath = Application.streamingAssetsPath + "/StreamingAssets/small_1_1.mp4";

		WWW data = new WWW(videoPath);
		// Polled once a frame until the load finishes; data.bytes is read only after that.
		while (!data.isDone)
		{
			yield return null;
		}

		string filename = Application.persistentDataPath + "/small_1_1.mp4";
		System.IO.File.WriteAllBytes(filename, data.bytes);
		Debug.Log("videoPath: " + filename);

		NativeShare.Share(TITLE, TEXT, filename, "video/mp4", FILE_PROVIDER_NAME);
	}

	IEnumerator captureScreenshot()
	{     
        // ReadPixels copies from the active render target, which holds the finished screen only at
        // the end of the frame.
        yield return new WaitForEndOfFrame();

		tex = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
		
        // The running count in PlayerPrefs gives each share its own file name, and any old file
        // with that name is removed first.
        string filePath = Application.persistentDataPath + "/screenshot+" + PlayerPrefs.GetInt("ScreenshotsTaken") + ".png";
        if (System.IO.File.Exists(filePath))
        {
            System.IO.File.Delete(filePath);
        }
        PlayerPrefs.SetInt("ScreenshotsTaken",PlayerPrefs.GetInt("ScreenshotsTaken")+1);

        Texture2D screenImage = new Texture2D(Screen.width, Screen.height);
        screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenImage.Apply();
        // The screen copy goes through the RenderTexture and back into tex2d, which is the image
        // encoded below.
        Graphics.Blit(screenImage, tex);
        RenderTexture.active = tex;

        tex2d = new Texture2D(tex.width, tex.height);
        tex2d.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
        tex2d.Apply();

        RenderTexture.active = null; // added to avoid errors

        byte[] imageBytes = tex2d.EncodeToPNG();
        // Each share makes its own textures, so they are freed once the PNG is encoded.
        Destroy(tex);
        Destroy(screenImage);
        Destroy(tex2d);

		System.IO.File.WriteAllBytes(filePath, imageBytes);

		FirebaseAnalytics.LogEvent("Social", new Parameter("Share", "Present with screenshot"));

		NativeShare.Share(TITLE, TEXT, filePath, "image/*", FILE_PROVIDER_NAME);

	}

}
