/*
 * General-activity part: OnWait enters at once when the activity core already holds items.
 * Otherwise it requests the activity list and enters from the reply handler, which unsubscribes
 * itself first so that a single reply opens the panel once.
 */
using game.module.activity;

public class OperationalActivityGrenaralStatus : PartBase<OperationalActivityGrenaralStatus>
{
    public OperationalActivityGrenaralStatus() 
    {

    }

    public override void OnWait()
    {
        base.OnWait();
		if(Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count>0)
			OnEnter();
		else
		{
			// Removing first keeps one subscription if OnWait runs again before the reply arrives.
			Messenger<S2CActivityList>.RemoveListener(OperationalActivityChannel.Get(16002.ToString()), OnReceiveS2CActivityListHandler);
			Messenger<S2CActivityList>.AddListener(OperationalActivityChannel.Get(16002.ToString()), OnReceiveS2CActivityListHandler);

			C2SActivityList data = new C2SActivityList();
			Messenger<C2SActivityList>.Invoke(ClientNetEvent.C2SActivityList.ToString(), data);
		}
    }

	void OnReceiveS2CActivityListHandler(object obj)
	{
		S2CActivityList data = obj as S2CActivityList;
		Messenger<S2CActivityList>.RemoveListener(OperationalActivityChannel.Get(16002.ToString()), OnReceiveS2CActivityListHandler);

		OnEnter();
	}
	
    public override void OnEnter()
    {
        base.OnEnter();
        UIManager.mInstance.AddOpen(HudType.Prefab_OperationalActivityGrenaralPanel, PanelCloseType.None);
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
