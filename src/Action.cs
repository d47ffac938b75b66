using UnityEngine;

/// <summary>
/// One placed or removed item, kept for undo and redo.
/// </summary>
public class Action
{
    public Items Item;
    public Vector3 Location;
    public bool Remove;
    public bool Add;

    public Action(Items item, Vector3 location, bool remove, bool add)
    {
        Item = item;
        Location = location;
        Remove = remove;
        Add = add;
    }
}
