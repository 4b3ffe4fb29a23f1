/// <summary>
/// None, Physic and Magic map to 0, 1 and 2, so a zeroed field reads as None.
/// </summary>
public enum DetectType
{
    None,
    Physic,
    Magic,
}
