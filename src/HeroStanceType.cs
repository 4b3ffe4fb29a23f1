/// <summary>
/// None is 0, followed by Front, Middle and Back as 1 to 3.
/// </summary>
public enum HeroStanceType
{
    None,
    Front,
    Middle,
    Back,
}
