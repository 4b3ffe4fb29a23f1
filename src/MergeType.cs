/// <summary>
/// None, Add and Remove are 0, 1 and 2, and None is the default.
/// </summary>
public enum MergeType
{
    None,
    Add,
    Remove,
}
