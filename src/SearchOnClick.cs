/*
 * Makes a search result button select its item. On click it looks up the inventory slot whose name
 * equals this object's name, and stores that slot's item on the build system that SearchHandler
 * assigned to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchOnClick : MonoBehaviour
{
    private Button btn;

    [HideInInspector]
    public BuildSystem sys;

    [HideInInspector]
    public BlockMenu bm;

    [SerializeField]
    private Inventory invBlocks;

    [SerializeField]
    private Inventory invProps;

    [SerializeField]
    private Inventory invBackgrounds;

    [SerializeField]
    private Inventory invSpecials;

    [SerializeField]
    private Inventory invWires;

    // Start is called before the first frame update
    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(ChangeBlock);
    }

    void ChangeBlock()
    {
        sys.item = FindItem();
    }

    /// <summary>
    /// Searches blocks, props, backgrounds, specials and wires in that order, so the first
    /// inventory holding a matching name wins. With no match it returns null, which the click still
    /// stores as the selected item.
    /// </summary>
    Items FindItem()
    {
        foreach (InventorySlot slot in invBlocks.Container)
        {
            if (slot.name == name)
            {
                return slot.item;
            }
        }

        foreach (InventorySlot slot in invProps.Container)
        {
            if (slot.name == name)
            {
                return slot.item;
            }
        }

        foreach (InventorySlot slot in invBackgrounds.Container)
        {
            if (slot.name == name)
            {
                return slot.item;
            }
        }

        foreach (InventorySlot slot in invSpecials.Container)
        {
            if (slot.name == name)
            {
                return slot.item;
            }
        }

        foreach (InventorySlot slot in invWires.Container)
        {
            if (slot.name == name)
            {
                return slot.item;
            }
        }

        return null;
    }
}
