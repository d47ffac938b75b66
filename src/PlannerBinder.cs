using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

/// <summary>
/// Lets a planner file (.pwt) be read only into the planner's own types and the lists that hold them:
/// a file naming any other type is refused, so reading it builds nothing else.
/// </summary>
public class PlannerBinder : SerializationBinder
{
    static readonly Type[] allowed = { typeof(WorldData), typeof(BlockList), typeof(BlockEntry), typeof(CustomData), typeof(ItemType),
        typeof(List<BlockEntry>), typeof(List<CustomData>) };

    public override Type BindToType(string assemblyName, string typeName)
    {
        foreach (Type type in allowed)
        {
            if (Name(type.FullName) == Name(typeName))
            {
                return type;
            }
        }

        throw new SerializationException("Not a planner type: " + typeName);
    }

    // Drops the assembly names of type arguments ("List`1[[BlockEntry, Assembly-CSharp, Version=...]]"), so files from other builds still read.
    static string Name(string typeName) => Regex.Replace(typeName, @", [^\[\]]*", "");
}
