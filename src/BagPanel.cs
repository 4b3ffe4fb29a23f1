/*
 * Builds the bag screen: a tab picks a BagMenuType, the player's bag entries are filtered to that
 * tab's item table types and sorted, and the results fill a pool of reusable item boxes laid out
 * in five columns. The first 25 boxes are filled at once and the rest are added five at a time by
 * a named timer. Clicking a box marks it selected and feeds its item to the detail panel. A
 * bag-change message rebuilds the current tab, keeping the earlier scroll value and selected box
 * instead of jumping to the top.
 */
using System.Collections.Generic;
using UnityEngine;



public class BagPanel : BasePanelScript
{
    public UIButton Btn_Close;


    public UIScrollView scrollView;
    public UIScrollBar scrollBar;

    public UIPanel Panel_ScrollView;
    public UIPanel Panel_Mask;




    public UISprite Spr_MaskTop;
    public UISprite Spr_MaskBottom;

    public Transform Obj_NoInfo;//没有物品

    public TabMenu tabMenu;
    public ItemDetail itemDetail;

    /// <summary>
    /// Scroll bar value saved at the last selection, restored when the bag refreshes without a tab
    /// click.
    /// </summary>
    private float _oldScrollBarValue;
    private bool _isHandSelect;
    /// <summary>
    /// Cursor into the box pool; GetItemBox hands out _itemBoxList[_index] and creates a new box
    /// once the cursor passes the end.
    /// </summary>
    private int _index;

    /// <summary>
    /// Tab last picked by hand; OnSelectedOldTabMenuHandler reselects it and closing resets it to
    /// 0.
    /// </summary>
    private int _oldTabMeunIndex = 0;//刷新前的属性
    private UIGrid _grid;
    private ItemBox _itemBox;
    private ItemBox _oldSelectedItemBox;
    private List<ItemBox> _itemBoxList = new List<ItemBox>();
    private List<ItemsTableData> _itemList;

    /// <summary>
    /// Number of grid cells filled so far; it sets the next box's position.
    /// </summary>
    private int itemBoxCount;
    private bool m_isFinish = true;
    /// <summary>
    /// Position in _itemList that the next batch reads from; it moves past missing items as well as
    /// shown ones.
    /// </summary>
    private int itemcount;
    /// <summary>
    /// The order of type ids in each list matters: SetItemsTableDataListOrder ranks items by the
    /// position of their type in this list, so the All tab groups type 14 first and type 17 last.
    /// </summary>
    private List<ItemsTableData> GetResultItemTableDataList(BagMenuType bagMenuType)
    {
        List<int> itemTypeList = new List<int>();
        switch (bagMenuType)
        {
            case BagMenuType.Equip:
                itemTypeList.Add(9);
                itemTypeList.Add(10);
                itemTypeList.Add(15);
                break;
            case BagMenuType.Consume:
                itemTypeList.Add(14);
                itemTypeList.Add(12);
                itemTypeList.Add(4);
                itemTypeList.Add(5);
                itemTypeList.Add(6);
                itemTypeList.Add(8);
                itemTypeList.Add(7);
                itemTypeList.Add(16);
                break;
            case BagMenuType.SoulStone:
                itemTypeList.Add(3);
                break;
            case BagMenuType.Scroll:
                itemTypeList.Add(1);
                itemTypeList.Add(2);
                break;
            default:
                itemTypeList.Add(14);
                itemTypeList.Add(9);
                itemTypeList.Add(1);
                itemTypeList.Add(10);
                itemTypeList.Add(3);
                itemTypeList.Add(2);
                itemTypeList.Add(13);
                itemTypeList.Add(12);
                itemTypeList.Add(4);
                itemTypeList.Add(5);
                itemTypeList.Add(6);
                itemTypeList.Add(8);
                itemTypeList.Add(7);
                itemTypeList.Add(0);
                itemTypeList.Add(15);
                itemTypeList.Add(16);
                itemTypeList.Add(17);
                break;
        }


        List<ItemsTableData> itemTableDataList = GetItemsTableDataListByTypeList(itemTypeList);

        return itemTableDataList;
    }

    private List<ItemsTableData> GetItemsTableDataListByTypeList(List<int> itemTypeList)
    {
        List<ItemsTableData> itemTableDataList = new List<ItemsTableData>();
        List<game.module.question.ProtoItemInfo> items = NetData.mPlayerData.list_Bags;
        for (int i = 0; i < items.Count; i++)
        {
            ItemsTableData itemsTableData = Singleton<ItemsCore>.Instance.GetData(items[i].template_id);

            // Bag entries with no table data or with a type outside the tab's list are dropped;
            // each remaining bag entry gives one element.
            if (itemsTableData == null || !(itemTypeList.Contains(itemsTableData.items.type)))
            {
                continue;
            }
            itemTableDataList.Add(itemsTableData);
        }
        itemTableDataList = SetItemsTableDataListOrder(itemTypeList, itemTableDataList);
        return itemTableDataList;
    }

    /// <summary>
    /// Bubble sort done in place on the passed list, which is also returned. Items are ordered by
    /// their type's position in itemTypeList ascending, then quality descending, then id ascending,
    /// then number descending. For example, in the Consume list an item of type 12 (index 1) moves
    /// ahead of one of type 4 (index 2).
    /// </summary>
    private List<ItemsTableData> SetItemsTableDataListOrder(List<int> itemTypeList, List<ItemsTableData> itemsTableDataList)
    {

        for (int i = 0; i < itemsTableDataList.Count; i++)
        {
            for (int j = 1; j < itemsTableDataList.Count - i; j++)
            {
                ItemsTableData front = itemsTableDataList[j - 1];
                ItemsTableData next = itemsTableDataList[j];
                ItemsTableData temp = itemsTableDataList[j - 1];

                int index = itemTypeList.FindIndex((int A) => {
                    if (A == front.items.type) { return true; }
                    return false;
                });
                int index2 = itemTypeList.FindIndex((int A) => {
                    if (A == next.items.type) { return true; }
                    return false;
                });
                if (index > index2)
                {
                    itemsTableDataList[j - 1] = itemsTableDataList[j];
                    itemsTableDataList[j] = temp;
                }
                else if (index == index2)
                {
                    if ((front.items.quality < next.items.quality) || (front.items.quality == next.items.quality && front.items.id > next.items.id) || (front.items.quality == next.items.quality && front.items.id == next.items.id && front.items.number < next.items.number))
                    {
                        itemsTableDataList[j - 1] = itemsTableDataList[j];
                        itemsTableDataList[j] = temp;
                    }
                }

            }
        }
        return itemsTableDataList;
    }

    /// <summary>
    /// In-place bubble sort that puts larger owned counts from ItemsCore first and breaks ties by
    /// smaller id.
    /// </summary>
    private List<ItemsTableData> GetSoulStoneListBySort(List<ItemsTableData> sourceList)
    {
        for (int i = 0; i < sourceList.Count; i++)
        {
            for (int j = 1; j < sourceList.Count - i; j++)
            {
                ItemsTableData front = sourceList[j - 1];
                ItemsTableData next = sourceList[j];
                ItemsTableData temp = sourceList[j - 1];
                int n1 = Singleton<ItemsCore>.Instance.GetItemCount(front.items.id);
                int n2 = Singleton<ItemsCore>.Instance.GetItemCount(next.items.id);
                if (n1 < n2)
                {
                    sourceList[j - 1] = sourceList[j];
                    sourceList[j] = temp;
                }
                else if (n1 == n2)
                {
                    if (front.items.id > next.items.id)
                    {
                        sourceList[j - 1] = sourceList[j];
                        sourceList[j] = temp;
                    }
                }
            }
        }
        return sourceList;
    }

    private void OnEnable()
    {
        // The listener added here is removed in OnDisable, so a hidden bag does not rebuild on bag
        // changes.
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
        UIEventListener.Get(Btn_Close.gameObject).onClick = OnCloseHandler;
        scrollView.onDragFinished = OnScrollViewDragFinish;
        Singleton<NameManager>.Instance.SetName(Btn_Close.gameObject, "bagClose_btn");
        Singleton<NameManager>.Instance.SetName(itemDetail.Btn_Custom1.gameObject, "using_btn");
        InitUI();
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
        // Clearing the batch timer stops delayed box creation from running after the panel is
        // hidden.
        Singleton<TimerInterval>.Instance.Clear("OnTimerIntervalCreateHeroContentListHandler");
    }

    private void InitUI()
    {
        // Title order matches the BagMenuType list below, and ChangePageItems casts the tab index
        // straight to BagMenuType, so tabs and enum values must line up.
        string[] titles = { Locallanguage.Get("sy_tower_11"), Locallanguage.Get("sy_bag_11"), Locallanguage.Get("sy_bag_19"), Locallanguage.Get("sy_bag_20"), Locallanguage.Get("sy_bag_21") };
        tabMenu.InitUI(PartType.Bag, 0, titles, OnTabMenuSelectedHandler);
        Singleton<NameManager>.Instance.SetName(tabMenu.GetTabMenu(2).gameObject,"tabWater");

        tabMenu.ChangeData(new List<object> { BagMenuType.All, BagMenuType.Equip, BagMenuType.Consume, BagMenuType.SoulStone, BagMenuType.Scroll });
    }

    private void OnCloseHandler(GameObject go)
    {
        _oldTabMeunIndex = 0;
        UIManager.mInstance.Close(HudType.BagPanel);

        Singleton<BacktrackManager>.Instance.Back(1);
    }

    public void OnTabMenuSelectedHandler(int index)
    {

        // Only clicks by the player update the remembered tab; selections made by code leave it
        // alone.
        if (tabMenu.IsHandSeclected)
        {
            _oldTabMeunIndex = index;
        }

        ChangePageItems(index);
    }

    private void OnBagItemsChangedHandler()
    {
        // Passing false keeps the old scroll value and selected box when the contents change under
        // the current tab.
        ChangePageItems(tabMenu.SelectedIndex, false);
    }

    private void ChangePageItems(int index, bool isHandSelect = true)
    {
        scrollView.ResetPosition();
        // The scroll view is put back at its fixed start position before the grid is rebuilt.
        scrollView.transform.localPosition = new Vector3(-264f, 270f, 0f);

        // The detail panel is hidden until SetPageShow decides whether a selection exists.
        itemDetail.gameObject.SetActive(false);

        if (_itemList == null)
        {
            _itemList = new List<ItemsTableData>();
        }
        _itemList.Clear();

        _isHandSelect = isHandSelect;
        // The list built above is replaced here by a fresh list from the filter.
        _itemList = GetResultItemTableDataList((BagMenuType)index);
        NGUITools.SetActive(Obj_NoInfo.gameObject, _itemList.Count <= 0);
       
        
        
        // Up to 25 boxes are filled now; the timer asks for _itemList.Count - 25 further calls,
        // each adding up to 5 boxes. With 40 items, 25 show at once and three calls add the last
        // 15; the remaining calls find itemcount at the end and do nothing.
        CreateItemList(25);
        if(_itemList.Count > 25) {
            Singleton<TimerInterval>.Instance.Add("OnTimerIntervalCreateHeroContentListHandler", OnTimerIntervalCreateHeroOwnContentListHandler, 0.1f, 1, _itemList.Count - 25);
        }
        

        SetPageShow();
    }

    private void SetPageShow()
    {

        if (_itemBoxList.Count > 0)
        {
            // A tab click scrolls to the top and selects the first box; a refresh restores the
            // saved scroll value and keeps the previously selected box object, which now shows
            // whatever item the rebuild put in that pool slot.
            if (_isHandSelect)
            {
                scrollBar.value = 0;
                _oldSelectedItemBox = _itemBoxList[0];
            }
            else
            {
                scrollBar.value = _oldScrollBarValue;
                _oldSelectedItemBox = _oldSelectedItemBox;
            }
        }
        else
        {
            scrollBar.value = 0;
            _oldSelectedItemBox = null;

        }
        // A box is selected and the detail panel shown only when a box and at least one item
        // exist.
        if (_oldSelectedItemBox != null && _itemList.Count > 0)
        {
            OnSelectedItemBoxHandler(_oldSelectedItemBox);
        }
        NGUITools.SetActive(itemDetail.gameObject, (_oldSelectedItemBox != null && _itemList.Count > 0) ? true : false);


        // The edge masks are updated right away instead of waiting for the next drag.
        OnScrollViewDragFinish();
    }

    private void OnScrollViewDragFinish()
    {
        // The top mask shows once the view has scrolled past 0.01 and the bottom mask while it is
        // below 0.99; at value 0 only the bottom mask is visible.
        if (scrollBar.value > 0.01)
        {
            NGUITools.SetActive(Spr_MaskTop.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Spr_MaskTop.gameObject, false);
        }

        if (scrollBar.value < 0.99)
        {
            NGUITools.SetActive(Spr_MaskBottom.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Spr_MaskBottom.gameObject, false);
        }
    }

    private void OnSelectedItemBoxHandler(ItemBox itemBox)
    {
        // Every pooled box is deselected first, so only one box is ever marked selected.
        SetItemBoxNoSelected();
        itemBox.SetSelected(true, true);
        _oldSelectedItemBox = itemBox;
        // The scroll value saved here is what a later bag refresh restores.
        _oldScrollBarValue = scrollBar.value;


        // The detail panel gets the callback that reselects the hand-picked tab.
        itemDetail.OnSelectedOldTabMenuHandler = OnSelectedOldTabMenuHandler;
        itemDetail.ChangeData(itemBox.ProtoItemInfo);
        itemDetail.gameObject.SetActive(true);
    }

    private void SetItemBoxNoSelected()
    {
        for (int i = 0; i < _itemBoxList.Count; i++)
        {
            _itemBoxList[i].SetSelected(false, true);
        }
    }

    private void OnSelectedOldTabMenuHandler()
    {
        tabMenu.SelectByIndex(_oldTabMeunIndex);
    }

    private void CreateItemList(int num)
    {
        // Pooled boxes are hidden, not destroyed, and the three cursors restart at zero so boxes
        // are reused from the first slot.
        HideAllItemBox();
        _index = 0;
        itemBoxCount = 0;
        itemcount = 0;
        // The request is capped at the list size; m_isFinish records whether all items fit in this
        // first batch.
        if (num > _itemList.Count)
        {
            num = _itemList.Count;
            m_isFinish = true;
        }
        else
        {
            m_isFinish = false;
        }
        for (int i = 0; i < num; i++)
        {

            // Items with no ProtoItemInfo from ItemsCore still advance itemcount but take no grid
            // cell.
            game.module.question.ProtoItemInfo itemInfo = Singleton<ItemsCore>.Instance.FindProtoItemInfo(_itemList[i].items.id);
            if (itemInfo == null)
            {
                itemcount++;
                continue;
            }
            // Cells are 103 units apart in five columns, offset by (58, -78). For example, cell 7
            // is column 2, row 1, placed at (264, -181).
            SetItemBoxData(itemInfo.template_id, itemInfo.count).transform.localPosition = new Vector3(((itemBoxCount % 5) * 103) + 58, ((itemBoxCount / 5) * -103) - 78, 0);
            itemBoxCount++;
            itemcount++;
        }

        // Scrolling is enabled only when this first batch fills more than 20 cells, that is more
        // than four rows.
        scrollView.enabled = itemBoxCount > 20;
    }

    private void CreateResidueHero(int num = 5)
    {
        if (itemcount < _itemList.Count)
        {
            int count = _itemList.Count - itemcount;
            // The batch is capped at the items left, so the last call may add fewer than five
            // boxes.
            if (num >= count)
            {
                num = count;
            }
            for (int i = 0; i < num; i++)
            {
                // The index comes from itemcount, which advances for every item. A missing
                // ProtoItemInfo is skipped without taking a grid cell.
                game.module.question.ProtoItemInfo itemInfo = Singleton<ItemsCore>.Instance.FindProtoItemInfo(_itemList[itemcount].items.id);
                if (itemInfo == null)
                {
                    itemcount++;
                    continue;
                }
                SetItemBoxData(itemInfo.template_id, itemInfo.count).transform.localPosition = new Vector3(((itemBoxCount % 5) * 103) + 58, ((itemBoxCount / 5) * -103) - 78, 0);
                itemBoxCount++;
                itemcount++;
            }
        }

    }

    private void OnTimerIntervalCreateHeroOwnContentListHandler()
    {
        CreateResidueHero(5);
    }

    /// <summary>
    /// Takes the next pooled box, fills it with the template id and count, and shows it. Two
    /// specific template ids also get fixed names through NameManager.
    /// </summary>
    private ItemBox SetItemBoxData(int id, int count)
    {
        _itemBox = GetItemBox();
        if (null != _itemBox)
        {
            _itemBox.ChangeData(id, count, GridItemNumType.Custom);

            if (id == 11130001)
            {
                Singleton<NameManager>.Instance.SetName(_itemBox.gameObject, "guide_item");
            }
            if (id == 11050001)
            {
                Singleton<NameManager>.Instance.SetName(_itemBox.gameObject, "water_item");
            }
            NGUITools.SetActive(_itemBox.gameObject, true);
        }
        return _itemBox;
    }

    private ItemBox GetItemBox()
    {
        ItemBox itembox = null;
        // Past the end of the pool a new box is created under the scroll view and wired to the
        // selection handler; otherwise the existing box at the cursor is reused.
        if (_index >= _itemBoxList.Count)
        {
            if (null != scrollView)
            {
                itembox = Singleton<HudManager>.Instance.CreateItemBox(scrollView.transform);
            }
            if (null != itembox)
            {
                itembox.OnClickHandler = OnSelectedItemBoxHandler;
            }
            _itemBoxList.Add(itembox);
        }
        else
        {
            itembox = _itemBoxList[_index];
        }
        _index++;
        return itembox;
    }
    private void CreatePartItemBox(int num, int id , int count)
    {
        if (num <= _itemBoxList.Count)
        {
            for (int i = 0; i < num; i++)
            {
                ItemBox itembox = Singleton<HudManager>.Instance.CreateItemBox(scrollView.transform);
                itembox.OnClickHandler = OnSelectedItemBoxHandler;
                _itemBoxList.Add(itembox);

                itembox = GetItemBox();
                itembox.ChangeData(id, count, GridItemNumType.Custom);
                if (id == 11130001)
                {
                    Singleton<NameManager>.Instance.SetName(itembox.gameObject, "guide_item");
                }
                if (id == 11050001)
                {
                    Singleton<NameManager>.Instance.SetName(itembox.gameObject, "water_item");
                }
                NGUITools.SetActive(itembox.gameObject, true);
            }
        }
    }

    /// <summary>
    /// With isDel the boxes are destroyed and the list is emptied, so GetItemBox creates fresh
    /// ones; without it they are only deactivated and stay in the pool.
    /// </summary>
    private void HideAllItemBox(bool isDel = false)
    {
        for (int i = 0; i < _itemBoxList.Count; i++)
        {
            if (isDel)
            {
                Destroy(_itemBoxList[i].gameObject);
            }
            else 
            {
                _itemBoxList[i].gameObject.SetActive(false);
            }
        }
        if (isDel)
        {
            _itemBoxList.Clear();
        }
    }
}
