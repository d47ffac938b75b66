/*
 * Runs one custom-block slot in the custom panel. CustomLogic.Loader creates the slot and fills
 * its public fields before Start runs. Start then turns the stored bytes into sprites and sets the
 * button states through DisplayImage. Apply adds the slot to the shared world data and deletes its
 * source files. After that the slot button hands an Items asset to BuildSystem. Removal goes
 * through a confirmation prompt shared by all slots: it drops the saved entry and placed objects,
 * renumbers the rest, and asks CustomLogic to rebuild every slot.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO;
using System;
using UnityEngine.Analytics;

public class CustomBlocks : MonoBehaviour
{
    /// <summary>
    /// 1-based position. "Custom" plus this number names the sprite, the Items asset, the saved
    /// entry and the placed objects that DestroyAll and Rename look for.
    /// </summary>
    public int slotNum = 1;
    private XMLManager manager;
    private WorldData wd;
    private Sprite normal;
    private Sprite alt;
    public bool fromData;
    private bool lockToBlock;
    /// <summary>
    /// Encoded image data. An empty array means the slot has no image of that kind.
    /// </summary>
    public byte[] normalByte = new byte[0];
    public byte[] altByte = new byte[0];
    /// <summary>
    /// Dropdown index restored from saved data. SetBlock maps it to an item type.
    /// </summary>
    public int layer;
    private BuildSystem system;
    [Header("Button")]
    public Button apply;
    public Button remove;
    public Button slotBtn;
    [Header("Unavailable Image")]
    public GameObject normalUnavailable;
    public GameObject altUnavailable;
    [Header("Slot Image")]
    public GameObject normalImage;
    public GameObject altImage;
    [Header("Dropdown")]
    public TMP_Dropdown dropdown;
    [Header("Block Placement")]
    private GameObject bp;
    [Header("Title")]
    public TMP_Text title;
    [Header("Prompt")]
    private GameObject prompt;
    private Button promptYes;
    private Button promptNo;
    [Header("Empty Handle")]
    public bool empty;
    public int adsDone;
    public int adsAmount;
    public Button adsBtn;
    public TMP_Text remainding;
    public TMP_Text buyText;
    [Header("Blocker")]
    public GameObject adsBlock;
    public GameObject buyBlock;
    [Header("IAP")]
    public UnityEngine.Purchasing.IAPButton iap;
    private CustomLogic cl;
    [Header("ImageDir")]
    public System.Collections.Generic.List<string> dir;
    /// <summary>
    /// Fields are set by CustomLogic right after Instantiate, and Unity calls Start later, so they
    /// are already filled in here.
    /// </summary>
    private void Start()
    {
        // Scene objects are looked up by name. If one is missing, Find returns null and the
        // GetComponent call throws.
        system = GameObject.Find("Block Placement").GetComponent<BuildSystem>();
        manager = GameObject.Find("Save Manager").GetComponent<XMLManager>();
        bp = system.gameObject;

        // The remove prompt is a single panel shared by all slots. Its Yes button only gets this
        // slot's Remove while OpenPrompt has it open.
        PromptStorer t_ps = GameObject.Find("Prompt Panel").GetComponent<PromptStorer>();
        prompt = t_ps.removePrompt;
        promptYes = t_ps.removeYes;
        promptNo = t_ps.removeNo;

        cl = GameObject.Find("Custom Handler").GetComponent<CustomLogic>();

        slotBtn.onClick.AddListener(SetBlock);
        // Placement stays off until the slot is loaded from data or applied.
        slotBtn.enabled = false;

        apply.onClick.AddListener(Apply);

        remove.onClick.AddListener(OpenPrompt);

        promptNo.onClick.AddListener(ClosePrompt);

        // Keeps a reference to the manager's list, so Apply and Remove change the same world data
        // other classes read.
        wd = manager.worldList;

        title.text="Custom Slot " + slotNum.ToString();

        /*Byte to image*/

        if (normalByte != null && normalByte.Length > 0)
        {
            // The 2x2 size is replaced by LoadImage with the real image size. Point filtering
            // keeps pixels sharp. At 32 pixels per unit, a 32x32 image, the only size CustomLogic
            // accepts, spans one world unit.
            Texture2D t_texture2D = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            t_texture2D.LoadImage(normalByte);
            t_texture2D.filterMode = FilterMode.Point;
            normal = Sprite.Create(t_texture2D, new Rect(0, 0, t_texture2D.width, t_texture2D.height), new Vector2(0.5f, 0.5f), 32f);

            normal.name = "Custom" + slotNum.ToString();

            // The alternate image is only decoded when a normal image exists. Alternate bytes
            // without normal bytes are ignored.
            if(altByte != null && altByte.Length > 0)
            {
                Texture2D altTexture2D = new Texture2D(2, 2, TextureFormat.RGBA32, false);
                altTexture2D.LoadImage(altByte);
                altTexture2D.filterMode = FilterMode.Point;
                alt = Sprite.Create(altTexture2D, new Rect(0, 0, altTexture2D.width, altTexture2D.height), new Vector2(0.5f, 0.5f), 32f);
                
                alt.name = "Custom" + slotNum.ToString() + "alt";
            }
        }

        // Saved slots keep their stored layer and can no longer change it.
        if (fromData)
        {
            dropdown.interactable = false;
            dropdown.value = layer;
        }

        // Must run after the sprites are built, because it branches on whether they are null.
        DisplayImage();

        adsBtn.onClick.AddListener(cl.WatchAdsClick);

        //Iap
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // One stored purchase value switches the IAP product id. Any other value keeps the id
            // set on the button.
            if(PlayerPrefs.GetString("Purchase") == "ywBy296Kbk")
            {
                iap.productId = "tool_upgrade";
            }

            iap.onPurchaseComplete.AddListener(cl.BuyNowClick);
            iap.onPurchaseFailed.AddListener(cl.Failed);
        }
        else
        {
            // Off mobile, the IAP button is disabled and gets no listeners.
            iap.enabled = false;
        }

        // Decides how an empty (locked) slot explains itself. Above slot 5, the text depends on
        // the stored purchase value. Up to slot 5, desktop slots 3 to 5 get a purchase blocker
        // with a link button, and mobile slots get the ads blocker.
        if (empty)
        {
            if (slotNum > 5)
            {
                string t_purchase = PlayerPrefs.GetString("Purchase");

                // With this value the text changes only above slot 10. With the other value it
                // changes for every slot above 5. Any other value leaves the prefab's text.
                if (t_purchase == "F3yl0LTNHi")
                {
                    if(slotNum > 10)
                    {
                        buyText.text = "Buy the Tools Pro Pack\nto unlock more";
                    }
                }
                else if(t_purchase == "ywBy296Kbk")
                {
                    buyText.text = "Buy the Tools Lite Pack\nto unlock more";
                }
            }
            else
            {
                if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
                {
                    if (slotNum > 2)
                    {
                        buyBlock.SetActive(true);
                        buyBlock.GetComponentInChildren<Button>().onClick.AddListener(PatreonLink);
                        iap.enabled = false;

                        buyText.text = "Join patreon to unlock";
                    }
                }
                else
                {
                    adsBlock.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Opens the external page in the system browser and logs a named analytics event.
    /// </summary>
    private void PatreonLink()
    {
        Application.OpenURL("https://patreon.com/ExampleCreator");

        Analytics.CustomEvent("Patreon Click");
    }

    private void Update()
    {
        // Rewrites the progress text every frame while the counts differ. CustomLogic sets both
        // counts when it creates the slot.
        if(adsDone != adsAmount)
        {
            remainding.text = "Watch ads to unlock\n\n" +adsDone.ToString() + "/" + adsAmount.ToString();
        }
    }

    /// <summary>
    /// Chooses the visible images and the button states. With two images, lockToBlock forces
    /// dropdown index 0. A saved slot only allows removal and placement. A new slot only allows
    /// Apply. Without a normal image, both images show as unavailable and both buttons are off.
    /// </summary>
    private void DisplayImage()
    {
        if (normal != null)
        {
            normalImage.SetActive(true);
            normalImage.GetComponent<Image>().sprite = normal;

            if (alt != null)
            {
                altImage.SetActive(true);
                altImage.GetComponent<Image>().sprite = alt;
                lockToBlock = true;
            }
            else
            {
                lockToBlock = false;
                altUnavailable.SetActive(true);
            }

            if (fromData)
            {
                apply.interactable = false;
                remove.interactable = true;

                slotBtn.enabled = true;
            }
            else
            {
                apply.interactable = true;
                remove.interactable = false;

                slotBtn.enabled = false;

                if (lockToBlock)
                {
                    dropdown.interactable = false;
                    dropdown.value = 0;
                }
                else
                {
                    dropdown.interactable = true;
                }
            }
        }
        else
        {
            normalImage.SetActive(false);
            altImage.SetActive(false);

            normalUnavailable.SetActive(true);
            altUnavailable.SetActive(true);

            apply.interactable = false;
            remove.interactable = false;
        }
    }

    /// <summary>
    /// Builds a fresh Items asset on every click, so BuildSystem always receives the current sprite
    /// and dropdown choice.
    /// </summary>
    private void SetBlock()
    {
        Items item = ScriptableObject.CreateInstance<Items>();
        item.sprite = normal;

        // Index 0 gives Blocks with ZIndex 3, 1 gives Props with 4, 2 gives Backgrounds with 1,
        // and 3 gives Specials with 5. Any other index leaves the asset's default type and ZIndex.
        switch (dropdown.value)
        {
            case 0:
                item.type = ItemType.Blocks;
                item.ZIndex = 3;
                break;
            case 1:
                item.type = ItemType.Props;
                item.ZIndex = 4;
                break;
            case 2:
                item.type = ItemType.Backgrounds;
                item.ZIndex = 1;
                break;
            case 3:
                item.type = ItemType.Specials;
                item.ZIndex = 5;
                break;
        }

        // Same name DestroyAll and Rename search for among BuildSystem's children.
        item.name = "Custom" + slotNum.ToString();

        system.item = item;

        // Picking a slot always clears BuildSystem's remove flag.
        if(system.remove)
        {
            system.remove = false;
        }
    }

    /// <summary>
    /// Stores the current bytes and dropdown index as a new world-data entry. Apply is disabled
    /// right after, so each slot adds only one entry.
    /// </summary>
    private void Apply()
    {
        /*Byte*/
        CustomData t_cd = new CustomData();
        t_cd.name = "Custom" + slotNum.ToString();
        t_cd.normal = normalByte;
        // With no alternate bytes, the entry's alt field keeps its default value.
        if(altByte != null && altByte.Length > 0)
        {
            t_cd.alt = altByte;
        }
        t_cd.type = dropdown.value;

        wd.custom.Add(t_cd);


        slotBtn.enabled = true;
        apply.interactable = false;
        remove.interactable = true;

        // Deletes the imported PNGs so the next Loader scan doesn't list them again as new slots.
        // From then on the images exist only in the world data.
        foreach (string t_s in dir)
        {
            if (File.Exists(t_s))
            {
                File.Delete(t_s);
            }
        }
    }

    /// <summary>
    /// Called from the prompt's Yes button. Clears the sprites, removes the saved entry and its
    /// placed objects, renumbers what remains, then rebuilds the whole slot list.
    /// </summary>
    private void Remove()
    {
        normal = null; alt = null;

        // Switches BuildSystem back to the default soil block, so it doesn't keep this slot's
        // Items asset selected.
        ResetToBase();


        CustomData t_cd = null;
        string t_s = "Custom" + slotNum.ToString();

        // Matches by name. If names repeat, the last match is the one removed.
        foreach(CustomData i_cd in wd.custom)
        {
            if(i_cd.name == t_s)
            {
                t_cd = i_cd;
            }
        }

        if(t_cd != null)
        {
            wd.custom.Remove(t_cd);

            DestroyAll(t_s);

            // Example: entries Custom1, Custom2, Custom3, and Custom2 is removed. Reload renames
            // Custom3 to Custom2 and returns 2. Rename(2) then renames the placed Custom3 objects
            // to Custom2.
            int t_i = cl.Reload();

            if(t_i != 0)
            {
                Rename(t_i);
            }
        }

        // Closing also clears the Yes listeners, so the next OpenPrompt starts fresh.
        ClosePrompt();

        // Rebuilds every slot, including destroying this one, so the numbering on screen matches
        // the renamed data.
        cl.Loader();
    }

    /// <summary>
    /// Shifts placed-object names down by one, starting at 1-based position at. For each i,
    /// children named Custom(i+2) become Custom(i+1). Ascending order means Custom3→2 happens
    /// before Custom4→3, so two numbers never merge. The first transform is BuildSystem's own, so
    /// it is skipped.
    /// </summary>
    private void Rename(int at)
    {
        for(int i = at -1; i < manager.worldList.custom.Count; i++)
        {
            bool t_bool = false;

            foreach(Transform t in system.GetComponentsInChildren<Transform>())
            {
                if(t_bool == false)
                {
                    t_bool = true;
                }
                else
                {
                    if(t.gameObject.name == "Custom" + (i + 2).ToString())
                    {
                        t.gameObject.name = "Custom" + (i + 1).ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The first element from GetComponentsInChildren is the root, so it is skipped. Every
    /// descendant with the exact name is destroyed. By default, inactive children are not returned,
    /// so they are not matched.
    /// </summary>
    private void DestroyAll(string ObjectName)
    {
        Transform[] t_i = bp.GetComponentsInChildren<Transform>();
        bool t_bool = false;

        foreach (Transform t in t_i)
        {
            if (t_bool == false)
            {
                t_bool = true;
            }
            else if (t.gameObject.name == ObjectName)
            {
                Destroy(t.gameObject);
            }
        }
    }

    private void ResetToBase()
    {
        // Loads the default sprite from Resources and gives it the same type and ZIndex as
        // dropdown index 0 in SetBlock.
        Sprite s_default = Resources.Load<Sprite>("Planner/Blocks/Soil Block");

        Items t_base = ScriptableObject.CreateInstance<Items>();

        t_base.name = s_default.name;
        t_base.sprite = s_default;

        t_base.type = ItemType.Blocks;
        t_base.ZIndex = 3;

        system.item = t_base;
    }

    /// <summary>
    /// Attaches this slot's Remove to the shared Yes button. ClosePrompt removes it again.
    /// </summary>
    private void OpenPrompt()
    {
        prompt.SetActive(true);
        promptYes.onClick.AddListener(Remove);
    }

    private void ClosePrompt()
    {
        prompt.SetActive(false);
        promptYes.onClick.RemoveAllListeners();
    }
}
