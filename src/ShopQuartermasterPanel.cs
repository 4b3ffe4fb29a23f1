/*
 * A quartermaster shop panel with one tab per store type in _shopTypeList. Enabling it subscribes
 * to shop and player events and builds the tabs, enabling a tab only for an open store. Selecting
 * a tab loads that store's ListStore into _ListStore, which the refresh, buy and scroll-mask
 * methods all read afterwards, so a tab must be selected before they run. A buy click opens a
 * BuyContent popup, whose confirm sends the buy request, and the later ShopItemBuy event marks
 * that slot's grid as bought. Tab positions map to store types as SelectedIndex plus OffsetIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game.module.store;


public class ShopQuartermasterPanel : BasePanelScript
{
    /// <summary>
    /// 关闭
    /// </summary>
    public UIButton Btn_Close;

    public UIScrollView ScrollView;

    public UIScrollBar ScrollBar;

    public UISprite Spr_MaskLeft;

    public UISprite Spr_MaskRight;

    public TabMenu tabMenu;

    public UIButton Btn_Refresh;

    public UILabel Lab_BtnName;

    public UILabel Lab_Money;

    public UILabel Lab_Desc;

    private ListStore _ListStore;

    private BuyContent _BuyContent;

    private ShopQuartermasterGrid _ShopGrid;

    private VIPModel _vipModel;

    private List<int> _shopCoinIdList = new List<int>();
    /// <summary>
    /// The position in this list is the tab position, so SelectTabMenu and InitUI both depend on
    /// this order.
    /// </summary>
    private List<ShopTabType> _shopTypeList = new List<ShopTabType>() { ShopTabType.Arena, ShopTabType.Skytower };

    private List<ShopQuartermasterGrid> _ShopGridList = new List<ShopQuartermasterGrid>();

    private List<CoinItem> _coinItemList = new List<CoinItem>();

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        // The top bar shows two currencies for this panel.
        TopTabPanel.Show(this.transform, TabModelType.TopTabToMain, new TopTabType[] { TopTabType.SkyCoin, TopTabType.CourageCoin });
        // Each listener added here is removed with the same channel in OnBaseDisable, so events
        // only reach the panel while it is enabled.
        Messenger.AddListener(ShopChannel.Get("ShopDataInited"), OnShopDataInitedHandler);
        Messenger.AddListener(ShopChannel.Get("ShopItemsIsInvalid"), OnShopItemsIsInvalidHandler);
        Messenger<int, int>.AddListener(ShopChannel.Get("ShopItemBuy"), OnShopItemBuyHandler);
        Messenger.AddListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);

        UIEventListener.Get(Btn_Refresh.gameObject).onClick = OnBtnRefreshHandler;
        UIEventListener.Get(Btn_Close.gameObject).onClick = OnBtnCloseHandler;

        ScrollView.onDragFinished = OnScrollViewDragFinish;
        // The tabs are built after the listeners are in place.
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
        Messenger.RemoveListener(ShopChannel.Get("ShopDataInited"), OnShopDataInitedHandler);
        Messenger.RemoveListener(ShopChannel.Get("ShopItemsIsInvalid"), OnShopItemsIsInvalidHandler);
        Messenger<int, int>.RemoveListener(ShopChannel.Get("ShopItemBuy"), OnShopItemBuyHandler);
        Messenger.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
    }

    #region 按钮点击处理

    private  void OnBtnCloseHandler(GameObject go)
    {
        UIManager.mInstance.Close(HudType.ShopQuartermasterPanel, PanelCloseType.None);
        // After closing, the panel navigates back one step, unless a TowerMap module status
        // exists, in which case it only closes.
        if (Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.TowerMap) != null)
        {
            return;
        }
        Singleton<BacktrackManager>.Instance.Back(1, new PartType[]{ });
    }

    public void SelectTabMenu(ShopTabType shopType)
    {
        // Variety, Black and Hollow are rejected with a log. Any other type missing from
        // _shopTypeList, such as Sociaty, matches no tab and selects nothing.
        if (shopType == ShopTabType.Variety || shopType == ShopTabType.Black || shopType == ShopTabType.Hollow)
        {
            Debug.LogError("错误的商店类型：" + shopType);
            return;
        }
        for (int i = 0; i < _shopTypeList.Count; i++)
        {
            if (_shopTypeList[i] == shopType)
            {
                tabMenu.SelectByIndex(i);
            }
        }
    }

    #endregion

    #region 初始处理

    private void InitUI()
    {
        List<object> tempList = new List<object>();
        string[] menuNames = new string[_shopTypeList.Count];
        for (int i = 0; i < _shopTypeList.Count; i++)
        {
            tempList.Add(_shopTypeList[i]);
            // The localization key is "sy_store0" followed by the enum's integer value. For
            // example, a value of 3 gives "sy_store03".
            menuNames[i] = Locallanguage.Get("sy_store0" + (int)_shopTypeList[i]);
        }
        tabMenu.ChangeData(tempList);

        // The tab menu starts at tab 0 and reports selections to OnSelectedHandler.
        tabMenu.InitUI(PartType.Quartermaster, 0, menuNames, OnSelectedHandler);
		tabMenu.OnTabMenuClickHandler = OnTabMenuClickHandler;

        for (int i = 0; i < _shopTypeList.Count; i++)
        {
            ShopTabType shopType = (ShopTabType)tabMenu.GetTabMenuData(i);
            ListStore listStoire = Singleton<ShopCore>.Instance.GetListStore((int)shopType);

            // A tab is enabled only when the store exists and its is_open value is non-zero.
            tabMenu.SetEnabled(i, listStoire != null && listStoire.is_open != 0);
        }
    }

    private void OnTabMenuClickHandler(int index)
    {
        // The click index includes OffsetIndex, so it is subtracted to get the tab position. Only
        // disabled tabs react here: Skytower uses the TowerMap module and Sociaty uses the Society
        // module to build a tip naming the unlock requirement and level.
        TabMenuBase tabMenuBase = tabMenu.GetTabMenu(index - tabMenu.OffsetIndex);
        if (!tabMenuBase.IsEnabled)
        {
            SystemModuleModel systemModel;
            if ((ShopTabType)tabMenuBase.Data == ShopTabType.Skytower)
            {
                systemModel = Singleton<SystemModuleCore>.Instance.GetModuleModel(PartType.TowerMap);
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("co_031", new object[] { Locallanguage.Get(systemModel.translation_name), systemModel.lv }));
            }
            else if ((ShopTabType)tabMenuBase.Data == ShopTabType.Sociaty)
            {
                systemModel = Singleton<SystemModuleCore>.Instance.GetModuleModel(PartType.Society);
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("co_031", new object[] { Locallanguage.Get(systemModel.translation_name), systemModel.lv }));
            }
        }
    }

    private void OnBtnRefreshHandler(GameObject go)
    {
        // refresh_cnt is treated as the refreshes left, since it is shown over the total. The cost
        // step is total + 1 - left. For example, with a total of 5 and 5 left, step 1 is charged;
        // with 2 left, step 4 is charged.
        int requestMoney = VipCore.GetShopQuartermasterRefreshMoney(VipCore.GetShopQuartermasterRefreshCount + 1 - _ListStore.refresh_cnt);
        // With none left, the tip depends on whether the VIP level is already at the maximum.
        if (_ListStore.refresh_cnt <= 0)
        {
            if (NetData.mPlayerData.mVipLevel >= VipCore.MaxVip)
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_store23"));
            }
            else
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_store24"));
            }
            return;
        }
        if (NetData.mPlayerData.mDiamond < requestMoney)
        {
            // The alert shows the shortfall. For example, a cost of 50 with 20 diamonds shows 30,
            // and the alert offers the recharge handler.
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_base24", new object[] { requestMoney - NetData.mPlayerData.mDiamond }), GameAssistManager.DoAlertRechargeHandler, Locallanguage.GetFormat("bu_008"));
            return;
        }
        // The refresh request is sent for the store type of the currently selected tab.
        Singleton<ShopCore>.Instance.SendC2SRefreshStore((ShopTabType)(tabMenu.SelectedIndex + tabMenu.OffsetIndex));
    }

    private void OnPlayerDataChangedHandler()
    {
        for (int i = 0; i < _coinItemList.Count; i++)
        {
            _coinItemList[i].Refresh();
        }
        // Diamond changes can flip the cost color, so the refresh labels are redrawn as well.
        UpdateRefreshCount();
    }

    private void OnShopDataInitedHandler()
    {
        // The current tab's store type is passed back through SelectTabMenu, then the refresh
        // labels are updated.
        SelectTabMenu((ShopTabType)(tabMenu.SelectedIndex + tabMenu.OffsetIndex));
        UpdateRefreshCount();
    }

    private void OnShopItemsIsInvalidHandler()
    {
        // Confirming the alert runs the same path as a fresh data init.
        Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_store27"), OnShopDataInitedHandler);
    }

    private void OnShopItemBuyHandler(int shopType, int site)
    {
        // site is 1-based, so site 1 is _ShopGridList[0]. The unit price uses integer division;
        // for example, 100 for 3 items gives 33.
        _ShopGridList[site - 1].GetComponent<ShopQuartermasterGrid>().SetGridBuy();
        int price = _ShopGridList[site - 1].GetResultDiscountMoney / _ShopGridList[site - 1].StoreItemMsg.item_cnt;
        Singleton<TalkingDatamanager>.Instance.BuyItem(_ShopGridList[site - 1].Lab_Name.text, _ShopGridList[site - 1].StoreItemMsg.item_cnt, price, _ShopGridList[site - 1].StoreItemMsg.coin_type);
    }
   
    private void OnSelectedHandler(int index)
    {
        // _ListStore is replaced here, and every later refresh, buy and mask calculation uses this
        // store.
        ShopTabType shopType = (ShopTabType)tabMenu.GetTabMenuData(index - tabMenu.OffsetIndex);
        int shopTemp = (int)shopType;
        _ListStore = Singleton<ShopCore>.Instance.GetListStore(shopTemp);

        // Lab_Money is refilled by UpdateRefreshCount below. Lab_Desc stays empty for types
        // without a case.
        Lab_Money.text = string.Empty;
        Lab_Desc.text = string.Empty;

        switch (shopTemp)
        {
            case (int)ShopTabType.Arena:
                Lab_Desc.text = GetTipStr(OtherRatioType.shop_arena);
                break;
            case (int)ShopTabType.Skytower:
                Lab_Desc.text = GetTipStr(OtherRatioType.shop_Skytower);
                break;
            case (int)ShopTabType.Sociaty:
                Lab_Desc.text = GetTipStr(OtherRatioType.shop_Sociaty);
                break;
            default:
                break;
        }

        CreateItemList();

        UpdateRefreshCount();
        //强制设置位置
        SingletonUnity<TimerAction>.Instance.DoAction(0.01f, ResetScrollView);
        OnScrollViewDragFinish();
    }
    private void ResetScrollView()
    {
        // With more than six items the bar starts at 0; otherwise it is centered at 0.5.
        ScrollBar.value = _ShopGridList.Count > 6 ? 0f : 0.5f;
        ScrollView.ResetPosition();
        ScrollView.transform.localPosition = new Vector3(-546, 260, 0);
        ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(490, -240);
    }

    private void ClearItemList()
    {
        for (int i = 0; i < _ShopGridList.Count; i++)
        {
            UnityEngine.Object.Destroy(_ShopGridList[i].gameObject);
        }
        _ShopGridList.Clear();
    }

    /// <summary>
    /// 创建道具列表
    /// </summary>
    private void CreateItemList()
    {
        // Old grids are destroyed first, so switching tabs never mixes items from two stores.
        ClearItemList();
        int row1Count = _ListStore.storeItemMsg.Count > 6 ? 340 : 340;//水平列问距
        int row2Count = _ListStore.storeItemMsg.Count > 6 ? 230: 230;//水平第一列左边距
        for (int i = 0; i < _ListStore.storeItemMsg.Count; i++)
        {
            ShopQuartermasterGrid shopGrid;
            shopGrid = Singleton<HudManager>.Instance.Create<ShopQuartermasterGrid>("ShopPanel/ShopQuartermasterGrid", ScrollView.transform);
            shopGrid.OnBuyHandler = OnBuyHandler;
            shopGrid.OnResfreshShopDiscountHandler = OnResfreshShopDiscountHandler;
            shopGrid.name = shopGrid.name + "_" + i;

            // Items fill columns of three: column i/3 and row i%3. For example, i=4 is column 1,
            // row 1, which gives (570, -225).
            shopGrid.transform.localPosition = new Vector3(row1Count * (i / 3) + row2Count, -150 * (i % 3) - 75);
            shopGrid.ChangeData(_ListStore.storeItemMsg[i], _ListStore.store_type);
            _ShopGridList.Add(shopGrid);
        }

        // Three rows by two columns fit without scrolling, so scrolling is enabled only beyond six
        // items.
        ScrollView.enabled = _ListStore.storeItemMsg.Count > 6;
    }

    private void OnBuyHandler(ShopQuartermasterGrid shopGrid)
    {
        // The clicked grid is remembered so the confirm callback knows which site to buy; a newer
        // buy click replaces it.
        _ShopGrid = shopGrid;
        _BuyContent =  ItemFunctionPanel.Instance.Show(ItemFuncType.BuyContent, false, true, false) as BuyContent;
        _BuyContent.ChangeData(shopGrid.StoreItemMsg.item_id, shopGrid.StoreItemMsg.item_cnt, shopGrid.StoreItemMsg.coin_type, shopGrid.GetResultDiscountMoney);
        _BuyContent.OnCallbackHandler = OnCustomBtnClickHandler;

        ItemFunctionPanel.Instance.ResetPosition();
    }

    private void OnResfreshShopDiscountHandler()
    {
        for (int i = 0; i < _ShopGridList.Count; i++)
        {
            _ShopGridList[i].UpdateDiscountStatus();
        }
    }

    private void OnCustomBtnClickHandler(int id, int count)
    {
        // The request uses the remembered grid's site and the current tab's store type, then
        // closes the popup.
        Singleton<ShopCore>.Instance.SendC2SStoreBuyItem((ShopTabType)(tabMenu.SelectedIndex + tabMenu.OffsetIndex), _ShopGrid.StoreItemMsg.site);
        ItemFunctionPanel.Instance.Close();
    }

    private string GetTipStr(OtherRatioType otherRatioType)
    {
        //配置得到的字符串
        string shoptips = Singleton<OtherCore>.Instance.GetValue(otherRatioType);
        // Each entry of the configured list is formatted with sy_store26, the entries are joined
        // with commas, and the result is wrapped in sy_store20. For example, two entries give
        // "first,second" inside that text.
        List<string> str_arr = CFTools.GetList(shoptips);
        string tipStr = string.Empty;
        for (int i = 0; i < str_arr.Count; i++)
        {
            tipStr += (i == 0 ? string.Empty : ",") + Locallanguage.GetFormat("sy_store26", new object[] { str_arr[i] });
        }
        return Locallanguage.GetFormat("sy_store20", new object[] { tipStr });
    }

    /// <summary>
    /// 刷新次数
    /// </summary>
    private void UpdateRefreshCount()
    {
        int requestMoney = VipCore.GetShopQuartermasterRefreshMoney(VipCore.GetShopQuartermasterRefreshCount + 1 - _ListStore.refresh_cnt);
        // This uses the same cost formula as the refresh click. The label is red when the cost
        // exceeds the diamonds and green otherwise, using NGUI color tags closed by [-].
        Lab_Money.text = (requestMoney > NetData.mPlayerData.mDiamond ? "[f20000]" : "[97ee00]") + requestMoney + "[-]";

        // The button text shows left/total, with the left count in red once it reaches zero or
        // below.
        Lab_BtnName.text = "[FFEBC0]" + Locallanguage.Get("bu_009") + " (" + (_ListStore.refresh_cnt <= 0 ? "[f20000]" : "[FFEBC0]" ) + _ListStore.refresh_cnt + "[-]/" + VipCore.GetShopQuartermasterRefreshCount + ")[-]";

        // The button's gray state depends on whether the VIP level reaches
        // ShopQuartermasterRefreshLimit.
        CFTools.SetButtonGray(Btn_Refresh, NetData.mPlayerData.mVipLevel >= VipCore.ShopQuartermasterRefreshLimit);
    }

    /// <summary>
    /// 拖动结束
    /// </summary>
    private void OnScrollViewDragFinish()
    {
        // Six or fewer items do not scroll, so both edge masks are hidden.
        if (_ListStore.storeItemMsg.Count <= 6)
        {
            NGUITools.SetActive(Spr_MaskLeft.gameObject, false);
            NGUITools.SetActive(Spr_MaskRight.gameObject, false);
            return;
        }
        if (ScrollBar.value > 0.01)
        {
            NGUITools.SetActive(Spr_MaskLeft.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Spr_MaskLeft.gameObject, false);
        }
        // The right branch also hides the left mask. At 0.5 only the right mask shows, at 1.0 only
        // the left shows, and at 0 only the right shows.
        if (ScrollBar.value < 0.99)
        {
            NGUITools.SetActive(Spr_MaskRight.gameObject, true);
            NGUITools.SetActive(Spr_MaskLeft.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(Spr_MaskRight.gameObject, false);
        }
    }

    #endregion
}
