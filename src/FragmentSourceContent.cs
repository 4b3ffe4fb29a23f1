/*
 * Shows how a hero's soul fragments are obtained. ChangeData takes a hero id, and the private
 * ChangeData resolves the hero's soul item, its synthesis entry and stage list, the owned count,
 * and the count needed to evolve. InitUI then writes the progress and an optional description, and
 * rebuilds one FragmentSourceItem per nonzero stage inside the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.question;
using game.module.equip;

public class FragmentSourceContent : ItemFuncBase, IItemFunc
{
    public UILabel Lab_Title;
    public UILabel Lab_Progress;
    public UILabel Lab_Desc;
    public UIScrollBar scrollBar;
    public UIScrollView scrollView;
    
    /// <summary>
    /// Holds only the last item created; _itemList tracks all of them.
    /// </summary>
    private FragmentSourceItem _fragmentSourceItem;
    private int _heroId;
    private int _soulId;
    private int _ownSoulNum;
    private int _needSoulNum;
    private HeroInfo _heroInfo;
    private HeroCore _heroCore;
    private ProtoItemInfo _itemInfo;
    private HeChengModel _heChengModel;
    private ItemsTableData _itemsTableData;
    private List<int> _stageList;
    private List<FragmentSourceItem> _itemList = new List<FragmentSourceItem>();

    public FragmentSourceContent()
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
    
    // ==========公共方法==========
    
    // ==========属性==========
    
    public override GameObject Content
    {
        get { return gameObject; }
    }
    
    public override ItemFuncType ItemFuncType
    {
        get { return global::ItemFuncType.FragmentSourceContent; }
    }
    
    public override int Width
    {
        get { return 500; }
    }

    public override int offsetY
    {
        get { return 0; }
    }
    
    // ==========设置数据==========
    
    public void ChangeData(int id)
    {
        _heroId = id;
        // The parameterless overload must run first, since InitUI reads every value it sets.
        ChangeData();
        InitUI();
    }
    
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        
        _heroId = (int)args[0];
        ChangeData();
        InitUI();
    }
    
    private void ChangeData()
    {
        _heroInfo = Singleton<PlayerCore>.Instance.FindHeroInfo(_heroId);
        _heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(_heroId);
        
        _soulId = _heroCore.heroModel.soul;
        _heChengModel = CTable<int, HeChengModel, HeChengList>.Find(_soulId);
        // Stage ids for the soul item; zero entries are skipped when rows are built.
        _stageList = CFTools.AddIntList(_heChengModel.stage);
        Debug.Log("soulId:" + _soulId);
        _itemInfo = null;
        // A soul item missing from the player's item map counts as 0 owned.
        if (NetData.mPlayerData.itemMap.ContainsKey(_soulId))
        {
            _itemInfo = NetData.mPlayerData.itemMap[_soulId];
        }
        _ownSoulNum = _itemInfo != null ? _itemInfo.count : 0;
        _needSoulNum = GameAssistManager.GetEvolutionNeedFragmentNum(_heroId);
    }
    
    // ==========界面初始化==========
    
    // 初始化界面
    private void InitUI()
    {
        // Progress reads owned over needed, such as 12/30.
        Lab_Progress.text = Locallanguage.Get("sy_bag_17") + ":" + _ownSoulNum + "/" + _needSoulNum;
        
        // With a description, the list moves down 34 units to y 136 to make room; without one, the
        // list starts at 170 and the label is cleared.
        if (_heChengModel.text != null && _heChengModel.text != string.Empty)
        {
            Lab_Desc.text = Locallanguage.Get(_heChengModel.text);
            scrollView.transform.localPosition = new Vector3(-215, 136, 0);
        }
        else
        {
            scrollView.transform.localPosition = new Vector3(-215, 170, 0);
            Lab_Desc.text = string.Empty;
        }
        
        ClearItemList();
        // The clip offset and bar value are reset so the rebuilt list shows from its start.
        scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(210, -210);
        scrollBar.value = 0;
        for (int i = 0; i < _stageList.Count; i++)
        {
            if (_stageList[i] == 0) continue;
            GameObject item = Singleton<HudManager>.Instance.Create("ItemFunctionPanel/Items/FragmentSourceItem", scrollView.transform);
            // Rows are placed by the original index, so a skipped zero stage leaves an 80-unit
            // gap. The third argument is true for every index except the last.
            item.transform.localPosition = new Vector3(0, -80 * i, 0);
            _fragmentSourceItem = item.GetComponent<FragmentSourceItem>();
            _fragmentSourceItem.ChangeData(i, _stageList[i], i < _stageList.Count - 1);
            _itemList.Add(_fragmentSourceItem);
        }
    }
    
    private void ClearItemList()
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            Destroy(_itemList[i].gameObject);
        }
        _itemList.Clear();
    }
}
