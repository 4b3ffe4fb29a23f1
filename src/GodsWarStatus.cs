/*
 * Each GodsWar part type has its own instance, which opens the panel chosen by SetParams and
 * defaults to the main panel. hudtype is never reset, so a later entry without parameters reopens
 * the last panel set.
 */
using game.module.battle;

public class GodsWarStatus : PartBase<GodsWarType>
{

    HudType hudtype = HudType.GodsWarMainPanel;

    public GodsWarStatus()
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

        // The main panel is not opened here; instead a C2SCraftViewPanel request goes out through
        // the Messenger.
        if (hudtype == HudType.GodsWarMainPanel)
        {
            C2SCraftViewPanel cSelectHero = new C2SCraftViewPanel();
            Messenger<C2SCraftViewPanel>.Invoke(ClientNetEvent.C2SCraftViewPanel.ToString(), cSelectHero);
        }
        else
        {
            UIManager.mInstance.Open(hudtype, PanelCloseType.None);
        }

    }
    public override void OnExit()
    {
        base.OnExit();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void SetParams(params object[] args)
    {
        base.SetParams(args);
        // args[0] is unboxed as an int and then cast to HudType.
        hudtype = (HudType)(int)args[0];
    }
}
