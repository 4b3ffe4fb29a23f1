
/// <summary>
/// OnWait goes straight to OnEnter without loading a level, and OnEnter adds the character panel.
/// </summary>
public class HomeStatus : PartBase<HomeType>
{
    
    public HomeStatus()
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

        UIManager.mInstance.AddOpen(HudType.CharacterPanel, PanelCloseType.None);

    }
}
