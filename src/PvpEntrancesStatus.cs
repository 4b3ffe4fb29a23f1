/*
 * Secret main panel part: OnWait opens the panel through UIManager.Open, while OnEnter adds the
 * same panel through AddOpen. OnWait does not call OnEnter itself.
 */
using game.module.battle;

public class PvpEntrancesStatus : PartBase<PvpEntrancesType>
{
    
    public PvpEntrancesStatus()
    {
        
    }
    
    public override void OnWait()
    {
        base.OnWait();
        SecretMainPanel script = UIManager.mInstance.Open<SecretMainPanel>(HudType.SecretMainPanel, PanelCloseType.None);
		
    }

    public override void OnEnter()
    {
        base.OnEnter();
		UIManager.mInstance.AddOpen(HudType.SecretMainPanel, PanelCloseType.None);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void Update()
    {
        base.Update();
    }
    
}
