/// <summary>
/// Singleton holding a battle type, a stage id and confirm and back callbacks.
/// </summary>
public class BattleInfoPreviewCore : Singleton<BattleInfoPreviewCore>
{
    public BattleType BattleType;

    /**
     * BattleType.Normal, BattleType.Elite 关卡Id
     * */
    public int StageId;

    public Callback OnConfirmHandler;
    public Callback OnBackHandler;
}
