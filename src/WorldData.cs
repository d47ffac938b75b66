using System;
using System.Collections.Generic;

/// <summary>
/// What a planner file (.pwt) holds: its blocks, its custom blocks, the ads watched and a thumbnail.
/// </summary>
[Serializable]
public class WorldData
{
    public List<BlockEntry> list = new List<BlockEntry>();
    public List<CustomData> custom = new List<CustomData>();
    public int adsWatched;
    public byte[] tempImg;
}
