/*
 * Coordinates the item-combining panel: a top strip of picked items, a tree view for items that
 * have child nodes, and a source list for items that don't. InitUI wires the child callbacks and
 * then loads the root item into the strip. That load synchronously selects the root and reaches
 * OnItemSelectedHandler. Each selection loads the item's data, sets the title, pushes a strip node
 * and shows either the tree or the source list. When the panel is disabled, the strip's node ids
 * are appended to GameCore.HeChengTreeList, and AutoJump replays them later.
 */
using UnityEngine;

public class HeChengContent : ItemFuncBase, IItemFunc
{
    public Callback OnHeChengCompletedHandler;

    public UILabel Lab_Title;

    private int _itemId;

    private ItemsTableData _itemData;

    public HcTopContent hcTopContent;

    public HcTreeContent hcTreeContent;

    public HcSourceContent hcSourceContent;

    private HeChengData _heChengData;

    private int _isHeCheng;

    public HeChengContent()
    {
    }

    public override void InitEnable()
    {
        base.InitEnable();
    }

    public override void InitStart()
    {
        base.InitStart();
    }

    public override void InitDisable()
    {
        base.InitDisable();
        // Saves the current path before the panel goes away, so AutoJump can rebuild it.
        hcTopContent.UpdateSelectedItemList();
    }

    #region IItemFunc

    public override GameObject Content
    {
        get
        {
            return this.gameObject;
        }
    }

    public override ItemFuncType ItemFuncType
    {
        get
        {
            return ItemFuncType.HeChengContent;
        }
    }

    public override int Width
    {
        get
        {
            return 444;
        }
    }

    public override int offsetY
    {
        get
        {
            return 0;
        }
    }

    #endregion

    public void ChangeData(int id)
    {
        _itemId = id;
        InitUI();
    }

    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        // args[0] must be a boxed int; any other type throws on the cast.
        _itemId = (int)args[0];
        InitUI();
    }

    public void AutoJump()
    {
        if (Singleton<GameCore>.Instance.HeChengTreeList.Count == 0)
        {
            return;
        }

        JumpNextNodeHandler();
    }

    private void JumpNextNodeHandler()
    {
        if (Singleton<GameCore>.Instance.HeChengTreeList.Count == 0)
        {
            return;
        }

        // Each entry is taken from the front and removed before it is selected, so entries replay
        // in saved order, the list ends up empty, and the recursion depth equals the list length.
        ItemVo itemVo = Singleton<GameCore>.Instance.HeChengTreeList[0];
        Singleton<GameCore>.Instance.HeChengTreeList.RemoveAt(0);
        OnItemSelectedHandler(itemVo.Id, itemVo.Flag);
        JumpNextNodeHandler();
    }

    private void InitUI()
    {
        // The tree/leaf counter starts again from zero for every new root item.
        _isHeCheng = 0;
        // Must be assigned before hcTopContent.ChangeData, because that call selects the root
        // straight away and invokes this handler.
        hcTopContent.OnItemSelectedHandler = OnItemSelectedHandler;
        hcTreeContent.OnHeChengCompletedHandler = HeChengCompletedHandler;
        hcTopContent.ChangeData(_itemId);
        hcTreeContent.OnClickHandler = OnItemSelectedHandler;
        hcTreeContent.OnPrevNodeHandler = OnPrevNodeHandler;
    }

    private void OnItemSelectedHandler(int id, bool isFirstLevel = false)
    {
        // The result is read below without a null check, so every selectable id needs HeChengCore
        // data.
        _heChengData = Singleton<HeChengCore>.Instance.GetData(id);
        ItemsTableData itemsTableData = Singleton<ItemsCore>.Instance.GetData(id);
        if (itemsTableData != null)
        {
            Lab_Title.text = Locallanguage.Get(itemsTableData.items.name);
        }
        else
        {
            Lab_Title.text = string.Empty;
        }
        hcTopContent.PushNodeBox(id);
        NGUITools.SetActive(hcTreeContent.gameObject, false);
        NGUITools.SetActive(hcSourceContent.gameObject, false);
        // Items with child nodes count +1 and open the tree; leaf items count -1 and open the
        // source list. For example, root tree then leaf gives 1 then 0.
        if (_heChengData.HeChengType == HeChengType.HasNode)
        {
            _isHeCheng++;
            NGUITools.SetActive(hcTreeContent.gameObject, true);
            hcTreeContent.ChangeData(_heChengData, isFirstLevel);
        }
        else
        {
            _isHeCheng--;
            NGUITools.SetActive(hcSourceContent.gameObject, true);
            hcSourceContent.ChangeData(_heChengData, OnRetrunHandler);
        }
    }

    private void OnPrevNodeHandler()
    {
        hcTopContent.GoPrevNode();
    }

    private void OnRetrunHandler()
    {
        // A counter of 0 or more steps back one level in the strip. A negative counter, for
        // example when the root is itself a leaf (-1), closes the panel. Stepping back selects
        // again and so changes the counter again.
        if (_isHeCheng >= 0)
        {
            OnPrevNodeHandler();
        }
        else
        {
            Close();
        }
    }

    private void HeChengCompletedHandler()
    {
        if (OnHeChengCompletedHandler != null)
        {
            OnHeChengCompletedHandler();
        }
    }
}
