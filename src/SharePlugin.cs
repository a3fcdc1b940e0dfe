/*
 * Captures the game view, can stamp a watermark onto it, and hands text or a PNG to Android's
 * share chooser; it also opens store or web pages through ACTION_VIEW intents. PreMakeScreenShoot
 * renders the camera into a RenderTexture, and GetScreenshot later copies that into the shared
 * screenShot texture. ShareToTwitter stores a callback and message, then SendTWMess writes the
 * image, starts a cancel timer and launches the chooser.
 */
using UnityEngine;
using System;
using System.IO;

public class SharePlugin : MonoBehaviour {
    public Texture2D watermark;
    /// <summary>
    /// Set by PreMakeScreenShoot and read by GetScreenshot; SendTWMess clears it after each image
    /// share.
    /// </summary>
    public RenderTexture lastPreMakeRenderTex;

    /// <summary>
    /// Result callback for the share in progress; whichever of ShareCancelEvent or
    /// ShareSucseesEvent runs first invokes and nulls it, so it fires at most once.
    /// </summary>
    protected ConfirmReturn _confirmReturn;
    public delegate void ConfirmReturn(bool isSucceed);

    


    /// <summary>
    /// When left unassigned, Awake falls back to a Camera on this GameObject.
    /// </summary>
    [SerializeField]
    private Camera _camera;
    [SerializeField]
    private RenderTexture renderTexure;

    [SerializeField]
    private Texture2D screenShot;

    [SerializeField]
    private string faceBookPage;

    private string subject = "Naval Storm TD";
    private string text =  "PLAY THIS AWESOME GAME. http://publisher.example/go/tdstorm";

    /// <summary>
    /// Seconds before ShareCancelEvent reports failure, unless success has already been reported.
    /// </summary>
    [SerializeField]
    private float onCancelCheckDelay = 1.5f;



    public static SharePlugin Instance { get; private set; }

    void Awake()
    {
        Instance = this;

        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Screen-sized defaults are made only when nothing was assigned in the inspector.
        if (renderTexure == null)
        {
            renderTexure = new RenderTexture(Screen.width, Screen.height, 24);
        }

        if (screenShot == null)
        {
            screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        }
    }

    /// <summary>
    /// The message and callback go into fields because SendTWMess and the event handlers read them
    /// from there.
    /// </summary>
    public void ShareToTwitter(string text, string subject, ConfirmReturn confirmReturn = null, bool shareScreenShoot = false, bool newScreenTex = false)
    {
        _confirmReturn = confirmReturn;
        this.text = text;
        this.subject = subject;
        SendTWMess(shareScreenShoot, newScreenTex);
    }

    public void PreMakeScreenShoot(bool newRenderTex = false)
    {
        if (newRenderTex)
        {
            if (renderTexure != null)
            {
                GameObject.Destroy(renderTexure);
            }
            renderTexure = new RenderTexture(Screen.width, Screen.height, 24);
        }
        else
        {
            if (renderTexure == null)
            {
                renderTexure = new RenderTexture(Screen.width, Screen.height, 24);
            }
        }

        // Renders one frame into the texture, then detaches it so the camera draws to the screen
        // again.
        _camera.targetTexture = renderTexure;
        _camera.Render();
        _camera.targetTexture = null;
        lastPreMakeRenderTex = renderTexure;
    }


    public void RateTheGame(string androidId, string iosID)
    {
        AndroidJavaClass urlClass = new AndroidJavaClass("android.net.Uri");
        // Opens the store page for the package id through an ACTION_VIEW intent on Unity's current
        // activity; FaceBookLikePage does the same with faceBookPage.
        AndroidJavaObject urlObject = urlClass.CallStatic<AndroidJavaObject>("parse", "market://details?id=" + androidId);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
        intentObject.Call<AndroidJavaObject>("setData", urlObject);

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject);
    }

    public void FaceBookLikePage()
    {
        AndroidJavaClass urlClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject urlObject = urlClass.CallStatic<AndroidJavaObject>("parse", faceBookPage);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
        intentObject.Call<AndroidJavaObject>("setData", urlObject);

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject);
    }

    public void SendTWMess(bool shareScreenShoot, bool newScreenTex)
    {
        AndroidJavaObject urlObject = null;

        if (shareScreenShoot)
        {
            Texture2D screenShootTx = null;

            // newScreenTex copies the pre-made render into a fresh texture; otherwise the last
            // screenShot, or the one made in Start, is sent as is.
            if (newScreenTex)
            {
                screenShootTx = GetScreenshot(true);
            }
            else
            {
                screenShootTx = screenShot;
            }
         

            lastPreMakeRenderTex = null;

            byte[] data = screenShootTx.EncodeToPNG();

            string destination = ScreenShotName();

            // Each share overwrites the previous image at the ScreenShotName path.
            File.WriteAllBytes(destination, data);

            AndroidJavaClass urlClass = new AndroidJavaClass("android.net.Uri");

            urlObject = urlClass.CallStatic<AndroidJavaObject>("parse", "file:///" + destination);
        }

        // The timer starts before the chooser opens and fires after onCancelCheckDelay regardless;
        // it reports failure only if the callback is still pending.
        Invoke("ShareCancelEvent", onCancelCheckDelay);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);

        // Images go as EXTRA_STREAM with an image MIME type; text-only shares use text/plain.
        if (shareScreenShoot)
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), urlObject);
            intentObject.Call<AndroidJavaObject>("setType", "image/*");
        }
        else
        {
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");


        }



        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // The chooser titled "share via" lets the user pick the target app.
        AndroidJavaObject chooserIntent = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "share via");
        currentActivity.Call("startActivity", chooserIntent);
    }

    void ShareCancelEvent()
    {
        if (_confirmReturn != null)
        {
            _confirmReturn(false);
            _confirmReturn = null;
        }
    }

    /// <summary>
    /// Reports success and clears the callback so the pending cancel timer does nothing.
    /// </summary>
    void ShareSucseesEvent(string type)
    {
        if (_confirmReturn != null)
        {
            _confirmReturn(true);
            _confirmReturn = null;
        }
    }

    public string ScreenShotName()
    {
        return Application.persistentDataPath + "_photonstrike.png";
    }

    /// <summary>
    /// Reads lastPreMakeRenderTex when set, else renderTexure, so PreMakeScreenShoot must have
    /// rendered first for the image to show the current frame.
    /// </summary>
    public Texture2D GetScreenshot(bool newScreenTex)
    {
        if (lastPreMakeRenderTex != null)
        {
            renderTexure = lastPreMakeRenderTex;
        }

        RenderTexture.active = renderTexure;

        // Replaces screenShot at the current screen size; otherwise it is overwritten in place,
        // and anything holding it sees the change.
        if (newScreenTex)
        {
            if (screenShot != null)
            {
                GameObject.Destroy(screenShot);
            }

            screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        }
      
        if (screenShot == null)
        {
            screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        }
       

        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenShot.Apply();

        Camera.main.targetTexture = null;
        RenderTexture.active = null;

        if (watermark != null)
        {
            Texture2D instantWater = GameObject.Instantiate(watermark);

            // dr fits the watermark to the screen, then is divided by 3.5 in landscape or 2.75 in
            // portrait. For 1920x1080 and a 512x256 watermark, dr = min(3.75, 4.22) = 3.75, giving
            // 548x274.
            if (Screen.width > Screen.height)
            {

                float dr = Mathf.Min((float)Screen.width / instantWater.width, (float)Screen.height / instantWater.height);

                TextureScale.Bilinear(instantWater, (int)(instantWater.width * dr / 3.5f), (int)(instantWater.height * dr / 3.5f));

            }
            else
            {

                float dr = Mathf.Min((float)Screen.width / instantWater.width, (float)Screen.height / instantWater.height);

                TextureScale.Bilinear(instantWater, (int)(instantWater.width * dr / 2.75f), (int)(instantWater.height * dr / 2.75f));
            }


            // Bottom-left of the stamp, with the texture origin at bottom-left. In the example, x
            // = max(1015, 1372) = 1372 and y = min(868, 806) = 806, so the stamp sits flush in the
            // top-right corner.
            Vector2 center = new Vector2(Mathf.Max((screenShot.width / 2f + 55), (screenShot.width - instantWater.width)), Mathf.Min(1.1f * (screenShot.height / 2f) + instantWater.height, screenShot.height - instantWater.height));

            for (int i = 0; i < instantWater.width; i++)
            {

                for (int j = 0; j < instantWater.height; j++)
                {

                    Color color = instantWater.GetPixel(i, j);
                    Color backColor = screenShot.GetPixel(i + (int)center.x, j + (int)center.y);

                    // Transparent pixels are skipped; others have alpha scaled by 0.85 and are
                    // blended, so an opaque pixel becomes 0.85 watermark plus 0.15 background.
                    if (color.a != 0)
                    {
                        color.a *= 0.85f;
                        color.r = color.r * color.a + backColor.r * (1 - color.a);
                        color.g = color.g * color.a + backColor.g * (1 - color.a);
                        color.b = color.b * color.a + backColor.b * (1 - color.a);

                        screenShot.SetPixel(i + (int)center.x, j + (int)center.y, color);
                    }
                }
            }
            screenShot.Apply();
            // Only the copy was resized; it is destroyed after stamping.
            GameObject.Destroy(instantWater);
        }
        return screenShot;
    }
}
