/*
 * Renders the planner camera into an off-screen texture and turns the pixels into RAW, PNG, JPG or
 * PPM bytes. Pressing S outside the search field, or calling CaptureScreenshot, sets a flag that
 * the next Update handles. Update hides the HUD, the main background and the placement preview,
 * shows the chosen background, doubles the build area's scale and zooms the camera out. It then
 * renders, restores every change, writes the file on a separate thread and shows a message for two
 * seconds. CreateTemplate does the same render at the smaller template size without moving or
 * rescaling anything, and returns the bytes. Both paths share the rect, the render texture and the
 * readback texture.
 */
using System.IO; 
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;

public class ToPNG : MonoBehaviour {
    public Camera thisCam;

    /// <summary>
    /// Size of the saved screenshot; the Temp pair is used by CreateTemplate.
    /// </summary>
    public int captureWidth = 2880;
    public int captureHeight = 2160;

    public int captureWidthTemp = 1440;
    public int captureHeightTemp = 1080;

    // optional game object to hide during screenshots (usually your scene canvas hud)
    public GameObject hideGameObject;

    // optimize for many screenshots will not destroy any objects so future screenshots will be fast
    public bool optimizeForManyScreenshots = true;

    //Where
    public string folder;

    //Raw so you can do raw 10 bit HDR somehow
    public enum Format {
        RAW, //0
        JPG, //1
        PNG, //2
        PPM //3
    };

    //Screenshot format
    public Format format = Format.PPM;

    // private vars for screenshot
    private Rect rect;
    private RenderTexture renderTexture;
    private Texture2D screenShot;
    private int counter = 0; // image #

    // commands
    private bool captureScreenshot = false;
    private bool captureVideo = false;

    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private Transform canvas;

    [SerializeField]
    private XMLManager manager;

    [SerializeField]
    private Transform bg;

    [SerializeField]
    private GameObject mainBG;

    [SerializeField]
    private BackgroundChanger bgc;

    [SerializeField]
    private List<GameObject> backgrounds;

    [SerializeField]
    private TMP_InputField searchField;

    [SerializeField]
    private Transform blockPlacement;

    [SerializeField]
    private Transform baseArea;

    public GameObject tempBlockPlacement;

    // create a filename from the world name and the current date
    private string uniqueFilename(int width, int height)
    {
        // if folder not specified by now use a good default
        if (folder == null || folder.Length == 0)
        {
            // The default folder is worked out only while folder is empty; once it is set, later
            // calls skip this block and reuse it.
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures), "..", "Library");
            } else if (Application.platform == RuntimePlatform.Android)
            {
                path = "/storage/emulated/0/Pictures";
            }

            // Screenshots go in a PWToolsScreenshots folder under the platform's pictures
            // location, or under the fixed shared pictures path on Android.
            folder = System.IO.Path.GetFullPath(path);
            folder += "/PWToolsScreenshots";

            //Where I can find my screenshots
            System.IO.Directory.CreateDirectory(folder);

            //Screenshot name
            string pattern = string.Format("*.{2}", width, height, format.ToString().ToLower());

            //Formats to any file
            counter = Directory.GetFiles(folder, pattern, SearchOption.TopDirectoryOnly).Length;
        }

        //ID = World name + Date
        string fileLocation = string.Format("{0}/{5}_{3}.{4}", folder, width, height, System.DateTime.Now.ToString("yyyyMMdd_HHmmss"), format.ToString().ToLower(), manager.world);
        counter++;

        // The name is the world name, an underscore and a timestamp to the second, with the
        // lower-cased format as the extension.
        return fileLocation;
    }

    // capture a screenshot
    public void CaptureScreenshot()
    {
        // Only sets a flag, so the capture itself is done in Update rather than inside the caller.
        captureScreenshot = true;
    }

    void Start()
    {
        thisCam.orthographicSize = 30;

        float orthoSize = thisCam.orthographicSize;
        // Scales the background with the camera's view: size 30 gives (30 / 10) * 2 = 6 on x and
        // y.
        bg.localScale = new Vector3((orthoSize / 10) * 2, (orthoSize / 10) * 2, 1);
    }


    // 'S' to capture
    void Update()
    {
        if (!searchField.isFocused)
        {
            // The |= keeps a flag already set by CaptureScreenshot, and typing s into the search
            // field does not capture.
            captureScreenshot |= Input.GetKeyDown("s");
        }

        if (captureScreenshot || captureVideo)
        {
            // The flag is reset first, so one request produces one capture.
            captureScreenshot = false;

            bool hideActive = false;
            if (hideGameObject != null)
            {
                // Remembers whether the HUD was active, so it is only turned back on if it was
                // visible before.
                hideActive = hideGameObject.activeSelf;
                hideGameObject.SetActive(false);
            }

            mainBG.SetActive(false);
            // The background chosen in BackgroundChanger replaces the main one for the picture;
            // bgc.current must be a valid index into backgrounds.
            backgrounds[bgc.current].SetActive(true);
            tempBlockPlacement.SetActive(false);

            // These double the build area and zoom out to size 60 from the usual 30; all of them
            // are undone after the render.
            blockPlacement.localScale = new Vector3(2f, 2f, 1f);
            baseArea.localScale = new Vector3(2f, 2f, 1f);
            transform.position = new Vector3(1, 1, -10);
            thisCam.orthographicSize = 60f;

            SpriteRenderer template = null;
            try
            {
                // If no object has that name, Find returns null and the GetComponent call throws;
                // the catch leaves template null, and the capture goes on without it.
                template = GameObject.Find("Current Block Template").GetComponent<SpriteRenderer>();
            }
            catch { }

            // Alpha 0 hides the placement ghost in the picture; it is set back to 0.5 afterwards.
            if (template != null)
                template.color = new Color(1, 1, 1, 0);

            // create screenshot objects if needed
            if (renderTexture == null || rect.width != captureWidth || rect.height != captureHeight) {
                // creates off-screen render texture that can rendered into
                rect = new Rect(0, 0, captureWidth, captureHeight);
                // The buffers are rebuilt only when missing or the wrong size. Because
                // CreateTemplate uses a different size, alternating between the two rebuilds them
                // each time.
                renderTexture = new RenderTexture(captureWidth, captureHeight, 24);
                screenShot = new Texture2D(captureWidth, captureHeight, TextureFormat.RGB24, false);
            }

            // render to offscreen texture (readonly from CPU side)
            thisCam.targetTexture = renderTexture;
            thisCam.Render();

            // ReadPixels copies from the active RenderTexture, so that must be the one the camera
            // just rendered into.
            RenderTexture.active = renderTexture;
            screenShot.ReadPixels(rect, 0, 0);

            // Clearing the target sends the camera back to the screen; leaving it set would keep
            // it drawing into the texture.
            thisCam.targetTexture = null;
            RenderTexture.active = null; // added to avoid errors

            string filename = uniqueFilename((int)rect.width, (int)rect.height);
            byte[] fileHeader = null;
            byte[] fileData = null;

            if (format == Format.RAW)
            {
                // RAW writes the texture bytes unchanged, bottom row first.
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
            else
            {
                // PPM header: binary RGB, width, height, max value 255, then the RGB24 rows, top first.
                string headerStr = string.Format("P6\n{0} {1}\n255\n", rect.width, rect.height); 
                fileHeader = System.Text.Encoding.ASCII.GetBytes(headerStr);
                // The header is kept apart from the pixel bytes and written ahead of them in the
                // file.
                fileData = RawTopDown();
            }

            // create file and write optional header with image bytes
            new Thread(() =>
            {
                // Only the file write runs on the new thread; encoding and pixel reads stay on the
                // main thread, where Unity's texture calls are made.
                var f = System.IO.File.Create(filename);

                if (fileHeader != null)
                {
                    f.Write(fileHeader, 0, fileHeader.Length);
                }

                f.Write(fileData, 0, fileData.Length);
                f.Close();
            }).Start();

            if (hideGameObject != null) {
                if (hideActive)
                {
                    hideGameObject.SetActive(true);
                }
            }

            mainBG.SetActive(true);
            backgrounds[bgc.current].SetActive(false);
            tempBlockPlacement.SetActive(true);

            blockPlacement.localScale = new Vector3(1f, 1f, 1f);
            baseArea.localScale = new Vector3(1f, 1f, 1f);

            if (template != null)
                template.color = new Color(1, 1, 1, 0.5f);

            // Restores the normal view: half the capture position, and the size 30 used in Start.
            transform.position = new Vector3(0.5f, 0.5f, -10);
            thisCam.orthographicSize = 30;

            // optional: cleanup screenshot buffers to save memory
            if (!optimizeForManyScreenshots) {
                // With optimizing off, the buffers are released, so the next capture allocates new
                // ones.
                Destroy(renderTexture);
                renderTexture = null;
                screenShot = null;
            }

            GameObject temp = Instantiate(prefab, Vector3.zero, Quaternion.identity, canvas);
            temp.GetComponent<TMP_Text>().text = "Wrote screenshot to " + filename;

            // The message object removes itself after two seconds.
            StartCoroutine(DestroyObject(temp));

            //Scan Android file since Android pictures app doesn't scan continuously
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass androidUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject androidUnityPlayerActivity = androidUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (AndroidJavaObject androidContext = androidUnityPlayerActivity.Call<AndroidJavaObject>("getApplicationContext"))
                        {
                            using (AndroidJavaClass javaMedia = new AndroidJavaClass("android.media.MediaScannerConnection"))
                            {
                                using (AndroidJavaClass javaEnv = new AndroidJavaClass("android.os.Environment"))
                                {
                                    using (AndroidJavaObject externalStorageClass = javaEnv.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
                                    {
                                        // scanFile is called with the application context, the
                                        // single new path, and null for both the MIME types and
                                        // the callback.
                                        javaMedia.CallStatic("scanFile", androidContext, new string[] { filename }, null, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    // The texture's rows run bottom-up; PPM stores the top row first.
    byte[] RawTopDown()
    {
        // Walks the rows of the RGB24 texture (3 bytes per pixel, no padding) and copies row y
        // into slot height - 1 - y. At 2880 wide each row is 8640 bytes, and row 0 lands in the
        // last 8640 bytes.
        byte[] raw = screenShot.GetRawTextureData();
        byte[] rows = new byte[raw.Length];
        int row = (int)rect.width * 3;
        for (int y = 0; y < (int)rect.height; y++)
            System.Array.Copy(raw, y * row, rows, rows.Length - (y + 1) * row, row);
        return rows;
    }

    IEnumerator DestroyObject(GameObject obj)
    {
        yield return new WaitForSeconds(2);
        Destroy(obj);
    }

    /// <summary>
    /// Uses the same render and restore steps as the screenshot, but at the template size and
    /// without rescaling or moving the camera, so it captures the current view; the caller gets the
    /// encoded bytes.
    /// </summary>
    public byte[] CreateTemplate()
    {
        bool hideActive = false;
        if (hideGameObject != null)
        {
            hideActive = hideGameObject.activeSelf;
            hideGameObject.SetActive(false);
        }

        mainBG.SetActive(false);
        backgrounds[bgc.current].SetActive(true);
        tempBlockPlacement.SetActive(false);

        SpriteRenderer template = null;
        try
        {
            template = GameObject.Find("Current Block Template").GetComponent<SpriteRenderer>();
        }
        catch { }

        if (template != null)
            template.color = new Color(1, 1, 1, 0);

        // create screenshot objects if needed
        if (renderTexture == null || rect.width != captureWidthTemp || rect.height != captureHeightTemp)
        {
            // creates off-screen render texture that can rendered into
            rect = new Rect(0, 0, captureWidthTemp, captureHeightTemp);
            renderTexture = new RenderTexture(captureWidthTemp, captureHeightTemp, 24);
            screenShot = new Texture2D(captureWidthTemp, captureHeightTemp, TextureFormat.RGB24, false);
        }

        // render to offscreen texture (readonly from CPU side)
        thisCam.targetTexture = renderTexture;
        thisCam.Render();

        RenderTexture.active = renderTexture;
        screenShot.ReadPixels(rect, 0, 0);

        thisCam.targetTexture = null;
        RenderTexture.active = null; // added to avoid errors

        string path = Path.Combine(new string[] { System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/PW Tools Data" }) + "/temp";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = Application.persistentDataPath + "/PW Tools Data/temp";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            path = Application.persistentDataPath + "/PW Tools Data/temp";
        }
        System.IO.Directory.CreateDirectory(path);

        path = path + "/" + manager.world + ".png";

        byte[] fileHeader = null;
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
        else
        {
            string headerStr = string.Format("P6\n{0} {1}\n255\n", rect.width, rect.height);
            fileHeader = System.Text.Encoding.ASCII.GetBytes(headerStr);
            // Unlike the screenshot path, the PPM header is prepended here, so the returned array
            // is a complete file.
            fileData = fileHeader.Concat(RawTopDown()).ToArray();
        }

        if (hideGameObject != null)
        {
            if (hideActive)
            {
                hideGameObject.SetActive(true);
            }
        }

        mainBG.SetActive(true);
        backgrounds[bgc.current].SetActive(false);
        tempBlockPlacement.SetActive(true);

        if (template != null)
            template.color = new Color(1, 1, 1, 0.5f);

        //optimize for 1000+ screenshots, unity is an s&box
        if (!optimizeForManyScreenshots)
        {
            Destroy(renderTexture);
            renderTexture = null;
            screenShot = null;
        }

        return fileData;
    }
}
