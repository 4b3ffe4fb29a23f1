/// <summary>
/// OnWait goes straight to OnEnter without loading a level, and OnEnter adds the first-recharge
/// panel with close type None.
/// </summary>
public class FirstRecharge:PartBase<FirstRechargeType>
{
    public FirstRecharge()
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

        UIManager.mInstance.AddOpen(HudType.FirstRechargePanel, PanelCloseType.None);
    }
}
