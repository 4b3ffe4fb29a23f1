/// <summary>
/// None is 0 and so is the default value. PopOther is 1.
/// </summary>
public enum weaponType
{
    None = 0,

    PopOther     = 1,
        
}
