/// <summary>
/// The values are explicit from 1 to 3 and none is 0, so the default value is unnamed.
/// </summary>
public enum HeroAttrType
{
    power = 1,
    intelligence = 2,
    agile = 3,
}
