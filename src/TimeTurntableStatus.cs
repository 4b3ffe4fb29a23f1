using game.module.question;

/// <summary>
/// Turntable (summon) state: opens the turntable panel and asks the server for the wheels' timers and free
/// counts, which TimeTurntableCore passes on to the panel.
/// </summary>
public class TimeTurntableStatus : PartBase<TimeTurntableType>
{
    public TimeTurntableStatus()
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
        UIManager.mInstance.Open(HudType.TimeTurntablePanel, PanelCloseType.None);
        Messenger<C2SOpenBoxPanel>.Invoke(ClientNetEvent.C2SOpenBoxPanel.ToString(), new C2SOpenBoxPanel());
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
