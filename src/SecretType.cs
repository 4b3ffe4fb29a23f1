/// <summary>
/// Match states of SecretCore.m_pMatchType under the names GameManager uses.
/// </summary>
public class SecretType
{
    /// <summary>
    /// No match is running, so no match time is counted.
    /// </summary>
    public const MatchType MatchTypeNone = MatchType.None;
}
