/// <summary>
/// Auto is 0, the value a ClickStatus field holds until it is assigned.
/// </summary>
public enum ClickStatus
{
    /// <summary>
    /// any
    /// </summary>
    Auto,
    /// <summary>
    /// can click
    /// </summary>
    CanClick,
    /// <summary>
    /// stop
    /// </summary>
    StopClick
}
