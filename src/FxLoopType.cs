/// <summary>
/// None is 0 and Loop is 1, so a zeroed field means None.
/// </summary>
public enum FxLoopType
{
    None,
    Loop,
}
