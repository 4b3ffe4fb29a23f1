/*
 * Shows one synthesis recipe as the target item, a centered row of material nodes, the total gold
 * cost and a synthesize button. ChangeData resets the step lists and runs InitUI, whose
 * CheckHeChengStatus decides whether the recipe is made directly, after crafting missing
 * materials, or not at all. Pressing the button sends one synthesis request at a time, popping
 * from the end of _heChengStepList. Each HeChengSucceed message triggers the next request until
 * the target item itself arrives. That ends the chain, notifies listeners and plays the
 * flying-item and combine effects.
 */
using System.Collections.Generic;
using game.module.equip;
using game.module.question;
using UnityEngine;

public class HcTreeContent : MonoBehaviour
{
    #region 变量声明
    public Callback<int, bool> OnClickHandler;
    public Callback OnPrevNodeHandler;
    public Callback OnHeChengCompletedHandler;

    public UILabel Lab_Money;
    public UIButton Btn_HeCheng;
    public UILabel Lab_HeCheng;
    public Transform Obj_NodeContent;
    public GameObject Effect_UI_Hero_Equipcombine;

    private bool _isFirstLevel;
    private int _needMoney;
    private ItemBox _mainItemBox;
    private HcTreeNodeBox _nodeBox;
    private HeChengData _heChengData;
    private HeChengMaterialType _heChengMaterialType;

    private List<HcTreeNodeBox> _nodeBoxList = new List<HcTreeNodeBox>();
    private List<ItemBox> _effcetItemBoxList = new List<ItemBox>();
    /// <summary>
    /// Crafts still to request. PushHeChengDataNode appends a parent before its materials and
    /// NextStepHeCheng takes from the end, so materials are crafted before the items that consume
    /// them.
    /// </summary>
    private List<HeChengData> _heChengStepList = new List<HeChengData>();
    /// <summary>
    /// Every add puts _heChengData here, so element 0 is the top-level target, used to recognise
    /// the success message that ends the chain.
    /// </summary>
    private List<HeChengData> _heChengStepList1 = new List<HeChengData>();
    private float _tweenTime = 0.25f;
    /// <summary>
    /// True from the button press until the target's success; only while it is set does an
    /// intermediate success send the next request.
    /// </summary>
    private bool _isChaining;
    #endregion
    #region Mono 及 事件处理
    void OnEnable()
    {
        Effect_UI_Hero_Equipcombine.gameObject.SetActive(false);
        UIEventListener.Get(this.Btn_HeCheng.gameObject).onClick = OnHeChengHandler;
        // Subscribed here and removed in OnDisable with the same channels and handlers, so the two
        // sides must stay matched.
        Messenger<S2CHechengEquip>.AddListener(HeroChannel.Get("HeChengSucceed"), OnHeChengSucceedHandler);
        Messenger.AddListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataRefreshHandler);
    }
    void OnDisable()
    {
        Messenger<S2CHechengEquip>.RemoveListener(HeroChannel.Get("HeChengSucceed"), OnHeChengSucceedHandler);
        Messenger.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataRefreshHandler);
    }
    void OnHeChengSucceedHandler(S2CHechengEquip msg)
    {
        Debug.Log("++++++++++++++++++++++++++++成功合成:" + msg.get_item.template_id);
        // Comparing with the top-level target separates the final craft from intermediate ones,
        // which only advance the chain; CheckHeChengStatus always puts the target in element 0.
        if (msg.get_item.template_id == _heChengStepList1[0].model.id)
        {
            _isChaining = false;
            if (Singleton<HeroMsgCore>.Instance.OldSelectedEquipData != null && Singleton<HeroMsgCore>.Instance.OldSelectedEquipData.mID == msg.get_item.template_id)
            {
                Singleton<HeroMsgCore>.Instance.OldSelectedEquipData.equipStatus = EquipStatus.Equip;
            }
            if (OnHeChengCompletedHandler != null)
            {
                OnHeChengCompletedHandler();
            }
            ShowEffect();
        }
        else if (_isChaining)
        {
            NextStepHeCheng();
        }
    }
    void OnPlayerDataRefreshHandler()
    {
    }
    #endregion

    #region 外部调用
    public void ChangeData(HeChengData heChengData, bool isFirstLevel)
    {
        // Both lists and the chain flag are reset here because CheckHeChengStatus only appends.
        _heChengStepList.Clear();
        _heChengStepList1.Clear();
        _isChaining = false;
        _heChengData = heChengData;
        _isFirstLevel = isFirstLevel;
        InitUI();
    }
    #endregion
    #region 内部处理
    void InitUI()
    {
        InitItemBox();
        ClearAllNode();
        CreateNodeList();
        CheckHeChengStatus();
        UpdateHeChengMoney();
    }
    void InitItemBox()
    {
        if (_mainItemBox == null)
        {
            // Created once and reused on later ChangeData calls; only its data and depth change.
            _mainItemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, new Vector3(195f, -102 + -8, 0f), false);
        }
        _mainItemBox.ChangeData(_heChengData.model.id, 0, GridItemNumType.None);
        _mainItemBox.SetDepth(33);
    }
    void CreateNodeList()
    {
        // halfLength comes out as Count / 2 under integer division. With 93 units between nodes
        // and w centring the row, 3 materials sit at -97, -4 and 89, and 2 materials at -49 and
        // 44.
        float n = (float)(_heChengData.materialList.Count / 2 + 0.5f);
        float w = (_heChengData.materialList.Count % 2 == 0) ? 44f : -4f;
        int halfLength = Mathf.FloorToInt(n);
        for (int i = 0; i < _heChengData.materialList.Count; i++)
        {
            _nodeBox = Singleton<HudManager>.Instance.Create<HcTreeNodeBox>("ItemFunctionPanel/HeCheng/HcTreeNodeBox", Obj_NodeContent.transform);
            _nodeBox.transform.localPosition = new Vector3((i - halfLength) * 93 + w, 0, 0);
            _nodeBox.OnClickHandler = OnItemClickHandler;
            _nodeBox.ChangeData(_heChengData, i);
            _nodeBoxList.Add(_nodeBox);
        }
    }
    void OnItemClickHandler(int id)
    {
        if (OnClickHandler != null)
        {
            OnClickHandler(id, false);
        }
    }
    void ClearAllNode()
    {
        // Old nodes are destroyed before CreateNodeList builds new ones, so repeated ChangeData
        // calls do not stack rows.
        for (int i = 0; i < _nodeBoxList.Count; i++)
        {
            GameObject.Destroy(_nodeBoxList[i].gameObject);
        }
        _nodeBoxList.Clear();
    }
    void CheckHeChengStatus()
    {
        // At the first level an uncraftable recipe is expanded into sub-crafts. At deeper levels
        // it stays a single step, marked NoMaterial when it cannot be made.
        if (_isFirstLevel)
        {
            if (!_heChengData.CanHeCheng)
            {
                _heChengMaterialType = HeChengMaterialType.None;
                PushHeChengDataNode(_heChengData);
            }
            else
            {
                _heChengMaterialType = HeChengMaterialType.Full;
                _heChengStepList.Add(_heChengData);
                _heChengStepList1.Add(_heChengData);
            }
        }
        else
        {
            if (_heChengData.CanHeCheng)
            {
                _heChengMaterialType = HeChengMaterialType.Full;
                _heChengStepList.Add(_heChengData);
                _heChengStepList1.Add(_heChengData);
            }
            else
            {
                _heChengMaterialType = HeChengMaterialType.NoMaterial;
                _heChengStepList.Add(_heChengData);
                _heChengStepList1.Add(_heChengData);
            }
        }
        if (_heChengMaterialType == HeChengMaterialType.Full)
        {
            Lab_HeCheng.text = Locallanguage.Get("sy_bag_05");
            CFTools.SetButtonGray(Btn_HeCheng, true);
        }
        else if (_heChengMaterialType == HeChengMaterialType.NoMaterial)
        {
            Lab_HeCheng.text = Locallanguage.Get("sy_bag_05");
            CFTools.SetButtonGray(Btn_HeCheng, false);
        }
        else if (_heChengMaterialType == HeChengMaterialType.Proxy)
        {
            Lab_HeCheng.text = Locallanguage.Get("sy_fm_01");
            CFTools.SetButtonGray(Btn_HeCheng, true);
        }
    }
    void PushHeChengDataNode(HeChengData heChengData)
    {
        // Adds the recipe before its materials, so popping from the end crafts the deepest
        // materials first. For example, target A missing one B gives [A, B], so B is requested and
        // then A.
        _heChengStepList.Add(heChengData);
        _heChengStepList1.Add(_heChengData);
        List<int> nodeList = new List<int>();
        List<HeChengData> pushNodeList = new List<HeChengData>();
        for (int i = 0; i < heChengData.materialList.Count; i++)
        {
            int id = heChengData.materialList[i];
            // count is how many of this material the recipe needs; the owned amount comes from the
            // player's item map, where null means none owned.
            int count = heChengData.composeNumDic[id];
            HeChengData pushValue = Singleton<HeChengCore>.Instance.GetData(heChengData.materialList[i]);
            if (pushValue == null)
            {
                this._heChengMaterialType = HeChengMaterialType.NoMaterial;
                return;
            }
            ProtoItemInfo infoData = null;
            if (NetData.mPlayerData.itemMap.ContainsKey(id))
            {
                infoData = NetData.mPlayerData.itemMap[id];
            }
            // Fails the whole tree when a material is more than one short, or is a NoNode material
            // that is absent or short. Needing 3 with 1 owned fails, while needing 3 with 2 owned
            // continues, since each sub-craft request makes one item.
            if ((infoData != null && count > infoData.count + 1) || (infoData == null && count > 1) || (infoData == null && pushValue.HeChengType == HeChengType.NoNode || infoData != null && pushValue.HeChengType == HeChengType.NoNode && count > infoData.count))
            {
                this._heChengMaterialType = HeChengMaterialType.NoMaterial;
                return;
            }
            // Exactly one short and craftable queues one sub-craft, at most once per material id
            // because of nodeList.
            if ((infoData == null && count == 1) || (infoData != null && count == infoData.count + 1))
            {
                if (!nodeList.Contains(id) && pushValue.HeChengType != HeChengType.NoNode)
                {
                    pushNodeList.Add(pushValue);
                    nodeList.Add(id);
                }
            }
        }
        // In a recursive call an earlier sibling's failure has already set NoMaterial; returning
        // here keeps Proxy from overwriting it.
        if (this._heChengMaterialType == HeChengMaterialType.NoMaterial)
        {
            return;
        }
        this._heChengMaterialType = HeChengMaterialType.Proxy;
        for (int j = 0; j < pushNodeList.Count; j++)
        {
            PushHeChengDataNode(pushNodeList[j]);
        }
        // Checked after the recursion, so a tree of more than 100 steps is treated as not
        // craftable.
        if (_heChengStepList.Count > 100)
        {
            _heChengMaterialType = HeChengMaterialType.NoMaterial;
            Debug.Log("合成节点数量过多!");
            return;
        }
    }
    void UpdateHeChengMoney()
    {
        this._needMoney = 0;
        Debug.Log("============================================");
        string s = string.Empty;
        for (int i = 0; i < this._heChengStepList.Count; i++)
        {
            s += " " + _heChengStepList[i].model.id;
            // Every queued step adds its own gold, so intermediate crafts count: A at 100 plus one
            // sub-craft B at 50 costs 150.
            this._needMoney += this._heChengStepList[i].model.gold;
        }
        Debug.Log("节点列表:" + s);
        Debug.Log("============================================");
        Lab_Money.text = ((this._needMoney > NetData.mPlayerData.mGold) ? "[ff0000]" : "[ffd800]") + this._needMoney + "[-]";
    }
    void OnHeChengHandler(GameObject button)
    {
        // Gold is checked before materials; both Full and Proxy pass through to start the chain.
        if (this._needMoney > NetData.mPlayerData.mGold)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("405"));
            return;
        }
        if (this._heChengMaterialType == HeChengMaterialType.NoMaterial)
        {
            SingletonUnity<GenerateTip>.Instance.ShowTip(Locallanguage.Get("601"), 1.0f);
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("601"));
            return;
        }
        _isChaining = true;
        this.NextStepHeCheng();
        CFTools.SetButtonGray(Btn_HeCheng, false);
    }

    void NextStepHeCheng()
    {
        // With nothing left to request, the chain ends the same way as on the target's success.
        if (_heChengStepList.Count == 0)
        {
            _isChaining = false;
            if (OnHeChengCompletedHandler != null)
            {
                OnHeChengCompletedHandler();
            }
            ShowEffect();
            return;
        }
        HeChengData data = _heChengStepList[_heChengStepList.Count - 1];
        _heChengStepList.RemoveAt(_heChengStepList.Count - 1);
        Debug.Log("合成剩余步数:" + _heChengStepList.Count);
        C2SHechengEquip msg = new C2SHechengEquip();
        msg.target_template_id = data.model.id;
        // One item per request, matching the one-short rule in PushHeChengDataNode.
        msg.count = 1;
        Messenger<C2SHechengEquip>.Invoke(ClientNetEvent.C2SHechengEquip.ToString(), msg);
        Debug.Log("--------------------------------请求合成:" + data.model.id);
    }
    void ShowEffect()
    {
        AddFloatBox();
        // The timer uses the same _tweenTime as the flying boxes, so the combine effect follows
        // their flight.
        Singleton<TimerInterval>.Instance.Add("AddEffext", AddEffext, 0, _tweenTime, 1);
    }
    void AddEffext()
    {
        OnRemoveFxHandler();
        if (Effect_UI_Hero_Equipcombine != null)
        {
            Effect_UI_Hero_Equipcombine.gameObject.SetActive(false);
            // Turning it off before on restarts the effect if it is already active.
            Effect_UI_Hero_Equipcombine.gameObject.SetActive(true);
        }
    }
    void OnRemoveFxHandler()
    {
        if (OnPrevNodeHandler != null)
        {
            OnPrevNodeHandler();
        }
        // The recipe is evaluated again after the caller's OnPrevNodeHandler has run.
        CheckHeChengStatus();
        UpdateHeChengMoney();
    }
    void AddFloatBox()
    {
        for (int i = 0; i < _nodeBoxList.Count; i++)
        {
            ItemBox floatBox = Singleton<HudManager>.Instance.CreateItemBox(transform, new Vector3(0, 0, 0), false);
            floatBox.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            // Each float box starts at a material node's world position and flies to the main item
            // box. When it arrives, iTween calls MoveFinishHandler on this object with the box.
            floatBox.transform.position = _nodeBoxList[i].transform.position;
            floatBox.ChangeData(_nodeBoxList[i].ItemBox.ProtoItemInfo, GridItemNumType.None);
            floatBox.SetDepth(200);
            _effcetItemBoxList.Add(floatBox);
            iTween.MoveTo(floatBox.gameObject, iTween.Hash("position", _mainItemBox.transform.position, "islocal", false, "time", _tweenTime,
                "oncomplete", "MoveFinishHandler", "oncompleteparams", floatBox.gameObject, "oncompletetarget", this.gameObject));
        }
    }
    void MoveFinishHandler(GameObject go)
    {
        GameObject.Destroy(go);
    }
    #endregion
}
