using UnityEngine;

public static class Utilities
{
    /// <summary>
    /// True while the device has a network it can reach the internet through.
    /// </summary>
    public static bool CheckForInternetConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
