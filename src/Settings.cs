using UnityEngine;

/// <summary>
/// Extension used for saved planner files.
/// </summary>
public static class Settings
{
    public static string extension = ".pwt";
}
