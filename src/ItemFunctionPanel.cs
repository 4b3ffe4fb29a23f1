/*
 * Hosts a horizontal row of item popups inside one UI panel. Show builds a popup from a prefab
 * named after its ItemFuncType, optionally closing others first, hands it its parameters and
 * re-centres the row. The Close overloads remove popups and, once none remain, close the whole
 * panel through UIManager. Each popup reports its own close through OnInsideCloseHandler, which
 * comes back here. The add and remove callbacks fire in Start and OnDisable, and both are cleared
 * on disable.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemFunctionPanel : BasePanelScript
{
    #region 变量声明
    public Callback OnAddToStageHandler;
    public Callback OnRemoveFormStageHandler;
    public Transform Parent;
    public UISprite Spr_Mask;

    private ItemFuncBase _ItemFuncBase;
    private float _tweenTime;

    private List<ItemFuncBase> _itemFuncList = new List<ItemFuncBase>();
    private static ItemFunctionPanel _instance;
    #endregion

    #region Mono 及 事件处理
    void OnEnable()
    {
    }
    void Start()
    {
        if (OnAddToStageHandler != null)
        {
            OnAddToStageHandler();
        }
    }

    void OnDisable()
    {
        if (OnRemoveFormStageHandler != null)
        {
            OnRemoveFormStageHandler();
        }
        OnRemoveFormStageHandler = null;
        OnAddToStageHandler = null;
    }

    public static ItemFunctionPanel Instance
    {
        get
        {
            // Looked up through UIManager on first use and cached in a static field afterwards.
            if (_instance == null)
            {
                _instance = UIManager.mInstance.GetTarget<ItemFunctionPanel>(HudType.ItemFunctionPanel);
            }
            return _instance;
        }
    }
    #endregion
    #region 公有方法
    public void Close()
    {
        CloseAllContent();
        UIManager.mInstance.Close(HudType.ItemFunctionPanel, PanelCloseType.None);
    }

    public void Close(ItemFuncType itemFuncType)
    {
        // Walks backwards so RemoveAt does not shift entries not yet visited.
        for (int i = _itemFuncList.Count - 1; i >= 0; i--)
        {
            if (i >= _itemFuncList.Count)
                continue;
            if (_itemFuncList[i].ItemFuncType == itemFuncType)
            {
                // This overload destroys the Content object, while Close(ItemFuncBase) destroys
                // the popup's own GameObject.
                GameObject.Destroy(_itemFuncList[i].Content);
                _itemFuncList.RemoveAt(i);
            }
        }
        CloseOrResetPosition();
    }
    public void Close(ItemFuncBase itemFunc)
    {
        for (int i = _itemFuncList.Count - 1; i >= 0; i--)
        {
            if (i >= _itemFuncList.Count)//防止在关同时不间断的操作，因i<_itemFuncList.count此条件当_itemFuncList.count = 3时进入循环当i==3时删除一个后_itemFuncList.count == 2但i还是==3执行后面操作就会报错，所以加这句话作为一个强制保护
                continue;
            if (_itemFuncList[i] == itemFunc)
            {
                _itemFuncList.RemoveAt(i);
                GameObject.Destroy(itemFunc.gameObject);
            }
        }
        CloseOrResetPosition();
    }
    public void Close(int index)
    {
        // Out-of-range indexes are ignored. Unlike the other overloads, this one neither re-lays
        // out the row nor closes the empty panel.
        if (_itemFuncList.Count == 0 || index < 0 || index >= _itemFuncList.Count)
            return;
        GameObject.Destroy(_itemFuncList[index].Content);
        _itemFuncList.RemoveAt(index);
    }
    public ItemFuncBase GetItemFunc(int index)
    {
        if (_itemFuncList.Count == 0)
        {
            return null;
        }
        // Clamps instead of failing: with 3 popups, index 7 gives the last one and -1 the first.
        index = Mathf.Min(Mathf.Max(0, index), _itemFuncList.Count - 1);
        return _itemFuncList[index];
    }
    public ItemFuncBase GetItemFunc(ItemFuncType itemFuncType)
    {
        // Searching from the end returns the most recently shown popup of that type.
        for (int i = _itemFuncList.Count - 1; i >= 0; i--)
        {
            if (_itemFuncList[i].ItemFuncType == itemFuncType)
            {
                return _itemFuncList[i];
            }
        }
        return null;
    }
    public bool GetExist(ItemFuncType itemFuncType)
    {
        for (int i = _itemFuncList.Count - 1; i >= 0; i--)
        {
            if (_itemFuncList[i].ItemFuncType == itemFuncType)
            {
                return true;
            }
        }
        return false;
    }
    public ItemFuncBase Show(ItemFuncType itemFuncType, bool addOpen = false, bool closeSameType = true, bool alignPosition = true)
    {
        // Without addOpen every popup is replaced. With it, only same-type popups are replaced,
        // and none if closeSameType is false.
        if (!addOpen)
        {
            CloseAllContent();
        }
        else if (closeSameType)
        {
            Close(itemFuncType);
        }
        // Registered as open after the old popups are closed (which may close the panel), so the
        // panel is open for each new popup.
        UIManager.mInstance.AddOpen(HudType.ItemFunctionPanel, PanelCloseType.None);
        _ItemFuncBase = CreateItemFunc(itemFuncType);
        // The popup's own close routes back to Close(ItemFuncBase), so the list and layout stay in
        // step.
        _ItemFuncBase.OnInsideCloseHandler = OnItemFuncCloseHandler;
        _itemFuncList.Add(_ItemFuncBase);
        if (alignPosition)
        {
            ResetPosition();
        }
        return _ItemFuncBase;
    }
    public ItemFuncBase Show(object param, ItemFuncType itemFuncType, bool addOpen = false, bool closeSameType = true)
    {
        // Layout is skipped in the inner Show and done after ChangeData, so the row is placed once
        // the popup has its data.
        _ItemFuncBase = Show(itemFuncType, addOpen, closeSameType, false);
        _ItemFuncBase.ChangeData(new object[] { param });
        ResetPosition();
        return _ItemFuncBase;
    }
    public ItemFuncBase Show(object param1, object param2, ItemFuncType itemFuncType, bool addOpen = false, bool closeSameType = true)
    {
        _ItemFuncBase = Show(itemFuncType, addOpen, closeSameType, false);
        _ItemFuncBase.ChangeData(new object[] { param1, param2 });
        ResetPosition();
        return _ItemFuncBase;
    }
    public ItemFuncBase Show(object param1, object param2, object param3, ItemFuncType itemFuncType, bool addOpen = false, bool closeSameType = true)
    {
        _ItemFuncBase = Show(itemFuncType, addOpen, closeSameType, false);
        _ItemFuncBase.ChangeData(new object[] { param1, param2, param3 });
        ResetPosition();
        return _ItemFuncBase;
    }
    public ItemFuncBase Show(object param1, object param2, object param3, object param4, ItemFuncType itemFuncType, bool addOpen = false, bool closeSameType = true)
    {
        _ItemFuncBase = Show(itemFuncType, addOpen, closeSameType, false);
        _ItemFuncBase.ChangeData(new object[] { param1, param2, param3, param4 });
        ResetPosition();
        return _ItemFuncBase;
    }
    #endregion
    #region 事件处理

    #endregion
    #region 私有方法
    void CloseOrResetPosition()
    {
        if (_itemFuncList.Count > 0)
        {
            ResetPosition();
        }
        else
        {
            Close();
        }
    }
    public void ResetPosition()
    {
        if (_itemFuncList.Count == 0)
            return;
        float n = (float)(_itemFuncList.Count / 2 + 0.5f);//当_itemFuncList.count=1时，n为一，n/2这里是1/2所以值为零所以75就消失了，为了解决这个问题将n赋值那里改为"(float)(_itemFuncList.Count / 2 + 0.5f);"
        // Even counts shift by half the first popup's width. Two popups 400 wide give halfLength 1
        // and w 200, so x is -200 and 200 before offsetX.
        float w = (_itemFuncList.Count % 2 == 0) ? (float)(_itemFuncList[0].Width / 2) : 0;
        int halfLength = Mathf.FloorToInt(n);
        for (int i = 0; i < _itemFuncList.Count; i++)
        {
            _itemFuncList[i].transform.localPosition = new Vector3(((i - halfLength) * _itemFuncList[i].Width + _itemFuncList[i].offsetX) + w, _itemFuncList[i].offsetY, 0);
        }
        ChangeCloseBtnState();
    }
    void ChangeCloseBtnState()
    {
        if (_itemFuncList.Count == 0)
            return;
        ItemFuncBase itemFunc;
        // Only one popup is touched: a lone popup gets its close button state set to true, and
        // with two or more the second-to-last gets false.
        if (_itemFuncList.Count < 2)
        {
            itemFunc = _itemFuncList[_itemFuncList.Count - 1];
            itemFunc.ChangeCloseBtnState(true);
        }
        else
        {
            itemFunc = _itemFuncList[_itemFuncList.Count - 2];
            itemFunc.ChangeCloseBtnState(false);
        }
    }

    ItemFuncBase CreateItemFunc(ItemFuncType itemFuncType)
    {
        // The prefab path is the enum name, so each ItemFuncType needs a matching prefab under
        // ItemFunctionPanel/Functions.
        ItemFuncBase itemFunc = Singleton<HudManager>.Instance.Create<ItemFuncBase>("ItemFunctionPanel/Functions/" + itemFuncType, Parent);
        itemFunc.gameObject.SetActive(true);
        // The z of -500 lasts only until ResetPosition, which sets z to 0.
        itemFunc.transform.localPosition = new Vector3(0, 0, -500);
        return itemFunc;
    }
    void CloseAllContent()
    {
        // Empties the list but leaves the panel itself open, unlike Close().
        for (int i = _itemFuncList.Count - 1; i >= 0; i--)
        {
            GameObject.Destroy(_itemFuncList[i].Content);
        }
        _itemFuncList.Clear();
    }
    #endregion
    void OnMaskClickHandler(GameObject go = null)
    {
        // Closes every popup and the panel itself.
        this.Close();
    }
    void OnItemFuncCloseHandler(ItemFuncBase itemFunc)
    {
        Close(itemFunc);
    }
}
