/// <summary>
/// None, HasNode and NoNode are 0, 1 and 2, and None is the default.
/// </summary>
public enum HeChengType
{
    None,
    HasNode,
    NoNode,
}
