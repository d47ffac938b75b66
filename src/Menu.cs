/*
 * Builds the start menu of the tool: it sets up ads and analytics, prepares the save folder,
 * converts or moves older saves into the current layout, and fills a grid with one slot per save
 * file. Start does all folder work before listing saves, so files moved or converted in the same
 * launch appear in the list. Naming a new planner goes through SetName and NameCheck, which leave
 * the chosen name in newWorld for the WorldManager before scene 1 loads. Both scene loaders fill
 * the loading slider, and the Android paths may show an IronSource interstitial once loading has
 * started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Analytics;

/// <summary>
/// Attached to the menu scene; the serialized fields must be wired in the Inspector, because Start
/// reads version, canvas, loading and the slot prefab without null checks.
/// </summary>
public class Menu : MonoBehaviour
{
    /// <summary>
    /// grid is the parent that each save slot is placed under, prefab is the slot template holding
    /// a PlannerSlot, and loading is the overlay whose child Slider shows scene-load progress.
    /// </summary>
    [SerializeField] private GameObject grid, prefab, loading;
    /// <summary>
    /// Written only by NameCheck when a name is free, then handed to the WorldManager in SetName;
    /// stays empty until a name is accepted.
    /// </summary>
    private string newWorld = "";

    //Slider
    private Slider slider;

    //Delete save
    [SerializeField] private GameObject prompt;
    [SerializeField] private Button yesBtn, noBtn;

    //Version
    [SerializeField] private TMP_Text version;

    //Canvas Scaler
    [SerializeField] private CanvasScaler canvas;

    //Ads
    private bool haveAds;
    /// <summary>
    /// IronSource placement name used for both the cap check and the show call, so the two always
    /// refer to the same placement.
    /// </summary>
    string placementId = "Load";

    /// <summary>
    /// Awake runs before Start, so the SDK-initialised handler is attached before the ad calls that
    /// Start makes.
    /// </summary>
    private void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            IronSourceEvents.onSdkInitializationCompletedEvent += SdkInitializationCompletedEvent;
        }
    }

    void SdkInitializationCompletedEvent()
    {
        Debug.Log("asd");
        IronSource.Agent.validateIntegration();
    }

    // Start is called before the first frame update
    void Start()
    {
        Screen.fullScreen = false;
        Resources.LoadAsync("");

        // Requesting the interstitial at startup gives it time to load before the user clicks a
        // button that may show it.
        if (Application.platform == RuntimePlatform.Android)
        {
            IronSource.Agent.loadInterstitial();

            IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        }

        version.text = "Version: " + Application.version;

        // Looked up once here; both load coroutines write to it, so the loading object must have a
        // Slider among its children.
        slider = loading.GetComponentInChildren<Slider>();

        // On phones the canvas scales from an 800x480 reference and matchWidthOrHeight of 1 fits
        // to height, so the UI keeps its vertical size across aspect ratios.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            canvas.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canvas.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            canvas.referenceResolution = new Vector2(800, 480);
            canvas.matchWidthOrHeight = 1f;

            Analytics.CustomEvent("Mobile Users");
        }
        else
        {
            Analytics.CustomEvent("PC Users");
        }

        // Mobile saves live under persistentDataPath; the four subfolders are created first so the
        // moves below have somewhere to go.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            //No more External Path since it is now in Persistent Path
            string filePath = Application.persistentDataPath + "/PW Tools Data";
            // The older location is the part of persistentDataPath before the first "Android"; for
            // example ".../Android/data/app/files" gives "..." plus "/PW Tools Data". With no
            // "Android" in the path, oldFilePath is null and no migration runs.
            int androidIndex = Application.persistentDataPath.IndexOf("Android", StringComparison.Ordinal);
            string oldFilePath = androidIndex >= 0 ? Application.persistentDataPath.Substring(0, androidIndex) + "/PW Tools Data" : null;

            //Create Directories
            Directory.CreateDirectory(filePath);
            Directory.CreateDirectory(filePath + "/Custom");
            Directory.CreateDirectory(filePath + "/old");
            Directory.CreateDirectory(filePath + "/Restore Point");
            Directory.CreateDirectory(filePath + "/temp");

            //Move planners and custom
            if (oldFilePath != null)
            {
                // The outer catch means a failure while listing one folder silently ends the
                // migration for that folder and every one after it, without stopping Start.
                try
                {
                    //Planners
                    if (Directory.Exists(oldFilePath))
                    {
                        string[] files = Directory.GetFiles(oldFilePath);

                        foreach (string file in files)
                        {
                            try
                            {
                                // Each move is tried on its own; a file that can't be moved, for
                                // example because the target name already exists, is left where it
                                // is and the loop goes on.
                                File.Move(file, filePath + "/" + Path.GetFileName(file));
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }

                    //Custom
                    if (Directory.Exists(oldFilePath + "/Custom"))
                    {
                        string[] files = Directory.GetFiles(oldFilePath + "/Custom");

                        foreach (string file in files)
                        {
                            try
                            {
                                File.Move(file, filePath + "/Custom/" + Path.GetFileName(file));
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }

                    //Old
                    if (Directory.Exists(oldFilePath + "/old"))
                    {
                        string[] files = Directory.GetFiles(oldFilePath + "/old");

                        foreach (string file in files)
                        {
                            try
                            {
                                File.Move(file, filePath + "/old/" + Path.GetFileName(file));
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }

                    //Restore Point
                    if (Directory.Exists(oldFilePath + "/Restore Point"))
                    {
                        string[] files = Directory.GetFiles(oldFilePath + "/Restore Point");

                        foreach (string file in files)
                        {
                            try
                            {
                                File.Move(file, filePath + "/Restore Point/" + Path.GetFileName(file));
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }

                    //Temp
                    if (Directory.Exists(oldFilePath + "/temp"))
                    {
                        string[] files = Directory.GetFiles(oldFilePath + "/temp");

                        foreach (string file in files)
                        {
                            try
                            {
                                File.Move(file, filePath + "/temp/" + Path.GetFileName(file));
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                }
                catch { }
            }
        }
        else
        {
            // On desktop, saves are kept in the user's Documents folder; only this branch converts
            // old XML saves.
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/PW Tools Data");

            if (Directory.Exists(filePath))
            {
                // Each XML file is converted into a binary save with the same name, then moved
                // into "old", so it is only converted once.
                string[] filesToConvert = Directory.GetFiles(filePath, "*.xml");

                foreach (string filex in filesToConvert)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(BlockList));
                    FileStream fsx = new FileStream(filex, FileMode.Open);

                    BlockList list = new BlockList();
                    BlockList newList = new BlockList();

                    try
                    {
                        // DTD processing is turned off and no resolver is set, so the reader never
                        // fetches external entities while parsing the file.
                        list = (BlockList)serializer.Deserialize(XmlReader.Create(fsx, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));

                        foreach (BlockEntry data in list.list)
                        {
                            BlockEntry convert = new BlockEntry();
                            convert.name = data.name;
                            convert.sprite = data.sprite;
                            convert.type = data.type;
                            convert.zIndex = data.zIndex;
                            // The old entry keeps its position in pos; the new entry stores it as
                            // three separate fields.
                            convert.x = data.pos.x;
                            convert.y = data.pos.y;
                            convert.z = data.pos.z;
                            convert.bg = data.bg;

                            newList.list.Add(convert);
                        }
                    }
                    catch { }

                    // The stream is closed before the move below, so the file is no longer held
                    // open when it is renamed.
                    fsx.Close();

                    string filename = Path.GetFileNameWithoutExtension(filex);

                    BinaryFormatter bf = new BinaryFormatter();
                    // FileMode.Create overwrites any existing save with the same name and
                    // Settings.extension.
                    FileStream fs = new FileStream(filePath + "/" + filename + Settings.extension, FileMode.Create);

                    bf.Serialize(fs, newList);
                    fs.Close();

                    Directory.CreateDirectory(filePath + "/old/");

                    try
                    {
                        // The target folder is created just above on every pass; if the move still
                        // fails, the XML stays and is converted again on the next launch.
                        File.Move(filex, filePath + "/old/" + filename + ".xml");
                    }
                    catch { }
                }
            }
        }

        //Saves Display
        string plannerPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/PW Tools Data");
        
        // Same folder that the mobile branch and NameCheck use, so the list shows exactly the
        // files NameCheck checks names against.
        if (Application.platform == RuntimePlatform.Android)
        {
            plannerPath = Application.persistentDataPath + "/PW Tools Data";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            plannerPath = Application.persistentDataPath + "/PW Tools Data";
        }

        // With no save folder there are no slots to list, but the Custom folder and its examples
        // are still made.
        if (!Directory.Exists(plannerPath))
        {
            CreateCustom();
            return;
        }

        DirectoryInfo dir = new DirectoryInfo(plannerPath);
        FileInfo[] info = dir.GetFiles("*" + Settings.extension);

        List<string> currentFiles = new List<string>();

        // Newest saves come first, because the grid lays out children in the order they are
        // created.
        foreach (FileInfo file in info.OrderByDescending(x => x.LastWriteTime).ToArray())
        {
            // Each slot object is named after its file without the extension, which is the same
            // form NameCheck compares against.
            GameObject create = Instantiate(prefab, Vector3.zero, Quaternion.identity, grid.transform);
            create.name = Path.GetFileNameWithoutExtension(file.FullName);
            currentFiles.Add(create.name);

            // Every slot shares the one delete prompt and its Yes and No buttons.
            PlannerSlot p = create.GetComponentInChildren<PlannerSlot>();
            p.prompt = prompt;
            p.yesBtn = yesBtn;
            p.noBtn = noBtn;
        }

        CreateCustom();
    }

    /// <summary>
    /// Makes the Custom folder and, only when that folder did not exist, writes the two example
    /// images and a readme into it; an existing folder is never refilled.
    /// </summary>
    private void CreateCustom()
    {
        string customPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/PW Tools Data/Custom");

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            customPath = Application.persistentDataPath + "/PW Tools Data/Custom";
        }

        //Example
        if (!Directory.Exists(customPath))
        {
            Directory.CreateDirectory(customPath);

            // Both textures must be readable for EncodeToPNG to work.
            byte[] bytes = exampleImg.EncodeToPNG();
            FileStream fs = File.Open(customPath + "/Example.png", FileMode.Create);
            var binary = new BinaryWriter(fs);
            binary.Write(bytes);
            fs.Close();

            bytes = exampleImg1.EncodeToPNG();
            fs = File.Open(customPath + "/Example1.png", FileMode.Create);
            binary = new BinaryWriter(fs);
            binary.Write(bytes);
            fs.Close();

            // The second argument opens the readme in append mode, adding to any text already in
            // the file rather than replacing it.
            StreamWriter writer = new StreamWriter(customPath + "/readme.txt", true);
            writer.WriteLine(exampleText.text);
            writer.Close();
        }
    }

    //New Planner
    public GameObject namePrompt;
    public TMP_InputField nameInput;
    public Button cancelBtn, createBtn;
    public GameObject errorText;

    public Texture2D exampleImg, exampleImg1;
    public TextAsset exampleText;

    /// <summary>
    /// Closes the naming prompt and clears the field, so the next NewClick starts empty; it does
    /// nothing when the prompt is already hidden.
    /// </summary>
    public void CancelName()
    {
        if (namePrompt.activeSelf)
        {
            namePrompt.SetActive(false);
            nameInput.text = "";
        }
    }

    /// <summary>
    /// Turns the typed text into a free planner name, passes it on, then loads the planner scene;
    /// empty input only shows the error text.
    /// </summary>
    public void SetName()
    {
        if (nameInput.text != "")
        {
            // Names are upper-cased first. If "HOME" and "HOME1" already exist, the loop tries
            // "HOME1" and then "HOME2", and newWorld ends as "HOME2".
            string desiredName = nameInput.text.ToUpper();
            int counter = 0;

            bool check = NameCheck(desiredName);

            while (!check)
            {
                counter++;
                check = NameCheck(desiredName + counter.ToString());
            }

            // Needs an object named "World Manager" with a WorldManager component in the scene;
            // that object receives the chosen name before the scene change.
            GameObject.Find("World Manager").GetComponent<WorldManager>().world = newWorld;

            if (Application.platform == RuntimePlatform.Android)
            {
                if (haveAds)
                {
                    // The load starts before the ad is shown, so the scene loads in the background
                    // while the ad is on screen.
                    StartCoroutine(LoadAsyncPlanner());

                    if (IronSource.Agent.isInterstitialReady() && !IronSource.Agent.isInterstitialPlacementCapped(placementId))
                    {
                        IronSource.Agent.showInterstitial(placementId);
                    }
                }
                else
                {
                    StartCoroutine(LoadAsyncPlanner());
                }
            }
            else
            {
                StartCoroutine(LoadAsyncPlanner());
            }
        }
        else
        {
            errorText.SetActive(true);
        }
    }

    //Checks for planner names
    private bool NameCheck(string worldName)
    {
        // Returns false when a save with exactly this name exists and otherwise stores the name in
        // newWorld; the match is an exact string comparison of file names without extension.
        string plannerPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/PW Tools Data");

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            plannerPath = Application.persistentDataPath + "/PW Tools Data";
        }

        if (Directory.Exists(plannerPath))
        {
            DirectoryInfo dir = new DirectoryInfo(plannerPath);
            FileInfo[] info = dir.GetFiles("*" + Settings.extension);

            foreach (FileInfo file in info)
            {
                if (Path.GetFileNameWithoutExtension(file.FullName) == worldName)
                {
                    return false;
                }
            }

            // Setting newWorld here as a side effect is what lets SetName read the final name
            // after the loop.
            newWorld = worldName;

            return true;
        }

        // With no save folder yet every name is free.
        newWorld = worldName;

        return true;
    }

    public void NewClick()
    {
        namePrompt.SetActive(true);
    }

    /// <summary>
    /// Opens the planner scene. On Android the stored "Purchase" value picks the path: a match with
    /// either fixed value skips the ad check, otherwise an interstitial may follow the load start.
    /// </summary>
    public void LoadPlannerClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string purchase = PlayerPrefs.GetString("Purchase");

            if (purchase == "F3yl0LTNHi" || purchase == "8swNmDOFFO")
            {
                StartCoroutine(LoadAsyncPlanner());
            }
            else if (haveAds)
            {
                StartCoroutine(LoadAsyncPlanner());

                if (IronSource.Agent.isInterstitialReady() && !IronSource.Agent.isInterstitialPlacementCapped(placementId))
                {
                    IronSource.Agent.showInterstitial(placementId);
                }
            }
            else
            {
                StartCoroutine(LoadAsyncPlanner());
            }
        }
        else
        {
            StartCoroutine(LoadAsyncPlanner());
        }
    }

    /// <summary>
    /// Loads scene 1 while holding back activation until loading is complete, showing progress on
    /// the slider meanwhile.
    /// </summary>
    IEnumerator LoadAsyncPlanner()
    {
        Analytics.CustomEvent("Planner Click");

        AsyncOperation operation = SceneManager.LoadSceneAsync(1);
        // While activation is held, progress stops at 0.9, so the scene cannot switch before the
        // check below allows it.
        operation.allowSceneActivation = false;
        loading.SetActive(true);

        while (!operation.isDone)
        {
            // Dividing by 0.9 maps the held range to 0..1; progress 0.45 gives a slider value of
            // 0.5, and 0.9 gives exactly 1.
            float progress = operation.progress / 0.9f;
            slider.value = progress;

            // Activation is only allowed once the scaled value reaches 1, after which isDone can
            // turn true and the loop ends.
            if (progress == 1f)
            {
                operation.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    //Set creator
    public void NewSet()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string purchase = PlayerPrefs.GetString("Purchase");

            if (purchase == "F3yl0LTNHi" || purchase == "8swNmDOFFO")
            {
                StartCoroutine(LoadAsyncSet());
            }
            else if (haveAds)
            {
                StartCoroutine(LoadAsyncSet());

                if (IronSource.Agent.isInterstitialReady() && !IronSource.Agent.isInterstitialPlacementCapped(placementId))
                {
                    IronSource.Agent.showInterstitial(placementId);
                }
            }
            else
            {
                StartCoroutine(LoadAsyncSet());
            }
        }
        else
        {
            StartCoroutine(LoadAsyncSet());
        }
    }

    /// <summary>
    /// Loads scene 2 without holding activation, so the scene switches as soon as loading finishes
    /// and the slider may not show a final value first.
    /// </summary>
    IEnumerator LoadAsyncSet()
    {
        Analytics.CustomEvent("Set Click");

        AsyncOperation operation = SceneManager.LoadSceneAsync(2);
        loading.SetActive(true);

        while (!operation.isDone)
        {
            float progress = operation.progress / 0.9f;
            slider.value = progress;

            yield return null;
        }
    }
    
    //Ads

    void OnDestroy()
    {
        // The IronSource events are static, so handlers are removed here to stop them from being
        // called on a destroyed menu; removing a handler that was never added does nothing.
        IronSourceEvents.onSdkInitializationCompletedEvent -= SdkInitializationCompletedEvent;
        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
    }

    void InterstitialAdReadyEvent()
    {
    }

    void InterstitialAdOpenedEvent()
    {
        
    }
}
