using System.Collections.Generic;

/// <summary>
/// One undo step: the actions done together, up to a fixed number.
/// </summary>
public class ActionTracker
{
    public const int Capacity = 1;

    public List<Action> Actions = new List<Action>();

    public bool IsFull
    {
        get { return Actions.Count >= Capacity; }
    }

    public void Add(Action action)
    {
        Actions.Add(action);
    }
}
