/*
 * Shows one shop cell. ChangeData binds a StoreItemMsg and shop type and fills in the item box,
 * name, currency icon, discounted price and purchased marker. A click on the cell or its item box
 * runs the purchase checks and then hands the cell to the owner through OnBuyHandler. If the
 * activity discount changed since it was last read, the cell instead asks the owner through
 * OnResfreshShopDiscountHandler to refresh. The price colour follows the player's balance through
 * a PlayerDataChanged listener held while the cell is enabled.
 */
using game.module.question;
using game.module.store;
using UnityEngine;

public class ShopQuartermasterGrid : MonoBehaviour
{
    public UILabel Lab_Name;
    public UILabel Lab_Money;
    public UISprite Spr_Money;
    public Transform Obj_Purchased;
    public UILabel Lab_SoldOut;
    public UILabel Lab_SoldOutBg;
    public GameObject Obj_Discount;
    public UILabel Lab_Discount;

    public Callback<ShopQuartermasterGrid> OnBuyHandler;
    public Callback OnResfreshShopDiscountHandler;

    /// <summary>
    /// Percent of item_cost that is charged, read from OperationalActivityCore; 100 means no
    /// discount.
    /// </summary>
    int _Discount;
    ItemBox _ItemBox;
    ItemsModel _moneyItem;
    ProtoItemInfo _protoItemInfo;
    StoreItemMsg _storeItemMsg;
    int _storeType;
    /// <summary>
    /// True only while the item is unsold and SetGridBuy has not been called.
    /// </summary>
    bool _canBuy;
    int _playerMoney;

    void OnEnable()
    {
        Messenger.AddListener(MainChannel.Get(MainMsgType.PlayerDataChanged), OnPlayerDataChangedHandler);
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnBuyItemHandler;
    }

    void OnDisable()
    {
        Messenger.RemoveListener(MainChannel.Get(MainMsgType.PlayerDataChanged), OnPlayerDataChangedHandler);
    }

    public void ChangeData(StoreItemMsg storeItemMsg, int shopType)
    {
        _storeItemMsg = storeItemMsg;
        _storeType = shopType;
        _playerMoney = GameAssistManager.GetMoney(_storeItemMsg.coin_type);

        UpdateDiscountStatus();
        _protoItemInfo = new ProtoItemInfo();
        _protoItemInfo.template_id = _storeItemMsg.item_id;
        _protoItemInfo.count = _storeItemMsg.item_cnt;
        if (_ItemBox == null)
        {
            // The item box is created once and reused by later ChangeData calls. ProtoItemInfo and
            // ItemsTableData read from it, so ChangeData must run before them.
            _ItemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, new Vector3(-96, 0, 0), false);
        }
        _ItemBox.OnClickHandler = OnItemBoxClickHandler;
        _ItemBox.ChangeData(_protoItemInfo, GridItemNumType.Custom);
        _ItemBox.SetCanUseTip(_storeItemMsg.is_sold == (int)ShopStatus.NotSold);
        Lab_Name.text = Locallanguage.Get(_ItemBox.ItemsTableData.items.name);

        _moneyItem = CTable<int, ItemsModel, ItemsList>.Find(_storeItemMsg.coin_type);
        Spr_Money.spriteName = _moneyItem.icon;
        Lab_Money.text = GetMoneyColor(GetResultDiscountMoney);
        // Any is_sold value other than NotSold shows the purchased marker and blocks buying.
        if (_storeItemMsg.is_sold == (int)ShopStatus.NotSold)
        {
            Obj_Purchased.gameObject.SetActive(false);
            _canBuy = true;
        }
        else
        {
            Obj_Purchased.gameObject.SetActive(true);
            _canBuy = false;
        }
    }

    void OnPlayerDataChangedHandler()
    {
        Refresh();
    }

    void Refresh()
    {
        Lab_Money.text = GetMoneyColor(GetResultDiscountMoney);
    }

    string GetMoneyColor(int money)
    {
        // Re-reads the balance on each call; the price is red when it exceeds the balance,
        // otherwise green.
        _playerMoney = GameAssistManager.GetMoney(_storeItemMsg.coin_type);
        return (money > _playerMoney ? "[f20000]" : "[16E524]") + money + "[-]";
    }

    void OnItemBoxClickHandler(ItemBox box)
    {
        OnBuyItemHandler(null);
    }

    void OnBuyItemHandler(GameObject button)
    {
        // Checks run in order: not bought, discount unchanged since the last UpdateDiscountStatus,
        // then enough currency.
        if (!_canBuy) return;

        int discount = Singleton<OperationalActivityCore>.Instance.GetDiscountByShopType(ShopType);
        if (discount != _Discount)
        {
            // A stale discount raises an alert whose callback has the owner update every cell,
            // instead of buying at the old price.
            SystemTipsManager.Instance.Alert(Locallanguage.Get(LocalType.ac_704), ResfreshShopDiscountHandler);
            return;
        }

        _playerMoney = GameAssistManager.GetMoney(_storeItemMsg.coin_type);
        if (GetResultDiscountMoney > _playerMoney)
        {
            SystemTipsManager.Instance.Alert(Locallanguage.GetFormat(LocalType.sy_store22, Locallanguage.Get(_moneyItem.name)));
            return;
        }

        if (OnBuyHandler != null)
        {
            OnBuyHandler(this);
        }
    }

    public void SetGridBuy()
    {
        _canBuy = false;
        Obj_Purchased.gameObject.SetActive(true);
        _ItemBox.SetCanUseTip(false);
    }

    public void UpdateDiscountStatus()
    {
        _Discount = Singleton<OperationalActivityCore>.Instance.GetDiscountByShopType((ShopType)_storeType);
        // The badge shows only below 100, and the label gets 100 - discount, so 80 shows 20.
        Obj_Discount.SetActive(_Discount < 100);
        Lab_Discount.text = Locallanguage.GetFormat(LocalType.co_095, 100 - _Discount);
        Lab_Money.text = GetMoneyColor(GetResultDiscountMoney);
    }

    /// <summary>
    /// 折扣后金额
    /// </summary>
    public int GetResultDiscountMoney
    {
        get
        {
            if (_storeItemMsg == null) return 0;
            // The price is ceil(cost * discount / 100), at least 1: a cost of 15 at 80 gives 12, a
            // cost of 1 at 50 gives 0.5, rounded up to 1. With no item bound the result is 0.
            float money = (float)_storeItemMsg.item_cost * _Discount / 100f;
            return Mathf.Max(Mathf.CeilToInt(money), 1);
        }
    }

    void ResfreshShopDiscountHandler()
    {
        if (OnResfreshShopDiscountHandler != null)
        {
            OnResfreshShopDiscountHandler();
        }
    }

    // ================================= 属性字段 =====================================

    public StoreItemMsg StoreItemMsg
    {
        get
        {
            return _storeItemMsg;
        }
    }

    public ProtoItemInfo ProtoItemInfo
    {
        get
        {
            return _ItemBox.ProtoItemInfo;
        }
    }

    public ItemsTableData ItemsTableData
    {
        get
        {
            return _ItemBox.ItemsTableData;
        }
    }

    public ShopType ShopType
    {
        get
        {
            return (ShopType)_storeType;
        }
    }
}
