/// <summary>
/// Task state: opens the task panel over the current screen; going to it again while it is open refreshes
/// it.
/// </summary>
public class TaskStatus : PartBase<TaskStatusType>
{
    public TaskStatus()
    {
    }

    public override void OnWait()
    {
        base.OnWait();
        // The panel opens when the task list's reply arrives (TaskCore's InitTaskPanel).
        Messenger.RemoveListener(TaskChannel.Get(TaskMsg.InitTaskPanel), OnEnter);
        Messenger.AddListener(TaskChannel.Get(TaskMsg.InitTaskPanel), OnEnter);
        Messenger.Invoke(ClientNetEvent.C2SListTask.ToString());
    }

    public override void OnEnter()
    {
        base.OnEnter();
        if (UIManager.mInstance.Exist(HudType.TaskPanel))
        {
            UIManager.mInstance.Close(HudType.TaskPanel, PanelCloseType.None);
        }
        UIManager.mInstance.AddOpen(HudType.TaskPanel, PanelCloseType.None);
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
