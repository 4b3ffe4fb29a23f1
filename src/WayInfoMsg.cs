/// <summary>
/// Carries two ints, the MaxBattle count and the CurrentId.
/// </summary>
public struct WayInfoMsg
{
    public int MaxBattle;
    public int CurrentId;
}
