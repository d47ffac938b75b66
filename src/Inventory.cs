using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items of one kind that the block menu shows.
/// </summary>
public class Inventory : ScriptableObject
{
    public List<InventorySlot> Container = new List<InventorySlot>();
}
