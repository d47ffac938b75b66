using UnityEngine;

/// <summary>
/// Fills the block menu with one slot per inventory entry of the chosen kind: 0 blocks, 1 props,
/// 2 backgrounds, 3 specials, 4 wires, 5 orbs. Kind 6 shows the custom blocks' holder instead.
/// </summary>
public class InvDisplay : MonoBehaviour
{
    [SerializeField] private Inventory invBlocks, invProps, invBackgrounds, invSpecials, invWires, invOrbs;

    [SerializeField] private GameObject slotPrefab;

    // Where the slots go, and the custom holder that takes its place for the customs kind.
    [SerializeField] private Transform slotHolder;
    [SerializeField] private GameObject customHolder;

    public void ChangeType(int type)
    {
        foreach (Transform child in slotHolder)
        {
            Destroy(child.gameObject);
        }

        bool custom = type == 6;
        slotHolder.gameObject.SetActive(!custom);
        customHolder.SetActive(custom);

        if (custom)
        {
            return;
        }

        Inventory[] inventories = { invBlocks, invProps, invBackgrounds, invSpecials, invWires, invOrbs };

        // SlotsHandler finds its item by the slot's name.
        foreach (InventorySlot slot in inventories[type].Container)
        {
            GameObject obj = Instantiate(slotPrefab, slotHolder);
            obj.name = slot.name;
        }
    }
}
