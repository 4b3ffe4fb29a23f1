/// <summary>
/// Quartermaster shop part with its own list request and panel. OnWait requests the quartermaster
/// list and waits for ShopDataInited to call OnEnter, which unsubscribes, opens the panel, selects
/// the stored tab and resets it to Arena.
/// </summary>
public class ShopQuartermasterStatus : PartBase<ShopQuartermasterStatusType>
{
    private ShopQuartermasterPanel _shopQuartermasterNormal;
    private bool _isAddOpen;
    private ShopTabType _ShopTabType = ShopTabType.Arena;
    public ShopQuartermasterStatus()
    {

    }

    public override void OnWait()
    {
        base.OnWait();
        Singleton<ShopCore>.Instance.SendC2SListQuartermaster(ShopTabType.All);
        // Removing first leaves one subscription even when OnWait repeats.
        Messenger.RemoveListener(ShopChannel.Get("ShopDataInited"), OnEnter);
        Messenger.AddListener(ShopChannel.Get("ShopDataInited"), OnEnter);
    }

    public override void OnEnter()
    {
        base.OnEnter();
        Messenger.RemoveListener(ShopChannel.Get("ShopDataInited"), OnEnter);
        if (_isAddOpen)
        {
            _shopQuartermasterNormal = UIManager.mInstance.AddOpen<ShopQuartermasterPanel>(HudType.ShopQuartermasterPanel, PanelCloseType.None);
        }
        else
        {
            _shopQuartermasterNormal = UIManager.mInstance.Open<ShopQuartermasterPanel>(HudType.ShopQuartermasterPanel, PanelCloseType.None);
        }
        _shopQuartermasterNormal.SelectTabMenu(_ShopTabType);
        // Resetting to Arena means an entry without new parameters shows the arena tab.
        _ShopTabType = ShopTabType.Arena;
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnExit()
    {
        base.OnExit();
        Messenger.RemoveListener(ShopChannel.Get("ShopDataInited"), OnEnter);
    }

    public override void SetParams(params object[] args)
    {
        base.SetParams(args);
        if (args[0] is ShopTabType)
        {
            _ShopTabType = (ShopTabType)args[0];
        }
        // Here a missing or non-bool second argument means AddOpen, although before any SetParams
        // call the field's default of false means Open.
        if (args.Length > 1 && args[1] is bool)
            _isAddOpen = (bool)args[1];
        else
            _isAddOpen = true;
    }
}
