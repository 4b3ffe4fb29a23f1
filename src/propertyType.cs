/// <summary>
/// Four values, from land at 1 to fire at 4. None is 0, so default(propertyType) matches no member.
/// </summary>
public enum propertyType
{
    land = 1,
    water = 2,
    wind = 3,
    fire = 4    
}
