/// <summary>
/// Five directions take values 0 to 4, and Up, not Center, is the zero default.
/// </summary>
public enum DirType
{
    Up,
    Down,
    Center,
    Left,
    Right,
}
