/*
 * Sets up one saved-planner slot. The slot's parent object name is used as the world name and as
 * the base of its file names. At start the slot finds the preview image, either embedded in the
 * binary .pwt file or, failing that, in a temp PNG, and falls back to the "Temp" resource sprite.
 * Clicking the image stores the world name on the World Manager and asks the Menu to load the
 * planner. The delete button opens a shared yes/no prompt. Confirming removes both files and
 * destroys the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlannerSlot : MonoBehaviour
{
    //Sprite for the planner
    private Sprite sprite;

    //Button to load
    private Button btn;

    //World manager
    private WorldManager worldManager;

    //Menu reference
    private Menu menu;

    [SerializeField]
    private Button deletebtn;

    [SerializeField]
    private Image imageHolder;

    /// <summary>
    /// The prompt and its two buttons are shared. Listeners are added on each delete request and
    /// removed on every exit path, including a click outside the prompt handled by PromptCheck.
    /// </summary>
    public GameObject prompt;
    public Button yesBtn;
    public Button noBtn;

    void Start()
    {
        // Both objects are found by exact scene name. If either is missing, Start throws here and
        // the slot keeps no image.
        worldManager = GameObject.Find("World Manager").GetComponent<WorldManager>();
        menu = GameObject.Find("Middle Panel").GetComponent<Menu>();
        btn = imageHolder.GetComponent<Button>();
        btn.onClick.AddListener(LoadThis);
        deletebtn.onClick.AddListener(DeleteWorld);

        // Path.Combine is given a single string, so the path comes only from concatenation: the
        // desktop Documents folder plus "/PW Tools Data". Mobile platforms use persistentDataPath
        // instead.
        string backupDirectory = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/PW Tools Data");

        //Android
        if (Application.platform == RuntimePlatform.Android)
        {
            backupDirectory = Application.persistentDataPath + "/PW Tools Data";
        }
        //IOS
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            backupDirectory = Application.persistentDataPath + "/PW Tools Data";
        }



        //Check if world folder exist
        if (!System.IO.Directory.Exists(backupDirectory))
        {
            //Set default
            sprite = Resources.Load<Sprite>("Temp");
        }
        else
        {
            // Stays null unless one of the two load paths yields a texture. The finally block uses
            // that to choose the default sprite.
            Texture2D tex = null;

            try
            {
                //Open the binary file
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new PlannerBinder() };
                using System.IO.FileStream stream = new System.IO.FileStream(backupDirectory + "/" + transform.parent.name + ".pwt", System.IO.FileMode.Open);

                //Deserialize the world data
                WorldData data = formatter.Deserialize(stream) as WorldData;
                stream.Close();

                //Set the tex image
                byte[] imageData = data.tempImg;
                // The 2x2 size is a placeholder. LoadImage resizes the texture to the decoded
                // image.
                tex = new Texture2D(2, 2);
                tex.LoadImage(imageData);
                // Point filtering keeps pixel edges sharp when the small preview is scaled up.
                tex.filterMode = FilterMode.Point;

                backupDirectory = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/PW Tools Data/temp");

                //Android
                if (Application.platform == RuntimePlatform.Android)
                {
                    backupDirectory = Application.persistentDataPath + "/PW Tools Data/temp";
                }
                //IOS
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    backupDirectory = Application.persistentDataPath + "/PW Tools Data/temp";
                }

                try
                {
                    //Delete the temp file
                    System.IO.File.Delete(backupDirectory + "/" + transform.parent.name + ".png");
                }
                catch
                {

                }

                try
                {
                    //Check if folder is empty
                    System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(backupDirectory);

                    if (directoryInfo.Exists)
                    {
                        // The temp folder is removed only when nothing is left in it, so previews
                        // of other slots survive.
                        if (directoryInfo.GetFileSystemInfos().Length == 0)
                        {
                            System.IO.Directory.Delete(backupDirectory);
                        }
                    }
                }
                catch
                {

                }
            }
            catch
            {
                // This is the fallback when the .pwt cannot be read: the preview is looked for in
                // the temp folder as <world>.png.
                backupDirectory = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/PW Tools Data/temp");

                //Android
                if (Application.platform == RuntimePlatform.Android)
                {
                    backupDirectory = Application.persistentDataPath + "/PW Tools Data/temp";
                }
                //IOS
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    backupDirectory = Application.persistentDataPath + "/PW Tools Data/temp";
                }

                //Get the path of world
                tex = LoadTexture(backupDirectory + "/" + transform.parent.name + ".png"); 
            }
            finally
            {
                //Check if tex is null
                if (tex == null)
                {
                    //Set default
                    sprite = Resources.Load<Sprite>("Temp");
                }
                else
                {
                    //Set the sprite
                    sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0, 0), 100.0f);
                }
            }   
        }


        //Set the image
        imageHolder.sprite = sprite;
    }

    /// <summary>
    /// Returns null when the file is missing or LoadImage cannot decode it. Callers treat null as
    /// "use the default sprite".
    /// </summary>
    public Texture2D LoadTexture(string FilePath)
    {
        // Load a PNG or JPG file from disk to a Texture2D
        // Returns null if load fails

            if (System.IO.File.Exists(FilePath))
            {
                var fileData = System.IO.File.ReadAllBytes(FilePath);
                var tex2D = new Texture2D(2, 2);             
                if (tex2D.LoadImage(fileData))
                {
                    return tex2D; 
                }
            }
        return null;                 
    }

    /// <summary>
    /// Runs when the preview image is clicked. The world name is taken from the parent object,
    /// matching the file names used above.
    /// </summary>
    private void LoadThis()
    {
        //Set the world name (on the manager found now: the one found at Start goes away after coming back from the planner)
        GameObject.Find("World Manager").GetComponent<WorldManager>().world = transform.parent.name;

        //Load the world
        menu.LoadPlannerClick();
    }

    /// <summary>
    /// Listeners are added on every open. Cancel, FullDelete and PromptCheck remove all of them, so
    /// a later open does not stack extra handlers.
    /// </summary>
    private void DeleteWorld()
    {
        prompt.SetActive(true);
        yesBtn.onClick.AddListener(FullDelete);
        noBtn.onClick.AddListener(Cancel);
    }

    private void Cancel()
    {
        prompt.SetActive(false);

        yesBtn.onClick.RemoveAllListeners();
        noBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Clears the prompt first, then deletes the temp preview and the planner file if they exist,
    /// then removes the whole slot. An emptied temp folder is left in place here.
    /// </summary>
    private void FullDelete()
    {
        prompt.SetActive(false);

        yesBtn.onClick.RemoveAllListeners();
        noBtn.onClick.RemoveAllListeners();


        string backupDirectory = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/PW Tools Data/temp");

        if (Application.platform == RuntimePlatform.Android)
        {
            backupDirectory = Application.persistentDataPath + "/PW Tools Data/temp";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            backupDirectory = Application.persistentDataPath + "/PW Tools Data/temp";
        }
        
        //Sub Directory
        backupDirectory = backupDirectory + "/" + transform.parent.name + ".png";

        if (System.IO.File.Exists(backupDirectory))
        {
            //Delete the temp image generated using the level used to generate display
            System.IO.File.Delete(backupDirectory);
        }

        string plannerPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/PW Tools Data");

        if (Application.platform == RuntimePlatform.Android)
        {
            plannerPath = Application.persistentDataPath + "/PW Tools Data";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            plannerPath = Application.persistentDataPath + "/PW Tools Data";
        }

        //Sub Directory
        plannerPath = plannerPath + "/" + transform.parent.name + ".pwt";

        if (System.IO.File.Exists(plannerPath))
        {
            //Delete the planner file
            System.IO.File.Delete(plannerPath);
        }

        //Destroy
        Destroy(transform.parent.gameObject);
    }
}
