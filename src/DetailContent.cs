/*
 * Builds a detail panel for one owned item. ChangeData looks up the item's table data by its
 * template id, then InitUI picks a set of tab sections from the item type and instantiates one
 * DetailTabItem per section under a UITable. Each tab gets a clear callback, so it can ask this
 * panel to destroy it and drop it from the tracked list. When the table repositions, the scroll
 * view is snapped back to its starting offset.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.question;

public class DetailContent : ItemFuncBase, IItemFunc
{
    public UITable table;
    public UIScrollView scrollView;
    
    private ProtoItemInfo _protoItemInfo;
    private ItemsTableData _itemsTableData;
    private List<DetailTabItem> _detailTabItemList = new List<DetailTabItem>();

    public DetailContent()
    {
    }
    
    // ==========继方法==========
    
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
    }
    
    // ==========回调方法==========
    
    private void OnCloseBtnHandler(GameObject go)
    {
        if (OnInsideCloseHandler != null)
            OnInsideCloseHandler(this);
    }
    
    // ==========内部方法========== 
    
    // ==========公共方法==========

    // ==========属性==========
    
    public override GameObject Content
    {
        get { return gameObject; }
    }
    
    public override ItemFuncType ItemFuncType
    {
        get { return global::ItemFuncType.DetailContent; }
    }
    
    public override int Width
    {
        get { return 654; }
    }

    public override int offsetY
    {
        get { return 0; }
    }
    
    // ==========设置数据==========
    
    public void ChangeData(ProtoItemInfo protoItemInfo)
    {
        _protoItemInfo = protoItemInfo;
        // The template id of the proto item selects the ItemsTableData that decides which tabs
        // appear.
        _itemsTableData = Singleton<ItemsCore>.Instance.GetData(_protoItemInfo.template_id);
        
        InitUI();
    }
    
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        
        // The first argument must be a ProtoItemInfo; the as-cast yields null for anything else,
        // and the next line dereferences it.
        _protoItemInfo = args[0] as ProtoItemInfo;
        _itemsTableData = Singleton<ItemsCore>.Instance.GetData(_protoItemInfo.template_id);
        
        InitUI();
    }
    
    // ==========界面初始化==========

    // 初始化界面
    private void InitUI()
    {
        // Type 9 gets source, synthesis and hero tabs; types 1, 2 and 10 get source and synthesis;
        // type 3 gets only source. Every other type, including 4, 8 and 13, gets a single text
        // tab.
        switch (_itemsTableData.items.type)
        {
            case 9:
                {
                    GetDetailTabItem(DetailTabType.ItemSource);
                    GetDetailTabItem(DetailTabType.HeChengEquip);
                    GetDetailTabItem(DetailTabType.EquipHero);
                }
                break;
            case 1:
            case 2:
            case 10:
                {
                    GetDetailTabItem(DetailTabType.ItemSource);
                    GetDetailTabItem(DetailTabType.HeChengEquip);
                }
                break;
            case 3:
                {
                    GetDetailTabItem(DetailTabType.ItemSource);
                }
                break;
            case 4:
            case 8:
            case 13:
                {
                    GetDetailTabItem(DetailTabType.Text);
                }
                break;

            default:
                {
                    GetDetailTabItem(DetailTabType.Text);
                }
                break;
        }

        // The reset is assigned as the reposition callback, so it runs when the table lays out the
        // tabs rather than immediately.
        table.onReposition = onReposition;
    }

    private void onReposition()
    {
        // Moving the view to y 240 and the clip offset to -240 cancel each other out, so the
        // content shows from its top.
        scrollView.transform.localPosition = new Vector3(0, 240, 0);
        scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -240);
    }
    
    // 获取项
    private DetailTabItem GetDetailTabItem(DetailTabType tabType)
    {
        GameObject itemPrefab = Instantiate(Singleton<HudLoader>.Instance.Load("ItemFunctionPanel/Detail/DetailTabItem")) as GameObject;
        // The parent is set first, then scale and position are reset, so the tab starts at the
        // table origin at unit scale, ready for the table layout.
        itemPrefab.transform.parent = table.gameObject.transform;
        itemPrefab.transform.localScale = Vector3.one;
        itemPrefab.transform.localPosition = Vector3.zero;
        
        DetailTabItem detailTabItem = itemPrefab.GetComponent<DetailTabItem>();
        _detailTabItemList.Add(detailTabItem);
        
        detailTabItem.OnClearHandler = OnClearHandler; //这个func须在ChangeData之前写,不然这个方法不会执行。
        detailTabItem.ChangeData(_itemsTableData, tabType);
        
        return detailTabItem;
    }
    
    // 处理清理项
    private void OnClearHandler(DetailTabItem item)
    {        
        // The loop walks backwards so RemoveAt does not shift entries that have not been visited
        // yet.
        for (int i = _detailTabItemList.Count - 1; i >= 0; i--) 
        {
            if (item == _detailTabItemList[i])
            {
                Destroy(item.gameObject);
                _detailTabItemList.RemoveAt(i);
            }
        }        
    }
    
}
