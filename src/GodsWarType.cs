/// <summary>
/// Null is the only member, with value 0, the default of any such field.
/// </summary>
public enum GodsWarType
{
    Null,
}
