/// <summary>
/// Messages of CommonTip.ChangeData that the arena uses.
/// </summary>
public class TipType
{
    /// <summary>
    /// sy_jjc_58: the defence team has no hero.
    /// </summary>
    public const int Model_Hero = 6;
}
