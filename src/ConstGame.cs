/// <summary>
/// Scene ids of LongExistManager (set before the dynamicLoad scene is loaded) that the battle code
/// tells apart.
/// </summary>
public class ConstGame
{
    /// <summary>
    /// 多人PVP (PvpSceneStatus)
    /// </summary>
    public const int PVP_ID = 107;
    /// <summary>
    /// 工艺/对战场景 (CraftStatus)
    /// </summary>
    public const int CRAFT_ID = 108;
}
