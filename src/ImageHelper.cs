using UnityEngine;
using System;

public class ImageHelper 
{
    public static byte[] GetBytesImage(Texture2D texture)
    {
        return GetBytesTexture2DImage(texture);
    }

    public static byte[] GetBytesScreenshotImage()
    {
        Texture2D textureScreenshot = GetScreenshotAsTexture();

        return GetBytesTexture2DImage(textureScreenshot);
    }

    public static byte[] GetBytesBase64StringImage(string base64StringImage)
    {
        byte[] bytesImage = Convert.FromBase64String(base64StringImage);
        
        return bytesImage;
    }

    public static byte[] GetBytesImageResources(string path)
    {
        // Gives null when nothing of type Texture2D is at the path, and the encode step then
        // throws.
        Texture2D texture = (Texture2D)Resources.Load(path, typeof(Texture2D)) as Texture2D;
        
        return GetBytesTexture2DImage(texture);
    }

    /// <summary>
    /// A timeout of 0 or less waits with no limit. On timeout the result is null, not an empty
    /// array.
    /// </summary>
    public static byte[] GetBytesImageURL(string url, float secondsTimeout=0.0f)
    {
        float startTime = Time.realtimeSinceStartup;
        
        WWW www = new WWW(url);

        // Polls in place without yielding, so the caller is held until the download ends or the
        // timeout passes.
        while(!www.isDone) {
            // cancel on timeout
            if (secondsTimeout > 0.0f && ((Time.realtimeSinceStartup  - startTime) >= secondsTimeout))
            {
                return null;
            }
            continue;
        }

        return GetBytesTexture2DImage(www.texture);
    }

    public static byte[] GetBytesTexture2DImage(Texture2D texture)
    {
        return texture.EncodeToPNG();
    }

    public static Texture2D GetScreenshotAsTexture()
    {
        //Create a new texture with the width and height of the screen
        int width = Screen.width;
        int height = Screen.height;
        // RGB24 holds 3 bytes per pixel, so a 1920x1080 screen needs 6,220,800 bytes before PNG
        // compression.
        Texture2D texture = new Texture2D(width,height, TextureFormat.RGB24, false);
        
        //Read the pixels in the Rect starting at 0,0 and ending at the screen's width and height
        texture.ReadPixels( new Rect(0,0, width, height), 0, 0);
        
        //Finally the texture must be applied for Unity to process it
        //It is now possible to use this as a regular texture!
        texture.anisoLevel = 9;
        texture.filterMode = FilterMode.Point;
        texture.wrapMode = TextureWrapMode.Clamp;
        // Apply uploads the read pixels to the GPU. The filter and wrap settings above only change
        // how the texture draws, not the PNG bytes.
        texture.Apply();
        
        return texture;    
    }
}
