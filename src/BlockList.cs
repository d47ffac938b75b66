using System;
using System.Collections.Generic;

/// <summary>
/// The blocks of an old XML planner, and of the .pwt file it is converted to.
/// </summary>
[Serializable]
public class BlockList
{
    public List<BlockEntry> list = new List<BlockEntry>();
}
