using System;
using UnityEngine;

/// <summary>
/// One placed block as it is saved.
/// </summary>
[Serializable]
public class BlockEntry
{
    public string name;
    public string sprite;
    public ItemType type;
    public int zIndex;
    public float x, y, z;
    public int bg;

    // Only old XML planners hold the position as a vector.
    [NonSerialized]
    public Vector3 pos;
}
