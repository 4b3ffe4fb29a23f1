using game.module.question;

/// <summary>
/// Turntable (summon) state: opens the turntable panel and asks the server for the wheels' timers and free
/// counts, which TimeTurntableCore passes on to the panel; once they are in, the wheel's 3D scene
/// (TimeTurntableScene, whose ball titles read them) loads over the town.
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
        Messenger.AddListener(TimeTurntableChannel.Get("UpdateData"), LoadScene);
        Messenger<C2SOpenBoxPanel>.Invoke(ClientNetEvent.C2SOpenBoxPanel.ToString(), new C2SOpenBoxPanel());
    }

    private void LoadScene()
    {
        Messenger.RemoveListener(TimeTurntableChannel.Get("UpdateData"), LoadScene);
        if (UnityEngine.Object.FindObjectOfType(typeof(TimeTurntableScene)) == null)
        {
            ApplicationHelper.LoadLevelAdditive("TimeTurntable");
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnExit()
    {
        base.OnExit();
        Messenger.RemoveListener(TimeTurntableChannel.Get("UpdateData"), LoadScene);
    }
}
