/// <summary>
/// Kinds of cover: none, vertical left, vertical right, or horizontal.
/// </summary>
public enum HidingPlaceType
{
    none,
    VerticalLeft,
    VerticalRight,
    Horizontal
}
