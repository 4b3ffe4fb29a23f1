/*
 * Shows an equipment item's details for one hero. ChangeData stores the EquipData and hero id, and
 * InitUI fills the item box, name, owned count, the attribute list with enchant bonuses, and the
 * bottom button. InitBottomUI maps the equipment status to an EquipAttributeStatus and a button
 * label. OnCustomBtnHandler acts on that status: it raises OnCallbackHandler to equip, jumps to
 * the enhance part for equipped gear, or opens a synthesis panel whose add, remove, complete and
 * close events refresh or close this one. While enabled, the panel listens for bag changes to keep
 * the owned count current.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.equip;

public class EquipAttributeContent : ItemFuncBase, IItemFunc
{
    /// <summary>
    /// Raised only when the stored status is Equip, with the current equip data.
    /// </summary>
    public Callback<EquipData, EquipAttributeStatus> OnCallbackHandler;
    
    public UILabel Lab_Name;
    public UILabel Lab_Num;
    public UILabel Lab_Price;
    public UILabel Lab_Attribute;
    public UILabel Lab_Desc;
    public UILabel Lab_Vent;
    public UILabel Lab_Lv;
    
    public GameObject Obj_Desc;
    
    public UIButton Btn_Custom0;
    public UILabel Lbl_Custom0;
    
    private int _heroId;
    private ItemBox _itemBox;
    private EquipData _equipData;
    private ItemsTableData _itemsTableData;
    /// <summary>
    /// Set by InitBottomUI from the equipment status and read by OnCustomBtnHandler and
    /// ExecuteNextStep.
    /// </summary>
    private EquipAttributeStatus _EquipAttributeStatus;
    private HeroInfo _heroInfo;
    
    /// <summary>
    /// The synthesis panel opened from this one, kept so ExecuteNextStep can call AutoJump on it.
    /// </summary>
    private HeChengContent _HeChengContent;

    public EquipAttributeContent()
    {
    }
    
    // ==========继方法==========
    
    public override void InitEnable()
    {
        base.InitEnable();
        
        // Paired with the RemoveListener in InitDisable, so the handler does not stay registered
        // while the panel is disabled.
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
        Singleton<NameManager>.Instance.SetName(Btn_Custom0.gameObject, "useWeapon_btn");
    }
    
    public override void InitStart()
    {
        base.InitStart();
        
        UIEventListener.Get(Btn_Custom0.gameObject).onClick = OnCustomBtnHandler;
    }

    
    public override void InitDisable()
    {
        base.InitDisable();
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
        Debug.Log(_equipData.equipStatus);
    }
    
    // ==========回调方法==========
    
    private void OnCustomBtnHandler(GameObject go)
    {
        switch (_EquipAttributeStatus)
        {
            case EquipAttributeStatus.Equip:
                {
                    if (OnCallbackHandler != null)
                        OnCallbackHandler(_equipData, EquipAttributeStatus.Equip);
                }
                break;
            case EquipAttributeStatus.Equiped:
                {
                    Close();
                    // Closes this panel and then the UI manager before switching to the enhance
                    // part with the hero's template id.
                    UIManager.mInstance.Close();
                    Singleton<GameStatus>.Instance.Go(PartType.Enhance, new object[]{_heroInfo.template_id});

                    // The equipment and the hero template id are stored on the enchant core, then
                    // announced with the record message.
                    Singleton<FuMoCore>.Instance.recordEquipData = _equipData;
                    Singleton<FuMoCore>.Instance.recordTemplate_id = _heroInfo.template_id;
                    Messenger<HeroToFumoDataRecordMsg>.Invoke(FuMoChannel.Get(FuMoMsg.HeroToFumoDataRecord), new HeroToFumoDataRecordMsg());
                }
                break;
            case EquipAttributeStatus.HeCheng:
            case EquipAttributeStatus.Source:
                {
                    // Opens the synthesis panel for the equipment's id. Its hooks call
                    // SetButtonGray with false when it is added, rebuild the bottom UI when it is
                    // removed or synthesis completes, and close this panel when it closes.
                    _HeChengContent = ItemFunctionPanel.Instance.Show(_equipData.mID, global::ItemFuncType.HeChengContent, true, true) as HeChengContent;
                    _HeChengContent.OnAddToStageHandler = () => { CFTools.SetButtonGray(Btn_Custom0, false); };
                    _HeChengContent.OnRemoveFormStageHandler = RefreshBottomUI;
                    _HeChengContent.OnHeChengCompletedHandler = RefreshBottomUI;
                    _HeChengContent.OnCloseOuterHandler = OnHeChengCloseHandler;
                }
                break;
            // Any other status only closes the panel.
            default:
                Close();
                break;
        }
    }
    
    // 合成内容关闭时回调
    private void OnHeChengCloseHandler(ItemFuncBase item)
    {
        Close();
    }
    
    private void RefreshBottomUI()
    {
        // The button is passed true first; InitBottomUI may then set it again for the statuses
        // that gray it by whether a synthesis panel exists.
        CFTools.SetButtonGray(Btn_Custom0, true);
        InitBottomUI();
    }

    
    // ==========公共方法==========
    
    // 执行下一步
    public void ExecuteNextStep()
    {
        // Only the synthesis and source statuses advance. The click handler runs with a null
        // object, which it ignores, and the opened synthesis panel is then told to jump on.
        if (_EquipAttributeStatus == EquipAttributeStatus.HeCheng || _EquipAttributeStatus == EquipAttributeStatus.Source)
        {
            OnCustomBtnHandler(null);
            if (_HeChengContent != null)
            {
                _HeChengContent.AutoJump();
            }
        }
    }
    
    // ==========属性==========
    
    public override GameObject Content
    {
        get { return gameObject; }
    }
    
    public override ItemFuncType ItemFuncType
    {
        get { return global::ItemFuncType.EquipAttributeContent; }
    }
    
    public override int Width
    {
        get { return 444; }
    }
    
    public override int offsetY
    {
        get { return 0; }
    }

    // ==========设置数据==========
    
    public void ChangeData(EquipData equipData, int heroId)
    {
        _equipData = equipData;
        _heroId = heroId;
        InitUI();
    }
    
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        
        _equipData = args[0] as EquipData;
        _heroId = (int)args[1];
        InitUI();
    }
    
    // ==========界面初始化==========
    
    // 初始化界面
    private void InitUI()
    {
        // The hero info supplies the level that InitBottomUI compares with the item's required
        // level.
        _heroInfo = Singleton<PlayerCore>.Instance.FindHeroInfo(_heroId);
        
        // The item box is created once at (-150, 210) and reused on later data changes.
        if (_itemBox == null)
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, new Vector3(-150, 210, 0));
        
        _itemBox.ChangeData(_equipData, 0, GridItemNumType.None);
        _itemsTableData = _itemBox.ItemsTableData;
        
        InitTopUI();
        InitCenterUI();
        InitBottomUI();
    }
    
    // 初始化上面UI
    private void InitTopUI()
    {
        Lab_Name.text = Locallanguage.Get(_itemsTableData.items.name);
        Lab_Num.text = "[BBC7D8]" + Locallanguage.Get("sy_bag_01") + "[-] " + "[FFFF00]" + Singleton<ItemsCore>.Instance.GetItemCount(_itemsTableData.items.id) + "[-]";
        Lab_Price.text = _itemsTableData.items.price + "";
    }
    
    // 初始化中间UI
    private void InitCenterUI()
    {
        string attributeStr = string.Empty;
        int index = 0;
        string attvalue;
        float attValue;
        
        // 遍历装备的属性
        foreach (KeyValuePair<AttributeType, float> itr in _itemsTableData.attribute)
        {
            if (itr.Value > 0)
            {
                // Fractions below 1 display as percentages, so 0.5 gives "50%".
                attvalue = itr.Value < 1 ? itr.Value * 100 + "%" : itr.Value + "";
                // Newlines go only between entries, so the text has no trailing line break.
                if (index > 0)
                {
                    attributeStr += "\n"; 
                }
                attributeStr += ("[BBC7D8]" +  GameAssistManager.GetAttributeName(itr.Key) + "[-]" + " [FFFF00]" + attvalue + "[-]");

                // The enchant bonus is the model's per-level value times the enchanting level, so
                // 2 at level 3 adds "+6"; a zero bonus leaves an empty tagged span.
                attValue = Singleton<EnchantCore>.Instance.GetModelAttribute(_equipData.mID,  itr.Key) * _equipData.mEnchantingLevel;
                attributeStr += "  [00FA32]" + (attValue > 0 ? "+" + attValue : string.Empty) + "[-]";
                
                index++;
            }
        }
        
        if (attributeStr == string.Empty)
        {
            Lab_Attribute.text = "[BBC7D8]" + Locallanguage.Get(_itemsTableData.items.tips) + "[-]";

            if (_itemsTableData.items.type == 3)
            {
                List<int> funValueList = CFTools.AddIntList(_itemsTableData.items.function);
                int heroId = funValueList[0];
                int starLevel = funValueList[2];
                HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroId);
                string modelName = Locallanguage.Get(heroCore.heroModel.name_id);
                string str = Locallanguage.GetFormat("it_11031001_03", modelName, starLevel, modelName);
                Lab_Attribute.text = "[BBC7D8]" + str + "[-]";
            }
            else if (_itemsTableData.items.type == 13) //头像框碎片
            {
                // The text key is built from the item id, so id 5001 reads "item_5001_1", and it
                // is formatted with the fragment count for that id.
                Lab_Attribute.text = "[BBC7D8]" +
                                     Locallanguage.GetFormat("item_" + _itemsTableData.items.id + "_1",
                                         PlayerHeadFrameCore.GetFragmentNumberByFragmentId(_itemsTableData.items.id)) +
                                     "[-]";
            }
            
            NGUITools.SetActive(Obj_Desc.gameObject, false);
        }
        else
        {            
            Lab_Attribute.text = attributeStr;            
            Lab_Desc.text = "[BBC7D8]" + Locallanguage.Get(_itemsTableData.items.vent) + "[-]";
            NGUITools.SetActive(Obj_Desc.gameObject, true);
        }
        
        float offsetY = 0;
        // Below 190 units of height, the description sits at -60; otherwise it sits directly under
        // the label's bottom, so height 250 at y 80 gives -170.
        if (Lab_Attribute.localSize.y < 190)
        {
            offsetY = -60;
        }
        else
        {
            offsetY = -Lab_Attribute.localSize.y + Lab_Attribute.transform.localPosition.y;
        }
        Obj_Desc.transform.localPosition = new Vector3(Obj_Desc.transform.localPosition.x, offsetY, Obj_Desc.transform.localPosition.z);
    }
    
    // 初始化下面UI
    private void InitBottomUI()
    {
        // Whether a synthesis panel is open decides whether the button is grayed in the synthesis
        // statuses below.
        bool isExist = ItemFunctionPanel.Instance.GetExist(global::ItemFuncType.HeChengContent);
        
        Lab_Lv.text = string.Empty;
        // This check uses the data passed in, before it is replaced by the hero message core's
        // selection a few lines down.
        if (_equipData.equipStatus == EquipStatus.Equiped)
        {
            Lab_Vent.text = string.Empty;
        }
        else
        {
            Lab_Vent.text = "[BBC7D8]" + Locallanguage.Get("sy_bag_08") + "[-]";
        }

        // The shared selected equipment is downgraded from Equip to LevelLimit when the hero's
        // level is below the item's. It then replaces _equipData, so every later check here, and
        // later button actions, use that shared object.
        if (Singleton<HeroMsgCore>.Instance.OldSelectedEquipData.equipStatus == EquipStatus.Equip && _heroInfo.level < _itemsTableData.items.lv)
        {
            Singleton<HeroMsgCore>.Instance.OldSelectedEquipData.equipStatus = EquipStatus.LevelLimit;
        }
        _equipData = Singleton<HeroMsgCore>.Instance.OldSelectedEquipData;
        //等级没达到，显示等级不够
        if (_itemsTableData.items.lv > _heroInfo.level)
        {
            Lab_Lv.text = "[BBC7D8]" + Locallanguage.Get("sy_bag_07") + "[-]" + "[FF0000]" + _itemsTableData.items.lv + "[-]";
        }
        else
        {
            Lab_Lv.text = "[BBC7D8]" + Locallanguage.Get("sy_bag_08") + "[-]";
        }
        
        // 底部的按钮的状态
        HeChengData data = Singleton<HeChengCore>.Instance.GetData(_equipData.mID);
        // Equipped gear shows one of two labels, depending on whether its enchanting level has
        // reached the level set for its quality, and the level line is hidden.
        if (_equipData.equipStatus == EquipStatus.Equiped)
        {
            EnchantqualityModel enchantqualityModel = CTable<int, EnchantqualityModel, EnchantqualityList>.Find(_itemsTableData.items.quality);
            Lbl_Custom0.text = Locallanguage.Get("sy_fm_04");
            if (_equipData.mEnchantingLevel >= enchantqualityModel.lv)
            {
                Lbl_Custom0.text = Locallanguage.Get("sy_fm_19");
            }
            Lab_Lv.text = string.Empty;
            _EquipAttributeStatus = EquipAttributeStatus.Equiped;
        }
        //没有材料
        else if (_equipData.equipStatus == EquipStatus.NoMaterial)
        {
            Lbl_Custom0.text = Locallanguage.Get("sy_bag_11");
            _EquipAttributeStatus = EquipAttributeStatus.HeCheng;
            CFTools.SetButtonGray(Btn_Custom0, !isExist);
        }
        //可以合成
        else if (_equipData.equipStatus == EquipStatus.CanHeCheng)
        {
            Lbl_Custom0.text = Locallanguage.Get("sy_bag_11");
            _EquipAttributeStatus = EquipAttributeStatus.HeCheng;
            CFTools.SetButtonGray(Btn_Custom0, !isExist);
        }
        //可以装备
        else if (_equipData.equipStatus == EquipStatus.Equip)
        {
            Lbl_Custom0.text = Locallanguage.Get("sy_bag_11");
            _EquipAttributeStatus = EquipAttributeStatus.Equip;
        }
        //等级没到
        else if (_equipData.equipStatus == EquipStatus.LevelLimit)
        {
            Lbl_Custom0.text = Locallanguage.Get("sy_bag_11");
            CFTools.SetButtonGray(Btn_Custom0, false);
            // LevelLimit still maps to Equip, so a click raises OnCallbackHandler like an
            // equippable item.
            _EquipAttributeStatus = EquipAttributeStatus.Equip;
        }
        //级没到但是可以合成装备的图纸
        else if (_equipData.equipStatus == EquipStatus.CanHeChengButLevelLimit)
        {
            Lbl_Custom0.text = Locallanguage.Get("sy_bag_11");
            _EquipAttributeStatus = EquipAttributeStatus.HeCheng;
            CFTools.SetButtonGray(Btn_Custom0, !isExist);
        }
        else if (_equipData.equipStatus == EquipStatus.None)
        {
            Lbl_Custom0.text = Locallanguage.Get("sy_bag_10");
            _EquipAttributeStatus = EquipAttributeStatus.HeCheng;
        }
        
        // A visible level line pushes the button down from -210 to -225.
        if (Lab_Lv.text != string.Empty)
        {
            Btn_Custom0.transform.localPosition = new Vector3(0, -225, 0);
        }
        else
        {
            Btn_Custom0.transform.localPosition = new Vector3(0, -210, 0);
        }
    }
    
    // 道具数量更改处理
    private void OnBagItemsChangedHandler()
    {
        // Refreshes only the owned count; all other text stays as last built.
        Lab_Num.text = "[BBC7D8]" + Locallanguage.Get("sy_bag_01") + "[-] " + "[FFFF00]" + Singleton<ItemsCore>.Instance.GetItemCount(_itemsTableData.items.id) + "[-]";
    }
}
