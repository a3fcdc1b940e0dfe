/*
 * Captures Camera.main into a new texture with the UI canvas hidden, stamps a watermark in the
 * top-left corner, and exposes the result through ScreenShoot. CaptureScreen starts a coroutine
 * that waits a frame, disables the canvas, waits for end of frame, captures, then re-enables the
 * canvas.
 */
using UnityEngine;
using System.Collections;

public class ShareScreenshoot : MonoBehaviour {
    public Canvas canvas;

    public Texture2D watermark;

    public static ShareScreenshoot Instance { get; protected set; }

    /// <summary>
    /// Null until the first capture finishes; each capture replaces it with a new texture.
    /// </summary>
    public Texture2D ScreenShoot { get; private set; }

	// Use this for initialization
    void Awake()
    {
        Instance = this;

        ScreenShoot = null;
    }

    public void CaptureScreen()
    {
        StartCoroutine(CaptureScreenCoroutine());
    }

    System.Collections.IEnumerator CaptureScreenCoroutine()
    {
        yield return null;

        canvas.enabled = false;

        // Capture happens after the frame finishes rendering, with the canvas already off.
        yield return new WaitForEndOfFrame();

        ScreenShoot = GetScreenshot();

        canvas.enabled = true;


        
    }

    Texture2D GetScreenshot() {

        // A temporary RenderTexture receives one camera render and is destroyed before returning.
        RenderTexture renderTexure = new RenderTexture(Screen.width, Screen.height, 24);

        Camera.main.targetTexture = renderTexure;
        Camera.main.Render();
        Camera.main.targetTexture = null;

        RenderTexture.active = renderTexure;

        Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenShot.Apply();

        Camera.main.targetTexture = null;
        RenderTexture.active = null;

        if (watermark != null)
        {


            Texture2D instantWater = GameObject.Instantiate<Texture2D>(watermark);

            if (Screen.width > Screen.height)
            {

                // The watermark is scaled as in SharePlugin: the fit factor divided by 3.5 in
                // landscape or 2.75 in portrait.
                float dr = Mathf.Min((float)Screen.width / instantWater.width, (float)Screen.height / instantWater.height);

                TextureScale.Bilinear(instantWater, (int)(instantWater.width * dr / 3.5f), (int)(instantWater.height * dr / 3.5f));

            }
            else
            {

                float dr = Mathf.Min((float)Screen.width / instantWater.width, (float)Screen.height / instantWater.height);

                TextureScale.Bilinear(instantWater, (int)(instantWater.width * dr / 2.75f), (int)(instantWater.height * dr / 2.75f));
            }


            // Bottom-left of the stamp, leaving a 1.5% margin from the left and top. For 1920x1080
            // and a 548x274 scaled watermark, x = 28.8, truncated to 28, and y = 1080 - 16.2 - 274
            // = 789.8, truncated to 789.
            Vector2 center = new Vector2(Screen.width * 0.015f, (Screen.height - Screen.height * 0.015f) - instantWater.height);

            for (int i = 0; i < instantWater.width; i++)
            {

                for (int j = 0; j < instantWater.height; j++)
                {

                    Color color = instantWater.GetPixel(i, j);
                    Color backColor = screenShot.GetPixel(i + (int)center.x, j + (int)center.y);

                    // Transparent pixels are skipped; others are mixed at 85% watermark opacity
                    // over the background.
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
            GameObject.Destroy(instantWater);
        }

        GameObject.Destroy(renderTexure);
        return screenShot;
    }
}
