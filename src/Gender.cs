/// <summary>
/// The values are explicit from 0 to 2, and UNKNOW is 0, so an unset field reads as unknown.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2
}
