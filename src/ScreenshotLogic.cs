/*
 * Captures the screen into a texture shown on a UI preview, then saves that texture as a PNG on
 * external storage once Android write permission is confirmed. TakeScreensShoot must run first,
 * because the save coroutine encodes the texture it stored. SaveScreenshot only asks for
 * permission. One of the two permission handlers then starts the save and passes it the callback
 * that SaveScreenshot stored in lastCallback. The hidden elements stay inactive until
 * ResetElements is called.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
 

public class ScreenshotLogic : MonoBehaviour 
{
    public delegate void ScreenshotCallback();
    const string FolderName = "CDSDPhoto";
 
    public UITexture screenShootDummy = null;
    Texture2D screenShoot = null;
 
    GameObject[] elementsToDisable = null;
 
    ScreenshotCallback lastCallback;
 
    /// <summary>
    /// The array is kept so that ResetElements can re-enable the same objects later.
    /// </summary>
    public void TakeScreensShoot(GameObject[] elementsToDisable, ScreenshotCallback screenshotCallback )
    {
        this.elementsToDisable = elementsToDisable;
        StartCoroutine( TakeScreenshotCoroutine( screenshotCallback ) );
    }
 
    void OnEnable()
    {
        // The handlers are subscribed only while the component is enabled, so a permission answer
        // that arrives while it is disabled starts no save.
        GrantPermission.OnPermissionRequest += OnPermissionRequest;
        GrantPermission.OnPermissionCheckGranted += OnPermissionCheckGranted;
    }
 
    private void OnDisable()
    {
        GrantPermission.OnPermissionRequest -= OnPermissionRequest;
        GrantPermission.OnPermissionCheckGranted -= OnPermissionCheckGranted; 
    }
 
    /// <summary>
    /// Clears any callback left from an earlier call, so a grant answered after this call runs no
    /// stale callback.
    /// </summary>
    public void SaveScreenshot()
    {
        lastCallback = null;
        Singleton<GrantPermission>.instance.IsPermisoAccepted(ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE);
    }
 
    public void SaveScreenshot(ScreenshotCallback screenshotCallback)
    {
        lastCallback = screenshotCallback;
        Singleton<GrantPermission>.instance.IsPermisoAccepted(ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE);
    }
 
    public void ResetElements()
    {
        SetActiveElements(true);
    }
 
    void SetActiveElements(bool active)
    {
        foreach(GameObject elem in elementsToDisable)
        {
            elem.SetActive(active);
        }
    }
 
    IEnumerator TakeScreenshotCoroutine(ScreenshotCallback onTokenScreenshotCallback)
    {
        // The elements are hidden before the frame finishes rendering, so they are left out of the
        // capture.
        SetActiveElements(false);
 
        // Waits until the frame is fully rendered before reading the screen.
        yield return new WaitForEndOfFrame();
 
        screenShoot = ImageHelper.GetScreenshotAsTexture();
 
        screenShootDummy.mainTexture = screenShoot;
        screenShootDummy.fixedAspect = true;
 
        // One more frame lets the preview show the new texture before the callback runs.
        yield return new WaitForEndOfFrame();
 
        if(onTokenScreenshotCallback != null)
        {
            onTokenScreenshotCallback();
        }
    }
 
    IEnumerator SavePhotoIntoGallery( ScreenshotCallback screenshotCallback)
    {
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
 
        // The PNG comes from the texture stored by TakeScreenshotCoroutine, not from a new
        // capture. Only the file name uses the current screen size.
        byte[] bytes = screenShoot.EncodeToPNG();
        // For example, 1080 by 1920 gives "screen_1080x1920_" followed by the local time and
        // ".png".
        string filename = ScreenShotName(width, height);
 
        string folderLocation = pathFolderName(); 
        string screenshotLocation = folderLocation + "/" + filename;
 
        if (!Directory.Exists(folderLocation))
        {
            Directory.CreateDirectory(folderLocation);
        }
 
        File.WriteAllBytes(screenshotLocation, bytes);
 
        if (screenshotCallback != null)
        {
            screenshotCallback();
        }
    }
 
    public string ScreenShotName(int width, int height)
    {
        return string.Format("screen_{0}x{1}_{2}.png", width, height, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }
 
    public string pathFolderName()
    {
        return string.Format("/mnt/sdcard/{0}", FolderName);
    }
 
    #region PERMISSIONS
    /// <summary>
    /// Both handlers act the same way: a granted write permission starts the save with
    /// lastCallback, and a denial does nothing.
    /// </summary>
    private void OnPermissionRequest(ANDROID_PERMISSIONS permission, bool state)
    {
        if (permission == ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE)
        {
            if (state)
            {
                StartCoroutine(SavePhotoIntoGallery( lastCallback ));
            }
        }
    }
 
    private void OnPermissionCheckGranted(ANDROID_PERMISSIONS permission, bool state)
    {
        if (permission == ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE)
        {
            if (state)
            {
                StartCoroutine(SavePhotoIntoGallery(lastCallback));
            }
        }
    }
 
    #endregion
}
