/*
 * Reads the planner named by the World Manager from a binary file in the data folder during Awake,
 * then recreates each saved block through BuildSystem.AddBackItem and restores the background from
 * the first entry. Save walks BuildSystem's children, turns every child that has a BlockSystem
 * into a BlockEntry, adds a template image from ToPNG and writes the whole WorldData back to the
 * same path. Load and Save share worldList: Load replaces it, or only its block list, and Save
 * clears and refills that list, so the custom blocks loaded at start are written back unchanged.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Holds the open planner's name and data: loads its .pwt file at start and rebuilds its blocks,
/// and saves the placed blocks, the custom blocks, the ads watched, the background and a thumbnail.
/// </summary>
public class XMLManager : MonoBehaviour
{
    [HideInInspector]
    public string world;

    public WorldData worldList = new WorldData();

    [SerializeField] private BuildSystem system;
    [SerializeField] private BackgroundChanger bgc;
    [SerializeField] private ToPNG toPNG;

    private void Awake()
    {
        // Needs an active object named World Manager that carries a WorldManager; its world value
        // names the file that Load and Save use, so it must be set before Load builds the path.
        world = GameObject.Find("World Manager").GetComponent<WorldManager>().world;

        // Loaded in Awake: CustomLogic lists the world's custom blocks in its own Awake.
        Load();
    }

    private void Load()
    {
        // For a world named Castle this is DataPath() + "/Castle" followed by Settings.extension,
        // which is the same path Save writes to.
        string file = DataPath() + "/" + world + Settings.extension;

        // A missing file means a new planner: worldList stays the empty WorldData created with the
        // field, and nothing is rebuilt.
        if (!File.Exists(file))
        {
            return;
        }

        object data;

        try
        {
            using (FileStream stream = new FileStream(file, FileMode.Open))
            {
                // PlannerBinder is handed to the formatter for reading only. A file that cannot be
                // opened or parsed is logged and leaves worldList empty, so the planner opens
                // blank.
                data = new BinaryFormatter { Binder = new PlannerBinder() }.Deserialize(stream);
            }
        }
        catch (Exception)
        {
            Debug.Log("Could not read " + file);
            return;
        }

        // Old XML planners were converted by the menu into a BlockList.
        if (data is WorldData)
        {
            // A full WorldData replaces worldList, custom blocks included, so LoadSprite can find
            // their images.
            worldList = (WorldData)data;
        }
        else if (data is BlockList)
        {
            // A BlockList carries block entries only, so worldList.custom stays empty. Data of any
            // other type leaves worldList as it was, and Rebuild then places nothing.
            worldList.list = ((BlockList)data).list;
        }

        Rebuild(worldList);
    }

    private void Rebuild(WorldData data)
    {
        foreach (BlockEntry entry in data.list)
        {
            // Each entry gets a fresh Items instance rather than a shared asset, carrying the
            // saved name, type, ZIndex and sprite.
            Items item = ScriptableObject.CreateInstance<Items>();
            item.name = entry.name;
            item.type = entry.type;
            item.ZIndex = entry.zIndex;
            item.sprite = LoadSprite(entry);

            system.AddBackItem(item, new Vector3(entry.x, entry.y, entry.z));
        }

        // Save writes the same bgc.current into every entry, so the first entry is enough. The
        // index is checked against bgc.buttons, so a saved value past the list leaves the
        // background as it is, and an empty planner never changes it.
        if (data.list.Count > 0 && data.list[0].bg < bgc.buttons.Count)
        {
            bgc.Change(data.list[0].bg);
            bgc.ChangeInteract(bgc.buttons[data.list[0].bg]);
        }
    }

    // A variant's sprite lives in Planner/Switch/; a custom block's comes from its saved image.
    private Sprite LoadSprite(BlockEntry entry)
    {
        // Custom blocks are matched by block name before any Resources lookup, so a custom block
        // named like a built-in one shows its saved image. LoadImage replaces the 2x2 placeholder
        // size with the decoded one, and the sprite uses 32 pixels per unit and a centred pivot.
        foreach (CustomData custom in worldList.custom)
        {
            if (custom.name == entry.name)
            {
                Texture2D texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
                texture.LoadImage(custom.normal);
                texture.filterMode = FilterMode.Point;
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 32);
                sprite.name = entry.name;
                return sprite;
            }
        }

        // The lookup order is the type folder by sprite name, then Planner/Switch by sprite name,
        // then the type folder by block name. The result is null if none of the three exists.
        Sprite s = Resources.Load<Sprite>("Planner/" + entry.type.ToString() + "/" + entry.sprite);

        if (s == null)
        {
            s = Resources.Load<Sprite>("Planner/Switch/" + entry.sprite);
        }

        if (s == null)
        {
            s = Resources.Load<Sprite>("Planner/" + entry.type.ToString() + "/" + entry.name);
        }

        return s;
    }

    public void Save()
    {
        // Cleared first, so blocks removed since the last save drop out and repeated saves do not
        // add duplicates.
        worldList.list.Clear();

        foreach (Transform child in system.transform)
        {
            BlockSystem block = child.GetComponent<BlockSystem>();

            // Children without a BlockSystem are not saved.
            if (block == null)
            {
                continue;
            }

            BlockEntry entry = new BlockEntry();
            entry.name = child.name;
            // The sprite's name is stored when there is one, otherwise the item's name. This is
            // the value LoadSprite's first two lookups use.
            entry.sprite = block.item.sprite != null ? block.item.sprite.name : block.item.name;
            entry.type = block.item.type;
            entry.zIndex = block.item.ZIndex;
            entry.x = child.position.x;
            entry.y = child.position.y;
            entry.z = child.position.z;
            entry.bg = bgc.current;

            worldList.list.Add(entry);
        }

        // The thumbnail is taken at the moment of saving, after the block list is rebuilt.
        worldList.tempImg = toPNG.CreateTemplate();

        // Creating a folder that already exists does nothing, so only the first save actually
        // makes it.
        Directory.CreateDirectory(DataPath());

        // FileMode.Create overwrites any earlier file of the same world.
        using (FileStream stream = new FileStream(DataPath() + "/" + world + Settings.extension, FileMode.Create))
        {
            new BinaryFormatter().Serialize(stream, worldList);
        }
    }

    // The same folder the main menu lists planners from.
    private string DataPath()
    {
        // Mobile builds keep planners under persistentDataPath. Every other platform uses a PW
        // Tools Data folder in the user's Documents.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Application.persistentDataPath + "/PW Tools Data";
        }

        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/PW Tools Data");
    }
}
