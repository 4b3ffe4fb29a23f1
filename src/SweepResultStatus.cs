/// <summary>
/// Sweep result state: opens the sweep result panel over the battle summary, which shows the rewards when
/// the sweep's answer arrives and closes itself.
/// </summary>
public class SweepResultStatus : PartBase<SweepResultStatusType>
{
    public SweepResultStatus()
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
        UIManager.mInstance.AddOpen(HudType.SweepResultPanel, PanelCloseType.None);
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
