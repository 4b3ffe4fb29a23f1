/// <summary>
/// CloseAll is 0, so an unset value means CloseAll rather than Coexist.
/// </summary>
public enum ExistType
{
    /// <summary>
    /// Closed all
    /// </summary>
    CloseAll,
    /// <summary>
    /// Coexist
    /// </summary>
    Coexist,
    
}
