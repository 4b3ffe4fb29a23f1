/// <summary>
/// Holds only NULL, whose value 0 is also the enum's default.
/// </summary>
public enum WorldMapStatusType
{
    NULL,
}
