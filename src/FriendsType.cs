/// <summary>
/// It has a single member, None, with value 0, the same as an unset field.
/// </summary>
public enum FriendsType
{
    None,
}
