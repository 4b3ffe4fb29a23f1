/// <summary>
/// Alchemy part opened on the rune fusion tab: OnWait enters at once, and OnEnter adds the alchemy
/// panel and passes the furnace type, cast to int, as the tab index.
/// </summary>
public class RuneFusionStatus : PartBase<RuneFusionStatus>
{
    FurnaceType _FurnaceType;

    public RuneFusionStatus() 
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
        UIManager.mInstance.AddOpen<AlchemyPanel>(HudType.AlchemyPanel, PanelCloseType.None);
        // Set just before the check, so RuneFusion is selected whatever SetParams stored.
        _FurnaceType = FurnaceType.RuneFusion;
        if (_FurnaceType != FurnaceType.None)
            AlchemyPanel.Instance.SetSelectedTabMenuHandler((int)_FurnaceType);
    }

    public override void SetParams(params object[] args)
    {
        base.SetParams(args);
        if (args[0] is FurnaceType)
            _FurnaceType = (FurnaceType)args[0];
    }
}
