/*
 * Drives one item button in the planner palette. At start it finds the slot whose name matches
 * this object's name, shows that slot's sprite, and gets the build system from the object named
 * Block Placement. Clicking selects the item and leaves remove mode, and each frame the button
 * stays disabled while its item is the selected one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotsHandler : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Button button;
    private Items thisItem;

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

    private BuildSystem system;

    private void Start()
    {
        // Needs a slot with the same name as this object; otherwise thisItem is null and reading
        // its sprite on the next line throws.
        thisItem = ItemSearcher();
        icon.sprite = thisItem.sprite;
        system = GameObject.Find("Block Placement").GetComponent<BuildSystem>();
        button.onClick.AddListener(SetBlock);
    }

    Items ItemSearcher()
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

    void SetBlock()
    {
        system.item = thisItem;

        if (system.remove)
            system.remove = false;
    }

    private void Update()
    {
        if (system.item == thisItem)
        {
            if (button.interactable)
                button.interactable = false;
        }
        else if (!button.interactable)
        {
            button.interactable = true;

            // Runs when the selection moves away from this item. SwitchHandler writes a chosen
            // variant sprite onto the shared item object, so this puts the icon's base sprite
            // back.
            if (icon.sprite != thisItem.sprite)
            {
                thisItem.sprite = icon.sprite;
            }
        }
    }
}
