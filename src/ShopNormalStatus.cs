/*
 * Normal shop part that opens its panel only after the store data arrives. OnWait sends the store
 * list request for all tabs and subscribes OnEnter to ShopDataInited. OnEnter unsubscribes, opens
 * the panel with AddOpen or Open according to _isAddOpen, selects the stored tab and resets it to
 * Variety.
 */
using UnityEngine;

public class ShopNormalStatus : PartBase<ShopNormalStatusType>
{
    
    private ShopNormalPanel _shopNormal;
    private bool _isAddOpen;
    private ShopTabType _ShopTabType = ShopTabType.Variety;

    public ShopNormalStatus() 
    {

    }

    public override void OnWait()
    {
        base.OnWait();
        Singleton<ShopCore>.Instance.SendC2SListStore(ShopTabType.All);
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
            _shopNormal = UIManager.mInstance.AddOpen<ShopNormalPanel>(HudType.ShopNormalPanel, PanelCloseType.None);
        }
        else
        {
            _shopNormal = UIManager.mInstance.Open<ShopNormalPanel>(HudType.ShopNormalPanel, PanelCloseType.None);
        }
        _shopNormal.SelectTabMenu(_ShopTabType);
        // Reset so that an entry without new parameters shows Variety again; _isAddOpen is not
        // reset and keeps its last value.
        _ShopTabType = ShopTabType.Variety;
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
        // A missing or non-bool second argument means Open, and a non-tab first argument keeps the
        // stored tab; an empty array throws.
        if (args.Length > 1 && args[1] is bool)
            _isAddOpen = (bool)args[1];
        else
            _isAddOpen = false;
    }
}
