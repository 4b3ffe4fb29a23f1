/// <summary>
/// The item table's quality column; CFTools.ItemQualityColor gives each its frame colour.
/// </summary>
public enum ItemQualityType
{
    None,
    White,
    Green,
    Blue,
    Purple,
    Orange,
    Red,
}
