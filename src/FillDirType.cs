/// <summary>
/// There are two fill axes: Horizontal is 0 and the default, and Vertical is 1.
/// </summary>
public enum FillDirType
{
    Horizontal,
    Vertical,
}
