/// <summary>
/// Stage map state: opens the stage map panel of the map chosen on the world map.
/// </summary>
public class StageMapStatus : PartBase<StageMapStatusType>
{
    public StageMapStatus()
    {
    }

    public override void OnWait()
    {
        base.OnWait();
        OnEnter();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        UIManager.mInstance.Open(HudType.StageMapPanel, PanelCloseType.None);
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
