// Stand-in for the community TextureScale helper: resizes a Texture2D in place with bilinear filtering.
using System;
using UnityEngine;

public static class TextureScale {
    /// <summary>
    /// The corner pixels map onto the corner pixels; every new pixel mixes the four source pixels
    /// around its place by distance.
    /// </summary>
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight) {
        Color[] src = tex.GetPixels();
        int w = tex.width, h = tex.height;
        Color[] dst = new Color[newWidth * newHeight];
        float rx = newWidth > 1 ? (w - 1f) / (newWidth - 1) : 0;
        float ry = newHeight > 1 ? (h - 1f) / (newHeight - 1) : 0;
        for (int y = 0; y < newHeight; y++) {
            int y0 = (int)(y * ry), y1 = Math.Min(y0 + 1, h - 1);
            float ty = y * ry - y0;
            for (int x = 0; x < newWidth; x++) {
                int x0 = (int)(x * rx), x1 = Math.Min(x0 + 1, w - 1);
                float tx = x * rx - x0;
                dst[y * newWidth + x] = Lerp(Lerp(src[y0 * w + x0], src[y0 * w + x1], tx), Lerp(src[y1 * w + x0], src[y1 * w + x1], tx), ty);
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(dst);
        tex.Apply();
    }

    static Color Lerp(Color a, Color b, float t) {
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}
