using UnityEngine;

/// <summary>
/// One planner item: its sprite, its kind and its sorting order. The item's name is the object name.
/// </summary>
public class Items : ScriptableObject
{
    public Sprite sprite;
    public ItemType type;
    public int ZIndex;
}
