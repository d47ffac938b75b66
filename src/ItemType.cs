/// <summary>
/// The kinds of planner items, in the order of the custom block dropdown and the block menu's type numbers.
/// The names are also the folders under Resources/Planner/.
/// </summary>
public enum ItemType
{
    Blocks,
    Props,
    Backgrounds,
    Specials,
    Wires
}
