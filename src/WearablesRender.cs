using System.Collections;
using System.Threading;
using UnityEngine;
using System.IO;
using TMPro;
using System;
using System.Text;
using Unity.Services.RemoteConfig;

/// <summary>
/// Renders thisCam off screen at captureWidth by captureHeight, saves the image to a pictures
/// folder and shows a short notice about it.
/// </summary>
public class WearablesRender : MonoBehaviour
{
    /// <summary>
    /// The render size does not depend on the screen size. 2880 by 2160 at 3 bytes per pixel is
    /// about 18.7 MB of pixel data per capture.
    /// </summary>
    public int captureWidth = 2880;
    public int captureHeight = 2160;
    public Camera thisCam;
    // optional game object to hide during screenshots (usually your scene canvas hud)
    public GameObject hideGameObject;
    // optimize for many screenshots will not destroy any objects so future screenshots will be fast
    public bool optimizeForManyScreenshots = true;

    // configure with raw, jpg, png, or ppm (simple raw format)
    public enum Format { RAW, JPG, PNG, PPM };
    /// <summary>
    /// Raw and PPM files store the RGB24 pixel bytes without compression, so they are the largest
    /// files.
    /// </summary>
    public Format format = Format.PPM;

    // folder to write output (recomputed for each screenshot)
    public string folder;

    // private vars for screenshot
    private Rect rect;
    private RenderTexture renderTexture;
    private Texture2D screenShot;
    private int counter = 0; // image #

    // commands
    private bool captureScreenshot = false;
    private bool captureVideo = false;
    [SerializeField] private Transform animationObj;
    [SerializeField] private GameObject prefab;

    // create a timestamped filename
    private string uniqueFilename(int width, int height)
    {
        // Clearing the folder here means the path is worked out again on every call, even if a
        // folder was set in the inspector.
        folder = null;

        // if folder not specified by now, use a good default
        if (folder == null || folder.Length == 0)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iOS this resolves to the Library folder next to the one MyPictures returns.
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "..", "Library");
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                folder = "/storage/emulated/0/Pictures";
            }
            else
            {
                folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }

            // The subfolder is created if it is missing. CreateDirectory does nothing when the
            // folder already exists.
            folder = Path.GetFullPath(folder);
            folder += "/PWToolsScreenshots";
            Directory.CreateDirectory(folder);

            // count number of files of specified format in folder (never below this run's own count,
            // as a file may still be being written)
            string mask = string.Format("*.{2}", width, height, format.ToString().ToLower());
            // Only the format placeholder {2} is used in the mask, so width and height do not
            // affect the count.
            counter = Math.Max(counter, Directory.GetFiles(folder, mask, SearchOption.TopDirectoryOnly).Length);
        }

        // use the current date and time and the counter for the file name
        var filename = string.Format("{0}/Player_{3}_{5}.{4}", folder, width, height, DateTime.Now.ToString("yyyyMMdd_HHmmss"), format.ToString().ToLower(), counter);

        // up counter for next call
        ++counter;

        // return unique filename

        return filename;
    }

    /// <summary>
    /// Only raises a flag. The capture itself happens in the next Update, on the main thread.
    /// </summary>
    public void CaptureScreenshot()
    {
        captureScreenshot = true;
    }

    // optimize for many screenshots will not destroy any objects so
    // future screenshots will be fast
    void Update()
    {
        // The flag is cleared first, so one call yields exactly one capture.
        if (captureScreenshot || captureVideo)
        {
            captureScreenshot = false;
            // hide optional game object if set
            if (hideGameObject != null) hideGameObject.SetActive(false);

            // create screenshot objects if needed
            if (renderTexture == null)
            {
                // creates off-screen render texture that can rendered into
                rect = new Rect(0, 0, captureWidth, captureHeight);
                // The 24-bit depth buffer lets the camera depth-sort the scene while it renders
                // off screen.
                renderTexture = new RenderTexture(captureWidth, captureHeight, 24);
                screenShot = new Texture2D(captureWidth, captureHeight, TextureFormat.RGB24, false);
            }

            // manually render the assigned camera into rt
            Camera camera = thisCam;
            camera.targetTexture = renderTexture;
            // Pointing the camera at the render texture and then rendering by hand keeps the
            // capture off the visible screen.
            camera.Render();

            // read pixels will read from the currently active render texture so make our offscreen 
            // render texture active and then read the pixels
            RenderTexture.active = renderTexture;
            // ReadPixels copies from whatever RenderTexture.active is, so the render texture must
            // be made active first.
            screenShot.ReadPixels(rect, 0, 0);

            // reset active camera texture and render texture
            camera.targetTexture = null;
            // Both are reset so later frames go back to drawing on the screen.
            RenderTexture.active = null;

            // get our unique filename
            string filename = uniqueFilename((int)rect.width, (int)rect.height);

            // pull in our file header/data bytes for the specified image format (has to be done from main thread)
            byte[] fileHeader = null;
            // The pixel data is gathered here on the main thread, because these texture calls are
            // not made from the worker thread.
            byte[] fileData = null;
            if (format == Format.RAW)
            {
                fileData = screenShot.GetRawTextureData();
            }
            else if (format == Format.PNG)
            {
                fileData = screenShot.EncodeToPNG();
            }
            else if (format == Format.JPG)
            {
                fileData = screenShot.EncodeToJPG();
            }
            else // ppm
            {
                // create a file header for ppm formatted file
                string headerStr = string.Format("P6\n{0} {1}\n255\n", rect.width, rect.height);
                // Example PPM header for the default size: "P6\n2880 2160\n255\n", followed by the
                // raw RGB24 bytes.
                fileHeader = System.Text.Encoding.ASCII.GetBytes(headerStr);
                fileData = screenShot.GetRawTextureData();
            }

            // create new thread to save the image to file (only operation that can be done in background)
            new System.Threading.Thread(() =>
            {
                // create file and write optional header with image bytes
                var f = System.IO.File.Create(filename);
                // Only the worker thread writes the file. The notice below can appear before the
                // write has finished.
                if (fileHeader != null) f.Write(fileHeader, 0, fileHeader.Length);
                f.Write(fileData, 0, fileData.Length);
                f.Close();
            }).Start();

            // unhide optional game object if set
            if (hideGameObject != null)
            {
                hideGameObject.SetActive(true);
            }

            // cleanup if needed
            if (optimizeForManyScreenshots == false)
            {
                // Destroying both textures and clearing the references makes the next capture create
                // them again.
                Destroy(renderTexture);
                Destroy(screenShot);
                renderTexture = null;
                screenShot = null;
            }

            // The notice is spawned under animationObj. The prefab must carry a TMP_Text
            // component, and the coroutine removes it after 2 seconds.
            GameObject go = Instantiate(prefab, Vector3.zero, Quaternion.identity, animationObj);
            go.GetComponent<TMP_Text>().text = "Wrote screenshot to " + filename;
            StartCoroutine(DestroyObject(go));

            // On Android the new file is passed to MediaScannerConnection.scanFile so that gallery
            // apps can list it.
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (AndroidJavaObject applicationContext = joActivity.Call<AndroidJavaObject>("getApplicationContext"))
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("android.media.MediaScannerConnection"))
                            {
                                using (AndroidJavaClass jcEnvironment = new AndroidJavaClass("android.os.Environment"))
                                {
                                    using (AndroidJavaObject joMediaStorageDir = jcEnvironment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
                                    {
                                        jc.CallStatic("scanFile", applicationContext, new string[] { filename }, null, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Destroys obj after 2 seconds of scaled time, so a timeScale of 0 keeps it on screen.
    /// </summary>
    IEnumerator DestroyObject(GameObject obj)
    {
        yield return new WaitForSeconds(2f);
        Destroy(obj);
    }
}
