/// <summary>
/// One entry of an inventory: the item and the name its slot is shown and searched by.
/// </summary>
[System.Serializable]
public class InventorySlot
{
    public string name;
    public Items item;

    public InventorySlot(string name, Items item)
    {
        this.name = name;
        this.item = item;
    }
}
