/// <summary>
/// Battle outcomes Win, Fail and Tie; Win is zero and thus the default.
/// </summary>
public enum BattleResultType
{
    Win,
    Fail,
    Tie
}
