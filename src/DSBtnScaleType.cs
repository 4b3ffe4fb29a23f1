/// <summary>
/// Three scaling choices take values 0 to 2 in order, and All is the default.
/// </summary>
public enum DSBtnScaleType
{
    All,
    NoBoundary,
    Boundary,
}
