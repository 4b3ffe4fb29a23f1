/// <summary>
/// Tower map state: entered once TowerMapCore has the tower's floors; opens the tower map panel unless the
/// tower scene's camera move has opened it already.
/// </summary>
public class TowerMapStatus : PartBase<TowerStatusType>
{
    public TowerMapStatus()
    {
    }

    public override void OnWait()
    {
        base.OnWait();
        // The floors are asked for here; their arrival enters the state.
        Messenger.RemoveListener(TowerChannel.Get("UpdateTowerData"), OnEnter);
        Messenger.AddListener(TowerChannel.Get("UpdateTowerData"), OnEnter);
        Singleton<TowerMapCore>.Instance.SendC2SOpenTowerMsg();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        if (!UIManager.mInstance.Exist(HudType.TowerMapPanel))
        {
            UIManager.mInstance.Open(HudType.TowerMapPanel, PanelCloseType.None);
        }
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
