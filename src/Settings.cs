using UnityEngine;

/// <summary>
/// Extension used for saved wearable files.
/// </summary>
public static class Settings
{
    public static string extension = ".pwt";
}
