/*
 * Keeps undo and redo stacks of ActionTracker records and replays their actions through the
 * BuildSystem on the "Block Placement" object, which Start looks up. AddData fills the newest undo
 * record and clears redo. ActionUndo and ActionRedo are fired from Update by keys: each pops a
 * record, applies its actions backward or forward, and pushes it onto the other stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class UndoRedo : MonoBehaviour
{
    [SerializeField]
    private List<ActionTracker> undoTracker = new List<ActionTracker>();
    [SerializeField]
    private List<ActionTracker> redoTracker = new List<ActionTracker>();

    private int LastUndoIndex { get { return undoTracker.Count - 1; } }
    private int LastRedoIndex { get { return redoTracker.Count - 1; } }
    private int maxStorage = 10;

    public bool UndoEmpty { get { return undoTracker.Count == 0; } }
    public bool RedoEmpty { get { return redoTracker.Count == 0; } }

    private BuildSystem bs;

    public void Start()
    {
        bs = GameObject.Find("Block Placement").GetComponent<BuildSystem>();
    }

    public void Update()
    {
        // Because && binds tighter than ||, this fires on LeftControl+Z or on the configured undo
        // key alone.
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(Hotkeys.hotkeys.undo))
        {
            ActionUndo();
        }

        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(Hotkeys.hotkeys.redo))
        {
            ActionRedo();
        }
    }

    /// <summary>
    /// Moves the newest record from undo to redo without applying any of its actions to the build;
    /// ActionUndo is the variant that reverts them.
    /// </summary>
    public void Undo()
    {
        if (undoTracker.Count == 0)
            return;

        ActionTracker a = undoTracker[LastUndoIndex];

        undoTracker.Remove(a);

        redoTracker.Add(a);
    }

    public void Redo()
    {
        if (redoTracker.Count == 0)
            return;

        ActionTracker a = redoTracker[LastRedoIndex];

        redoTracker.Remove(a);

        undoTracker.Add(a);
    }

    /// <summary>
    /// With brush true every call starts a fresh record, so one undo reverts exactly this batch;
    /// otherwise actions join the newest record until it reports full.
    /// </summary>
    public void AddData(List<Action> action, bool brush = false)
    {
        if (LastUndoIndex < 0)
        {
            undoTracker.Add(new ActionTracker());
        }

        if (brush)
        {
            undoTracker.Add(new ActionTracker());
        }

        if (undoTracker[LastUndoIndex].IsFull)
        {
            undoTracker.Add(new ActionTracker());
            // Trimming happens only here: with maxStorage 10, an eleventh record gives
            // LastUndoIndex 10, so the oldest record at index 0 is dropped and ten remain.
            SizeChecker();
        }

        ActionTracker a = undoTracker[LastUndoIndex];

        //Track actions
        foreach (Action act in action)
        {
            a.Add(act);
        }

        redoTracker.Clear();
    }

    private void SizeChecker()
    {
        if (LastUndoIndex >= maxStorage)
        {
            undoTracker.RemoveAt(0);
        }
    }

    public void ActionUndo()
    {
        if (undoTracker.Count == 0)
            return;
        ActionTracker rec = undoTracker[undoTracker.Count - 1];

        List<Action> act = rec.Actions;

        undoTracker.RemoveAt(undoTracker.Count - 1);

        // A record with no actions is popped but not pushed to redo, so it just disappears.
        if (act != null && act.Count > 0)
        {
            // The actions are reverted last first, so a later action on the same location is
            // undone before an earlier one.
            for (int i = act.Count - 1; i >= 0; i--)
            {
                Action a = act[i];

                if (a == null)
                {
                    return;
                }

                // An added item is undone by removing it, and a removed item by adding it back at
                // its location.
                if (a.Add)
                {
                    bs.RemoveBackItem(a.Item, a.Location);
                }
                else if (a.Remove)
                {
                    bs.AddBackItem(a.Item, a.Location);
                }
            }

            redoTracker.Add(rec);
        }
    }

    public void ActionRedo()
    {
        if (redoTracker.Count == 0)
            return;

        ActionTracker rec = redoTracker[redoTracker.Count - 1];

        List<Action> act = rec.Actions;

        redoTracker.RemoveAt(redoTracker.Count - 1);

        if (act != null && act.Count > 0)
        {
            // Redo replays in the original order, mirroring the reverse walk in ActionUndo.
            foreach (Action a in act)
            {
                if (a == null)
                {
                    return;
                }

                if (a.Add)
                {
                    bs.AddBackItem(a.Item, a.Location);
                }
                else if (a.Remove)
                {
                    bs.RemoveBackItem(a.Item, a.Location);
                }
            }
            undoTracker.Add(rec);
        }
    }

}
