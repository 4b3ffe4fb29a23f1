/// <summary>
/// OnWait goes straight to OnEnter without loading a level, and OnEnter adds the friends panel.
/// </summary>
public class FriendsStatus:PartBase<FriendsType>
{
    public FriendsStatus()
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

        UIManager.mInstance.AddOpen(HudType.FriendsPanel, PanelCloseType.None);

    }
}
