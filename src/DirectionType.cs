/// <summary>
/// None is 0, so an unset field reads as neither Front nor Behind.
/// </summary>
public enum DirectionType
{
    None,
    Front,
    Behind,
}
