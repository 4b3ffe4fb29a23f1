/// <summary>
/// World map state: opens the world map panel, from which a map opens the stage map.
/// </summary>
public class WorldMapStatus : PartBase<WorldMapStatusType>
{
    public WorldMapStatus()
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
        UIManager.mInstance.Open(HudType.WorldMapPanel, PanelCloseType.None);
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
