using UnityEngine;

/// <summary>
/// The planner's rebindable keys. The defaults leave alone the keys other handlers already read
/// (s, n, Space, the digits, Ctrl+Z and Ctrl+Y).
/// </summary>
[System.Serializable]
public class Hotkeys
{
    public static Hotkeys hotkeys = new Hotkeys();

    public KeyCode alt1 = KeyCode.Q;
    public KeyCode alt2 = KeyCode.W;
    public KeyCode alt3 = KeyCode.E;
    public KeyCode alt4 = KeyCode.T;
    public KeyCode alt5 = KeyCode.I;
    public KeyCode alt6 = KeyCode.O;
    public KeyCode undo = KeyCode.U;
    public KeyCode redo = KeyCode.R;
    public KeyCode zoomIn = KeyCode.Equals;
    public KeyCode zoomOut = KeyCode.Minus;
    public KeyCode moveLeft = KeyCode.LeftArrow;
    public KeyCode moveRight = KeyCode.RightArrow;
    public KeyCode moveUp = KeyCode.UpArrow;
    public KeyCode moveDown = KeyCode.DownArrow;
}
