using UnityEngine;

/// <summary>
/// Gives the screen's safe area (the part not under a notch) to the scripts that lay out the UI.
/// </summary>
public class SafeArea : MonoBehaviour
{
    public static SafeArea ins;

    private void Awake()
    {
        ins = this;
    }

    public Rect GetSafeArea()
    {
        return Screen.safeArea;
    }
}
