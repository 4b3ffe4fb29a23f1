/*
 * Drives the general shop screen. A tab menu picks one of the shop lists held by ShopCore, and
 * each pick rebuilds the grid of item cells, the description text and the refresh-cost labels.
 * Shop types and tab indices are tied together by SelectedIndex + OffsetIndex. While the panel is
 * enabled, Messenger events re-select the tab when shop data arrives, mark a cell bought after a
 * purchase and restart per-shop close countdowns, which run on TimerInterval entries keyed
 * "ShopNormalPanel_" plus the shop type. A purchase goes from a cell click to the BuyContent
 * popup, then to a buy request for the saved cell's site.
 */
using System.Collections.Generic;
using game.module.question;
using game.module.store;
using UnityEngine;

public class ShopNormalPanel : BasePanelScript
{
    public UIButton Btn_Close;
    public UIScrollView ScrollView;
    public UIScrollBar ScrollBar;
    public TabMenu tabMenu;
    public UIButton Btn_Refresh;
    public UILabel Lab_BtnName;
    public UILabel Lab_Money;
    public UILabel Lab_Desc;

    List<int> _shopCoinIdList = new List<int>();

    List<ShopTabType> _shopTypeList = new List<ShopTabType> { ShopTabType.Variety, ShopTabType.Black, ShopTabType.Hollow };
    List<ShopNormalGrid> _ShopGridList = new List<ShopNormalGrid>();

    /// <summary>
    /// Store of the selected tab, set in OnSelectedHandler; the refresh-cost getters and
    /// UpdateRefreshCount read it, so a tab must be selected before they run.
    /// </summary>
    ListStore _ListStore;
    BuyContent _BuyContent;
    /// <summary>
    /// Cell whose buy popup is open; OnCustomBtnClickHandler sends its site when the purchase is
    /// confirmed.
    /// </summary>
    ShopNormalGrid _ShopGrid;
    VIPModel _vipModel;
    /// <summary>
    /// Reused by RefreshShopCDHandler to turn the remaining seconds into hours, minutes and
    /// seconds.
    /// </summary>
    System.TimeSpan _timeSpan = new System.TimeSpan();

    List<CoinItem> _coinItemList = new List<CoinItem>();

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        TopTabPanel.Show(transform, TabModelType.TopTabToMain, new TopTabType[] { TopTabType.GoldCoin, TopTabType.Diamond });

        // Every listener added here is removed with the same channel and handler in OnBaseDisable,
        // so the two lists must be kept in step.
        Messenger.AddListener(ShopChannel.Get(ShopMsgType.ShopDataInited), OnShopDataInitedHandler);
        Messenger.AddListener(ShopChannel.Get(ShopMsgType.ShopItemsIsInvalid), OnShopItemsIsInvalidHandler);
        Messenger<int>.AddListener(ShopChannel.Get(ShopMsgType.ShopRefreshCD), OnShopRefreshCDHandler);
        Messenger<int, int>.AddListener(ShopChannel.Get(ShopMsgType.ShopItemBuy), OnShopItemBuyHandler);
        Messenger.AddListener(MainChannel.Get(MainMsgType.PlayerDataChanged), OnPlayerDataChangedHandler);
        UIEventListener.Get(Btn_Refresh.gameObject).onClick = OnBtnRefreshHandler;
        UIEventListener.Get(Btn_Close.gameObject).onClick = OnBtnCloseHandler;
        ScrollView.onDragFinished = OnScrollViewDragFinish;
        // InitUI runs on every enable, so tab states and countdowns are rebuilt each time the
        // panel opens.
        InitUI();
    }

    public override void OnBaseStart()
    {
        base.OnBaseStart();
    }

    public override void InitPanel()
    {
        base.InitPanel();
    }

    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        Messenger.RemoveListener(ShopChannel.Get(ShopMsgType.ShopDataInited), OnShopDataInitedHandler);
        Messenger.RemoveListener(ShopChannel.Get(ShopMsgType.ShopItemsIsInvalid), OnShopItemsIsInvalidHandler);
        Messenger<int>.RemoveListener(ShopChannel.Get(ShopMsgType.ShopRefreshCD), OnShopRefreshCDHandler);
        Messenger<int, int>.RemoveListener(ShopChannel.Get(ShopMsgType.ShopItemBuy), OnShopItemBuyHandler);
        Messenger.RemoveListener(MainChannel.Get(MainMsgType.PlayerDataChanged), OnPlayerDataChangedHandler);
        // Stops the countdowns started by RefreshOneShopCd; the key must match the one built
        // there.
        Singleton<TimerInterval>.Instance.Clear("ShopNormalPanel_" + (int)ShopTabType.Black);
        Singleton<TimerInterval>.Instance.Clear("ShopNormalPanel_" + (int)ShopTabType.Hollow);
    }

    void OnBtnCloseHandler(GameObject go)
    {
        UIManager.mInstance.Close(HudType.ShopNormalPanel);
        // After closing, steps the backtrack history back by one entry.
        Singleton<BacktrackManager>.Instance.Back(1);
    }

    /// <summary>
    /// 代码跳转到商店
    /// </summary>
    /// <param name="shopType"></param>
    public void SelectTabMenu(ShopTabType shopType)
    {
        // Only the other shop types are rejected; a valid type becomes a tab index by subtracting
        // OffsetIndex, the inverse of SelectedIndex + OffsetIndex used elsewhere.
        if (shopType == ShopTabType.Arena || shopType == ShopTabType.Skytower || shopType == ShopTabType.Sociaty)
        {
            Debug.LogError("错误的商店类型：" + shopType);
            return;
        }
        tabMenu.SelectByIndex((int)shopType - tabMenu.OffsetIndex);
    }

    void InitUI()
    {
        // The three labels are the tab captions in order, and OnSelectedHandler receives each
        // selection.
        tabMenu.InitUI(PartType.Shop, 0, new string[] { Locallanguage.Get(LocalType.sy_store01), Locallanguage.Get(LocalType.sy_store02), Locallanguage.Get(LocalType.sy_store03) }, OnSelectedHandler, null, 1);

        tabMenu.OnTabMenuClickHandler = OnTabMenuClickHandler;

        // Only Black and Hollow get their enabled state and countdown set here; Variety's tab is
        // left as InitUI created it.
        RefreshOneShopCd(ShopTabType.Black);
        RefreshOneShopCd(ShopTabType.Hollow);
    }

    void OnTabMenuClickHandler(int index)
    {
        // The index here is shop-type based, so OffsetIndex is subtracted to find the tab; a tip
        // shows only for a disabled tab, with index 2 using the Black VIP requirement and index 3
        // the Hollow one.
        TabMenuBase tabMenu = this.tabMenu.GetTabMenu(index - this.tabMenu.OffsetIndex);
        if (!tabMenu.IsEnabled)
        {
            if (index == 2)
            {
                SystemTipsManager.Instance.FloatTip(Locallanguage.GetFormat(LocalType.sy_store07, Singleton<OtherCore>.Instance.GetInt(OtherRatioType.shop_black_vip_lock)));
            }
            else if (index == 3)
            {
                SystemTipsManager.Instance.FloatTip(Locallanguage.GetFormat(LocalType.sy_store07, Singleton<OtherCore>.Instance.GetInt(OtherRatioType.shop_hollow_vip_lock)));
            }
        }
    }

    void OnBtnRefreshHandler(GameObject go)
    {
        // The remaining refresh count is checked before diamonds, so a player with no refreshes
        // left never reaches the money check.
        int money = GetRefreshMoney;
        if (_ListStore.refresh_cnt <= 0)
        {
            if (NetData.mPlayerData.mVipLevel >= VipCore.MaxVip)
            {
                SystemTipsManager.Instance.FloatTip(Locallanguage.Get(LocalType.sy_store23));
            }
            else
            {
                SystemTipsManager.Instance.FloatTip(Locallanguage.Get(LocalType.sy_store24));
            }
            return;
        }
        if (NetData.mPlayerData.mDiamond < money)
        {
            // The alert shows the shortfall: a cost of 50 with 30 diamonds gives 20.
            // GameAssistManager.DoAlertRechargeHandler is its callback.
            SystemTipsManager.Instance.Alert(Locallanguage.GetFormat(LocalType.sy_base24, money - NetData.mPlayerData.mDiamond), GameAssistManager.DoAlertRechargeHandler, Locallanguage.GetFormat(LocalType.bu_008));
            return;
        }
        ShopCore.Instance.SendC2SRefreshStore((ShopTabType)(tabMenu.SelectedIndex + tabMenu.OffsetIndex));
    }

    void OnPlayerDataChangedHandler()
    {
        // Refreshes each coin item, then recolours the refresh cost, since the diamond balance may
        // have changed.
        for (int i = 0; i < _coinItemList.Count; i++)
        {
            _coinItemList[i].Refresh();
        }
        UpdateRefreshCount();
    }

    void OnShopDataInitedHandler()
    {
        // Re-selects the current tab through SelectTabMenu so the loaded store is shown, then
        // relabels the refresh count.
        SelectTabMenu((ShopTabType)(tabMenu.SelectedIndex + tabMenu.OffsetIndex));
        UpdateRefreshCount();
    }

    void OnShopItemsIsInvalidHandler()
    {
        // OnShopDataInitedHandler is the alert's callback, so the current tab is re-selected from
        // the reloaded data.
        SystemTipsManager.Instance.Alert(Locallanguage.Get(LocalType.sy_store27), OnShopDataInitedHandler);
    }

    void OnShopRefreshCDHandler(int shopType)
    {
        RefreshOneShopCd((ShopTabType)shopType);
    }

    void RefreshOneShopCd(ShopTabType shopType)
    {
        // A null store disables the tab. An open store (is_open == 1) enables it and starts a
        // countdown when store_cd is positive. A closed store disables the tab and clears its
        // countdown.
        ListStore listStore = ShopCore.Instance.GetListStore((int)shopType);
        if (listStore == null)
        {
            tabMenu.SetEnabled((int)shopType - tabMenu.OffsetIndex, false);
            return;
        }
        if (listStore.is_open == 1)
        {
            if (listStore.store_cd > 0)
            {
                Debug.Log(shopType + "关闭剩余时间:" + listStore.store_cd);
                // ActionParamer carries the store type and the remaining seconds;
                // RefreshShopCDHandler takes one off the seconds on each call and writes the
                // result back.
                Singleton<TimerInterval>.Instance.Add("ShopNormalPanel_" + (int)shopType, RefreshShopCDHandler, new ActionParamer(listStore.store_type, listStore.store_cd), 1f, 0, listStore.store_cd);
            }
            tabMenu.SetEnabled((int)shopType - tabMenu.OffsetIndex, true);
        }
        else
        {
            tabMenu.SetEnabled((int)shopType - tabMenu.OffsetIndex, false);
            Singleton<TimerInterval>.Instance.Clear("ShopNormalPanel_" + (int)shopType);
        }
    }

    void OnShopItemBuyHandler(int shopType, int site)
    {
        // site is a 1-based position in _ShopGridList, which CreateItemList fills in storeItemMsg
        // order, so site 1 is the first cell.
        _ShopGridList[site - 1].GetComponent<ShopNormalGrid>().SetGridBuy();

        // Unit price for analytics is the discounted total divided by item_cnt in integer
        // division: 100 for 3 items gives 33.
        int discount = _ShopGridList[site - 1].GetResultDiscountMoney / _ShopGridList[site - 1].StoreItemMsg.item_cnt;

        TalkingDatamanager.Instance.BuyItem(_ShopGridList[site - 1].Lab_Name.text, _ShopGridList[site - 1].StoreItemMsg.item_cnt, discount, _ShopGridList[site - 1].StoreItemMsg.coin_type);
    }

    void OnSelectedHandler(int index)
    {
        // index is compared with ShopTabType values, so it is a shop type, and the store is loaded
        // for it.
        _ListStore = ShopCore.Instance.GetListStore(index);
        // Both labels are cleared so a type outside the switch shows no stale text.
        Lab_Money.text = string.Empty;
        Lab_Desc.text = string.Empty;
        switch (index)
        {
            case (int)ShopTabType.Variety:
                Lab_Desc.text = GetTipStr(OtherRatioType.shop_variety);
                break;
            case (int)ShopTabType.Black:
                Lab_Desc.text = GetTipStr(OtherRatioType.shop_black);
                break;
            case (int)ShopTabType.Hollow:
                Lab_Desc.text = GetTipStr(OtherRatioType.shop_hollow);
                break;
            default:
                break;
        }
        CreateItemList();
        UpdateRefreshCount();
        // The scroll reset runs after a 0.01 s delay through TimerAction rather than at once.
        SingletonUnity<TimerAction>.Instance.DoAction(0.01f, ResetScrollView);
        OnScrollViewDragFinish();
    }

    void ResetScrollView()
    {
        // With more than six cells the scroll bar starts at 0, otherwise at 0.5; position and clip
        // offset are reset to fixed values.
        ScrollBar.value = _ShopGridList.Count > 6 ? 0 : 0.5f;
        ScrollView.transform.localPosition = new Vector3(-505, 260, 0);
        ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(450, -240);
    }

    void ClearItemList()
    {
        for (int i = 0; i < _ShopGridList.Count; i++)
        {
            Destroy(_ShopGridList[i].gameObject);
        }
        _ShopGridList.Clear();
    }

    void CreateItemList()
    {
        ClearItemList();

        int boxWidth = _ListStore.storeItemMsg.Count > 6 ? 340 : 340;
        int boxHeight = _ListStore.storeItemMsg.Count > 6 ? 177 : 177;
        // Cells are laid out by column, three per column: column i / 3, row i % 3, x = 340 *
        // column + 177, y = -150 * row - 90, so i = 4 lands at (517, -240).
        int line = 3;
        for (int i = 0; i < _ListStore.storeItemMsg.Count; i++)
        {
            ShopNormalGrid shopGrid = Singleton<HudManager>.Instance.Create<ShopNormalGrid>("ShopPanel/ShopNormalGrid", ScrollView.transform);
            shopGrid.OnBuyHandler = OnBuyHandler;
            shopGrid.OnResfreshShopDiscountHandler = OnResfreshShopDiscountHandler;
            shopGrid.name = shopGrid.name + "_" + i;
            shopGrid.transform.localPosition = new Vector3(boxWidth * (i / line) + boxHeight, -150 * (i % line) - 90, 0);
            shopGrid.ChangeData(_ListStore.storeItemMsg[i], _ListStore.store_type);
            _ShopGridList.Add(shopGrid);
        }

        // Scrolling is enabled only when there are more than six items, that is, more than two
        // full columns.
        ScrollView.enabled = _ListStore.storeItemMsg.Count > 6;
    }

    void OnBuyHandler(ShopNormalGrid shopGrid)
    {
        _ShopGrid = shopGrid;

        // Saves the clicked cell and opens BuyContent with its item, count, currency and
        // discounted price; confirming goes to OnCustomBtnClickHandler.
        _BuyContent = ItemFunctionPanel.Instance.Show(ItemFuncType.BuyContent, false, true, false) as BuyContent;
        _BuyContent.ChangeData(shopGrid.StoreItemMsg.item_id, shopGrid.StoreItemMsg.item_cnt, shopGrid.StoreItemMsg.coin_type, shopGrid.GetResultDiscountMoney);
        _BuyContent.OnCallbackHandler = OnCustomBtnClickHandler;
        ItemFunctionPanel.Instance.ResetPosition();
    }

    void OnResfreshShopDiscountHandler()
    {
        // A discount change found by one cell makes every cell re-read its discount and price.
        for (int i = 0; i < _ShopGridList.Count; i++)
        {
            _ShopGridList[i].UpdateDiscountStatus();
        }
    }

    void OnCustomBtnClickHandler(int id, int count)
    {
        // The buy request uses the site of the cell saved by OnBuyHandler and the shop type of the
        // current tab.
        ShopCore.Instance.SendC2SStoreBuyItem((ShopTabType)(tabMenu.SelectedIndex + tabMenu.OffsetIndex), _ShopGrid.StoreItemMsg.site);
        ItemFunctionPanel.Instance.Close();
    }

    void RefreshShopCDHandler(ActionParamer paramer)
    {
        // paramers[0] is the shop type and paramers[1] the remaining seconds; the reduced value is
        // written back so the next tick continues from it.
        int name = (int)paramer.paramers[0];
        int time = (int)paramer.paramers[1];
        time--;
        paramer.paramers[1] = time;
        // At zero the timer entry is cleared and SendC2SStoreCd is sent for that shop.
        if (time <= 0)
        {
            Debug.LogError("........倒计时结束.........");
            Singleton<TimerInterval>.Instance.Clear("ShopNormalPanel_" + name);
            ShopCore.Instance.SendC2SStoreCd((ShopTabType)name);

            return;
        }
        Debug.Log("name:" + name + ",time:" + time);

        // Countdowns keep running for shops that are not selected, but only the selected shop's
        // description is replaced.
        if (name != tabMenu.SelectedIndex + tabMenu.OffsetIndex) return;

        _timeSpan = System.TimeSpan.FromSeconds(time);
        // The parts are not padded, so 3725 s gives "1:2:5". Hours leaves out whole days, so 90000
        // s gives "1:0:0".
        string timeStr = _timeSpan.Hours + ":" + _timeSpan.Minutes + ":" + _timeSpan.Seconds;

        if (name == (int)ShopTabType.Black)
        {
            Lab_Desc.text = GetCountdownOpenTipStr(Locallanguage.Get(LocalType.sy_store02), Singleton<OtherCore>.Instance.GetInt(OtherRatioType.shop_black_vip_lock), timeStr, OtherRatioType.shop_black_vip_lock);
        }
        else
        {
            Lab_Desc.text = GetCountdownOpenTipStr(Locallanguage.Get(LocalType.sy_store03), Singleton<OtherCore>.Instance.GetInt(OtherRatioType.shop_hollow_vip_lock), timeStr, OtherRatioType.shop_hollow_vip_lock);
        }
    }

    /// <summary>
    /// Wraps the countdown line in NGUI colour markup; the shop's tip list is added only when the
    /// player's VIP level meets vip.
    /// </summary>
    string GetCountdownOpenTipStr(string shopName, float vip, string timeFormat, OtherRatioType otherRatioType)
    {
        string str = "[583606]" + Locallanguage.GetFormat(LocalType.sy_store25, shopName, vip, timeFormat) + "[-]";
        if (NetData.mPlayerData.mVipLevel >= vip)
        {
            str += "\n" + GetTipStr(otherRatioType);
        }
        return str;
    }

    string GetTipStr(OtherRatioType otherRatioType)
    {
        // CFTools.GetList splits the config value. Each entry is formatted with sy_store26, the
        // entries are joined with commas, and the result is wrapped in sy_store20. An empty list
        // gives sy_store20 with an empty argument.
        string value = Singleton<OtherCore>.Instance.GetValue(otherRatioType);
        List<string> list = CFTools.GetList(value);
        string allName = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            allName += (i == 0 ? string.Empty : ",") + Locallanguage.GetFormat(LocalType.sy_store26, list[i]);
        }
        return Locallanguage.GetFormat(LocalType.sy_store20, allName);
    }

    void UpdateRefreshCount()
    {
        int money = GetRefreshMoney;
        // The cost is red when it exceeds the diamonds, otherwise green. The button shows
        // remaining/total, with the remaining count red at zero.
        Lab_Money.text = (money > NetData.mPlayerData.mDiamond ? "[f20000]" : "[97ee00]") + money + "[-]";
        Lab_BtnName.text = "[F5E4D3]" + Locallanguage.Get(LocalType.bu_009) + " ([-]" + (_ListStore.refresh_cnt <= 0 ? "[f20000]" : "[F5E4D3]") + _ListStore.refresh_cnt + "[-][F5E4D3]/" + GetRefreshTotalCount + ")[-]";
    }

    void OnScrollViewDragFinish()
    {
        if (_ListStore.storeItemMsg.Count <= 6) return;
    }

    /// <summary>
    /// 刷新花费晶钻数
    /// </summary>
    int GetRefreshMoney
    {
        get
        {
            // The price is looked up by the ordinal of the next refresh, total - remaining + 1: a
            // total of 5 with 3 left prices the 3rd refresh. Variety uses the standard table and
            // the other tabs the senior one.
            if ((ShopTabType)(tabMenu.SelectedIndex + tabMenu.OffsetIndex) == ShopTabType.Variety)
            {
                return VipCore.GetShopRefreshMoney(GetRefreshTotalCount - _ListStore.refresh_cnt + 1);
            }
            return VipCore.GetShopSeniorRefreshMoney(GetRefreshTotalCount - _ListStore.refresh_cnt + 1);
        }
    }

    /// <summary>
    /// 总刷新次数
    /// </summary>
    int GetRefreshTotalCount
    {
        get
        {
            if ((ShopTabType)(tabMenu.SelectedIndex + tabMenu.OffsetIndex) == ShopTabType.Variety)
            {
                return VipCore.GetShopRefreshCount;
            }
            // Tabs other than Variety allow no refreshes below the ShopSeniorRefreshLimit VIP
            // level.
            if (NetData.mPlayerData.mVipLevel < VipCore.ShopSeniorRefreshLimit)
            {
                return 0;
            }
            return VipCore.GetShopSeniorRefreshCount;
        }
    }
}
