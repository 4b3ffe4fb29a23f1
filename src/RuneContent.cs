/*
 * Drives a hero's rune panel whose slots are held in runeparent: indices 0 to 2 are always open,
 * and higher indices open only when listed in the hero's rune_open_id. ChangeData stores the hero
 * and builds the tabs, slot frames and name, while OnEnable subscribes to server replies and draws
 * the runes already inlaid. The player clicks a slot, which switches to the tab for that slot's
 * rune type, picks a bag rune from the list CreateMaterial builds for that tab, then presses OK to
 * confirm and send C2SPutupRune. The S2CPutupRune reply updates hero data, slot icon, attribute
 * text and the list, while S2CUnlockRune plays a hammer effect on the opened slot before a
 * confirming alert.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using game.module.question;
using game.module.equip;

public class RuneContent : MonoBehaviour {

    public TabMenu tabmenu;
    public RuneBackItem runeitem;
    public UILabel lab_name;
    public UIScrollView scrollview;
    public UIGrid grid;
    public UILabel lab_tips;
    public UIButton Btn_OK;
    public UILabel lab_addition;
    private int _index;

    private HeroInfo _heroInfo;
    private HeroCore _heroCore;
    public UnlockPanel unlockpanel;
    /// <summary>
    /// Slot frames indexed by position; slot i and slot i+3 take the same rune type and both map to
    /// tab i, e.g. slots 1 and 4 both show tab 1.
    /// </summary>
    public List<RuneBackItem> runeparent = new List<RuneBackItem>();
    /// <summary>
    /// Template instantiated once per bag rune stack by CreateMaterial.
    /// </summary>
    public RuneDataItem runedata;
    /// <summary>
    /// Bag runes for the current tab, filtered by type and sorted by quality; SetSelectedTabMenu
    /// reads its count to decide whether lab_tips is shown.
    /// </summary>
    private List<ProtoItemInfo> infoList = new List<ProtoItemInfo>();
    /// <summary>
    /// Boxes created by CreateMaterial; HideAllItemBox either destroys or hides them.
    /// </summary>
    private List<RuneDataItem> _itemBoxList = new List<RuneDataItem>();
    /// <summary>
    /// Previously picked bag rune, kept so its check mark and mask can be turned off when another
    /// is picked.
    /// </summary>
    private RuneDataItem lastrunedata;
    public RuneAwardPanle runeaward;

    /// <summary>
    /// Slot the player last clicked, or -1; RuneOnClickHandler only uses it to choose between a low
    /// slot and its high twin.
    /// </summary>
    private int nRunePos = -1;
    private RuneBackItem lastrunebaceitem;
    private ItemBox lastitembox;
    /// <summary>
    /// Holds the same list object as _heroInfo.rune_open_id once ShowItemBack or ResetRuneFrame
    /// runs, so positions added on unlock are seen here and by unlockpanel.
    /// </summary>
    private List<int> runeOpenList = new List<int>();
    /// <summary>
    /// True only after a bag rune is picked; cleared on slot click, tab switch, reset and server
    /// reply, so OK needs a fresh pick each time.
    /// </summary>
    private bool isChange;
    /// <summary>
    /// Set by a slot click and cleared by a tab switch; bag rune clicks are refused while it is
    /// false.
    /// </summary>
    private bool isSelected;
    /// <summary>
    /// True during the two-second unlock animation; while set, lock clicks show a tip instead of
    /// the unlock panel.
    /// </summary>
    private bool m_isUnclock;
    /// <summary>
    /// Output of GetAddtionstring, read right after the call by SetAddtionText.
    /// </summary>
    private string strRet;
    private float fnum;

    /// <summary>
    /// Slot the next C2SPutupRune targets, derived in RuneOnClickHandler from the rune's type value
    /// and nRunePos.
    /// </summary>
    private int m_nRunepos = -1;
    /// <summary>
    /// Template id of the picked bag rune, sent with C2SPutupRune.
    /// </summary>
    private int m_nRuneTemple_id = -1;
    private string m_strViplv = string.Empty;

    /// <summary>
    /// Written by IsHaveRune as a side effect; the replace alert reads it for the old rune's name.
    /// </summary>
    private int oldTemple_id = -1;
    /// <summary>
    /// Hammer effect shown on a slot being unlocked; destroyed by WaitTime or OnDisable.
    /// </summary>
    private GameObject m_pHanmer;
    /// <summary>
    /// InitRune reads _heroInfo, so ChangeData must have run before the panel is enabled.
    /// </summary>
    void OnEnable()
    {
        MessageDispatcher.AddEvent(ServerNetEvent.S2CUnlockRune, new Callback<object>(ReceiveS2CUnlockRune));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPutupRune, new Callback<object>(ReceiveS2CPutupRune));
        UIEventListener.Get(Btn_OK.gameObject).onClick = Btnok_OnClickHandler;
        Singleton<NameManager>.Instance.SetName(Btn_OK.gameObject, "InlayRune");
        InitRune();
    }
	
	void Start () {
	   
	}
    void OnDisable()
    {
        MessageDispatcher.RemoveEvent(ServerNetEvent.S2CUnlockRune, new Callback<object>(ReceiveS2CUnlockRune));
        MessageDispatcher.RemoveEvent(ServerNetEvent.S2CPutupRune, new Callback<object>(ReceiveS2CPutupRune));

       
        // Clears any running unlock effect so a reopened panel keeps no stale hammer and no
        // blocked lock click.
        GameObject.Destroy(m_pHanmer);
        m_pHanmer = null;
        m_isUnclock = false;
    }

    /// <summary>
    /// Handles the server confirming a slot unlock. Positions 3, 4 and 5 take the same localized
    /// names as tabs 0, 1 and 2 in InitUI, so the alert names the slot's rune type; any other
    /// position leaves the name empty. The position is added to rune_open_id at once, but lock
    /// visuals change only later in ResetRuneFrame, when the alert calls handler.
    /// </summary>
    void ReceiveS2CUnlockRune(object obj)
    {
        S2CUnlockRune s2c = obj as S2CUnlockRune;
        string id = string.Empty;
        if (s2c.position == 3)
        {
            id = Locallanguage.Get("sy_fw_03");
        }
        else if (s2c.position == 4)
        {
            id = Locallanguage.Get("sy_fm_09");
        }
        else if (s2c.position == 5)
        {
            id = Locallanguage.Get("hero_type_1");
        }
        m_isUnclock = true;
        _heroInfo.rune_open_id.Add(s2c.position);
        unlockpanel.gameObject.SetActive(false);

        // The hammer prefab is parented to the unlocked slot and reset to unit scale and local
        // origin so it sits on that slot's frame.
        m_pHanmer = Singleton<HudManager>.Instance.Create("HeroMsgPanel/RuneHanmer", runeparent[s2c.position].transform);
        m_pHanmer.transform.localScale = Vector3.one;
        m_pHanmer.transform.localPosition = Vector3.zero;
        TweenRotation r = m_pHanmer.GetComponentInChildren<TweenRotation>();
        r.PlayForward();
        StartCoroutine(WaitTime(id));
    }
    

    /// <summary>
    /// Waits two seconds for the hammer tween, then removes it, lifts the lock-click block and
    /// raises the unlock alert whose callback is handler.
    /// </summary>
    IEnumerator WaitTime(string nameid)
    {
        yield return new WaitForSeconds(2f);
        m_isUnclock = false;

         GameObject.Destroy(m_pHanmer);
        m_pHanmer = null;
         AlertPanel apanel = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_fw_08", nameid), handler);
         apanel.GuideSetName("messageOKBtn", true);
    }

    /// <summary>
    /// Handles the server confirming an inlay. The hero's record at that position is replaced by a
    /// new RuneInfoBean, any items the server returned are listed in the award panel, and a float
    /// tip is shown in both cases.
    /// </summary>
    void ReceiveS2CPutupRune(object obj)
    {
        lastitembox = null;

        S2CPutupRune s2c = obj as S2CPutupRune;
        RuneInfoBean rune = new RuneInfoBean();
        rune.position = (int)s2c.position;
        rune.rune_template_id = s2c.rune_template_id;
        // Removes the bean already recorded at this position before the new one is added.
        for (int i = 0; i < _heroInfo.rune_info_bean.Count; i++)
        {
            if (_heroInfo.rune_info_bean[i].position == rune.position)
            {
                _heroInfo.rune_info_bean.RemoveAt(i);
            }
        }
        _heroInfo.rune_info_bean.Add(rune);
        if (s2c.back_items.Count> 0)
        {
            runeaward.gameObject.SetActive(true);
            runeaward.OpenTween(0, 1f, 0.25f, 0);
            runeaward.ClearUnlockitem();

            for (int i = 0; i < s2c.back_items.Count;i++ )
            {
                runeaward.ShowRuneAward(s2c.back_items[i]);
            }
            // The tip's render queue is pinned to start at 8000 so NGUI draws it after panels with
            // lower queues.
            UIPanel panel = Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fw_12"), Vector2.zero, Vector3.zero, true, 1f, true, 0, 100, "", DirType.Up).GetComponent<UIPanel>();
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 8000;
        }
        else
        {
            UIPanel panel = Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fw_12"), Vector2.zero, Vector3.zero, true, 1f, true, 0, 100, "", DirType.Up).GetComponent<UIPanel>();
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 8000;
        }
        
        // InsertRune already refreshes the attribute text, but before UpdateRuneAttributes runs,
        // so SetAddtionText is called again below to show the new totals.
        InsertRune((int)s2c.position, (int)s2c.rune_template_id);
        _heroCore.UpdateRuneAttributes();

        SetAddtionText();
        // Positions 3 to 5 share tabs 0 to 2 with positions 0 to 2; e.g. position 4 rebuilds the
        // list for tab 1.
        if (s2c.position >= 3)
        {
            CreateMaterial((int)s2c.position - 3);
        }
        else
        {
            CreateMaterial((int)s2c.position);
        }
            

        // The next OK press needs a new rune pick.
        isChange = false;
        
    }

    /// <summary>
    /// Snaps the scroll view back after the grid changes; the fixed position and zero clip offset
    /// place the list at its start.
    /// </summary>
    void RefreshScrollview()
    {
        scrollview.ResetPosition();
        scrollview.transform.localPosition = new Vector3(-5, 1, 0);
        scrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }

    /// <summary>
    /// Clears the slot's old icon, then draws the new template's icon and frame.
    /// </summary>
    void InsertRune(int pos, int templeid)
    {
        DestroyRune(pos);
        SetRuneChangeData(pos, templeid);
        SetAddtionText();
    }

    /// <summary>
    /// Builds the bonus line from _heroCore.mRuneAttributes: each entry appends its attribute name
    /// and its value divided by 10 with integer division, e.g. key 5 with value 125 gives the
    /// at_Attack text followed by "+12%". Keys with no case in GetAddtionstring reuse whatever name
    /// strRet already held.
    /// </summary>
    void SetAddtionText()
    {
        lab_addition.text = Locallanguage.Get("sy_fw_18");
        foreach (KeyValuePair<int, int> pair in _heroCore.mRuneAttributes)
        {
            GetAddtionstring(pair.Key);
            lab_addition.text += strRet + "+" + (pair.Value / 10).ToString() + "%  ";
        }
    }

    /// <summary>
    /// Maps an attribute key to its display name in strRet; keys 20 to 32 and any other unlisted
    /// key leave strRet unchanged.
    /// </summary>
    void GetAddtionstring(int strnum)
    {
        switch (strnum)
        {
            case 1:
                strRet = Locallanguage.Get("at_Power");
                break;
            case 2:
                strRet = Locallanguage.Get("at_Intelligence");
                break;
            case 3:
                strRet = Locallanguage.Get("at_Agile");
                break;
            case 4:
                strRet = Locallanguage.Get("at_Hp");
                break;
            case 5:
                strRet = Locallanguage.Get("at_Attack");
                break;
            case 6:
                strRet = Locallanguage.Get("at_Magic");
                break;
            case 7:
                strRet = "护甲";
                break;
            case 8:
                strRet = "魔抗";
                break;
            case 9:
                strRet = Locallanguage.Get("at_Physicalcrit");
                break;
            case 10:
                strRet = Locallanguage.Get("at_Magiccrit");
                break;
            case 11:
                strRet = Locallanguage.Get("at_Hp_recovery");
                break;
            case 12:
                strRet = Locallanguage.Get("at_En_recovery");
                break;
            case 13:
                strRet = Locallanguage.Get("at_Ar_penetration");
                break;
            case 14:
                strRet = Locallanguage.Get("at_Re_penetration");
                break;
            case 15:
                strRet = Locallanguage.Get("at_Hit");
                break;
            case 16:
                strRet = Locallanguage.Get("at_Dodge");
                break;
            case 17:
                strRet = Locallanguage.Get("at_Blood");
                break;
            case 18:
                strRet = Locallanguage.Get("at_Treatment");
                break;
            case 19:
                strRet = Locallanguage.Get("at_En_reduce");
                break;
            case 33:
                strRet = Locallanguage.Get("at_attack_speed");
                break;
            case 34:
                strRet = Locallanguage.Get("at_hurt_reduce");
                break;
            case 35:
                strRet = Locallanguage.Get("at_init_sp");
                break;
            case 36:
                strRet = Locallanguage.Get("at_anti_debuff");
                break;
            case 37:
                strRet = Locallanguage.Get("at_reduce_debuff");
                break;
        }
    }

    /// <summary>
    /// It needs isChange, meaning a slot was clicked and then a bag rune picked. OthersModel entry
    /// 1712 is split on '|' and indexed by the picked rune's quality to get its gold cost, e.g. a
    /// value "a|b|c" gives b for quality 1. If the target slot already holds a rune the alert names
    /// new and old runes, otherwise it names the rune and cost; either way Yes checks gold against
    /// the cost and sends C2SPutupRune, answered in ReceiveS2CPutupRune.
    /// </summary>
    void Btnok_OnClickHandler(GameObject target)
    {
        if (null != target)
        {
            string str = CTable<int, OthersModel, OthersList>.Find(1712).value;
            string[] strMoney = str.Split('|');
            ItemsModel itemmodel = CTable<int, ItemsModel, ItemsList>.Find(m_nRuneTemple_id);
            if (!isChange)
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fw_15"), Vector2.zero, Vector3.zero, true, 1f, true, 0, 100, "", DirType.Up);
                return;
            }
            // IsHaveRune also records oldTemple_id, which the replace message below needs.
            if (IsHaveRune(m_nRunepos))
            {
                ItemsModel oldItemmodel = CTable<int, ItemsModel, ItemsList>.Find(oldTemple_id);
                AlertPanel alert = Singleton<SystemTipsManager>.Instance.Alert(
                      Locallanguage.GetFormat("sy_fw_16", "[39E12D]" + Locallanguage.Get(itemmodel.name), "[39E12D]" + Locallanguage.Get(oldItemmodel.name)), 
                      new Callback<AlertBtnType>(
                           delegate(AlertBtnType alertbtntype)
                           {
                               if (alertbtntype != AlertBtnType.Yes)
                               {
                                   return;
                               }
                               if (NetData.mPlayerData.mGold < int.Parse(strMoney[itemmodel.quality]))
                               {
                                   Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("405"), Vector2.zero, Vector3.zero, true, 1f, true, 0, 100, "", DirType.Up);
                               }
                               else
                               {
                                   C2SPutupRune c2s = new C2SPutupRune();
                                   // The request identifies the hero by its template id.
                                   c2s.hero_id = _heroInfo.template_id;
                                   c2s.position = m_nRunepos;
                                   c2s.rune_template_id = m_nRuneTemple_id;
                                   Messenger<C2SPutupRune>.Invoke(ClientNetEvent.C2SPutupRune.ToString(), c2s);
                               }
                           }));
                if (null != alert )
                {
                    alert.GuideSetName("messageOKBtn", true);
                }
                alert.Lab_Msg.color = Color.white;
            }
            else
            {

                AlertPanel alert = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_fw_11", "[39E12D]" + Locallanguage.Get(itemmodel.name), "[39E12D]" + strMoney[itemmodel.quality]),
                       new Callback<AlertBtnType>(
                           delegate(AlertBtnType alertbtntype)
                           {
                               if (alertbtntype != AlertBtnType.Yes)
                               {
                                   return;
                               }
                               if (NetData.mPlayerData.mGold < int.Parse(strMoney[itemmodel.quality]))
                               {
                                   Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("405"), Vector2.zero, Vector3.zero, true, 1f, true, 0, 100, "", DirType.Up);
                               }
                               else
                               {

                                   C2SPutupRune c2s = new C2SPutupRune();
                                   c2s.hero_id = _heroInfo.template_id;
                                   c2s.position = m_nRunepos;
                                   c2s.rune_template_id = m_nRuneTemple_id;
                                   Messenger<C2SPutupRune>.Invoke(ClientNetEvent.C2SPutupRune.ToString(), c2s);
                               }
                           }));
                if (null != alert)
                {
                    alert.GuideSetName("messageOKBtn", true);
                }
                alert.Lab_Msg.color = Color.white;
            }
            
        }
    }

    /// <summary>
    /// Callback of the unlock alert: closes the unlock panel and reapplies lock state so the newly
    /// opened slot becomes clickable.
    /// </summary>
    void handler()
    {
        unlockpanel.gameObject.SetActive(false);
        ResetRuneFrame();
    }

    /// <summary>
    /// Sets up tabs labelled with the three rune types, with SetSelectedTabMenu as callback, resets
    /// slot frames through ShowItemBack, and shows the hero name in its quality colour.
    /// ShowItemBack hides all slot icons, which only InitRune and InsertRune draw again.
    /// </summary>
    void InitUI()
    {

        tabmenu.InitUI(PartType.HeroMsg, 0, new string[] { Locallanguage.Get("sy_fw_03"), Locallanguage.Get("sy_fm_09"), Locallanguage.Get("hero_type_1") }, SetSelectedTabMenu);
        ShowItemBack();
        HeroModel hmdoel = CTable<int, HeroModel, HeroList>.Find(_heroInfo.template_id);
        lab_name.text = CFTools.HeroQualityColorStr(_heroCore.mQuality) + Locallanguage.Get(hmdoel.name_id);

    }

    /// <summary>
    /// A temple_id of 0 marks an empty slot, which is left as it is.
    /// </summary>
    private void DestroyRune(int pos)
    {
        if (runeparent[pos].temple_id != 0)
        {
            runeparent[pos].temple_id = 0;
            runeparent[pos].spr_Icon.gameObject.SetActive(false);
            runeparent[pos].spr_bgFrame.gameObject.SetActive(false);
            runeparent[pos].spr_Icon.spriteName = string.Empty;
        }
    }
    /// <summary>
    /// 把 当前显示 全部符文背景按钮放回列表
    /// </summary>
    void ShowItemBack()
    {
        // Starts from every icon hidden and every lock shown; the loop below then hides locks of
        // open slots.
        ClearRuneData();
	    string strOpenValue = CTable<int, OthersModel, OthersList>.Find(1710).value;
        string[] strOpen = strOpenValue.Split('_');
        // Takes the hero's own list object, not a copy.
        runeOpenList = _heroInfo.rune_open_id;
        for (int i = 0; i < runeparent.Count; i++)
        {
            runeparent[i].transform.localScale = Vector3.one;
            runeparent[i].gameObject.SetActive(true);
            runeparent[i].mpos = i;
            // Slots 3 and 0 get fixed names through NameManager, as Btn_OK does in OnEnable.
            if (i == 3)
            {
                Singleton<NameManager>.Instance.SetName(runeparent[i].spr_Lock.gameObject, "RuneLock");
            }
            if (i == 0)
            {
                Singleton<NameManager>.Instance.SetName(runeparent[i].gameObject, "runeframe_btn");
            }
            // Slots below 3 are always open and need no entry in rune_open_id.
            if (i < 3)
            {
                runeparent[i].spr_Lock.gameObject.SetActive(false);
                UIEventListener.Get(runeparent[i].gameObject).onClick = RuneFrameOnClickHandler;
                continue;
            }
            else if (runeOpenList.Count > 0)
            {
                // A slot found in the open list has its lock hidden and its frame made clickable;
                // every list entry that differs gives the lock sprite the unlock-panel handler,
                // which matters only while the lock is visible.
                for (int j = 0; j < runeOpenList.Count; j++)
                {
                    if (runeOpenList[j] == i)
                    {
                        runeparent[i].spr_Lock.gameObject.SetActive(false);
                        UIEventListener.Get(runeparent[i].gameObject).onClick = RuneFrameOnClickHandler;

                    }
                    else
                    {
                        UIEventListener.Get(runeparent[i].spr_Lock.gameObject).onClick = LockOnClick_Handler;
                    }
                }

            }
            else
            {
                
                // No slot has been opened yet, so each slot from 3 up only offers the unlock
                // panel.
                UIEventListener.Get(runeparent[i].spr_Lock.gameObject).onClick = LockOnClick_Handler;

            }
        }
    }

    /// <summary>
    /// Slot click: switches to the tab for the slot's rune type (slot 5 selects tab 2), moves the
    /// highlight from the previous slot to this one, and records the slot in nRunePos.
    /// </summary>
    void RuneFrameOnClickHandler(GameObject target)
    {
        if (null != target)
        {
            RuneBackItem runebackitem = target.GetComponent<RuneBackItem>();
            if (runebackitem.mpos >= 3)
            {
                tabmenu.SelectByIndex(runebackitem.mpos - 3);
            }
            else
            {
                tabmenu.SelectByIndex(runebackitem.mpos);
            }


            if (null != lastrunebaceitem)
            {
                lastrunebaceitem.spr_specular.gameObject.SetActive(false);
            }

            if (null != runebackitem)
            {
                runebackitem.spr_specular.gameObject.SetActive(true);
            }
            nRunePos = runebackitem.mpos;
            lastrunebaceitem = runebackitem;

            
            // Set after SelectByIndex, so these values hold even if the tab callback
            // SetSelectedTabMenu, which clears them, runs inside that call.
            isSelected = true;
            isChange = false;

            Singleton<ModuleGuideManager>.Instance.JudgeClick(target);

        }


    }


    /// <summary>
    /// Reapplies unlock state: slots listed in rune_open_id lose their lock and gain the frame
    /// click handler. Unlike ShowItemBack it keeps icons and does not touch locks of slots still
    /// closed.
    /// </summary>
    void ResetRuneFrame()
    {
        string strOpenValue = CTable<int, OthersModel, OthersList>.Find(1710).value;
        string[] strOpen = strOpenValue.Split('_');
        runeOpenList = _heroInfo.rune_open_id;
        if (runeparent.Count > 0)
        {
            for (int i = 0; i < runeparent.Count; i++)
            {
                if (i < 3)
                {
                    runeparent[i].spr_Lock.gameObject.SetActive(false);
                    continue;
                }

                else if (runeOpenList.Count > 0)
                {
                    for (int j = 0; j < runeOpenList.Count; j++)
                    {
                        if (runeOpenList[j] == i)
                        {
                            runeparent[i].spr_Lock.gameObject.SetActive(false);
                            UIEventListener.Get(runeparent[i].gameObject).onClick = RuneFrameOnClickHandler;

                        }
                    }

                }
            }
        }
        isChange = false;   
    }

    /// <summary>
    /// Public entry point: stores the hero data and core that every other method reads, then
    /// rebuilds the UI.
    /// </summary>
    public void ChangeData(HeroInfo heroInfo, HeroCore heroCore)
    {
        _heroInfo = heroInfo;
        _heroCore = heroCore;

        InitUI();
    }

    /// <summary>
    /// Lock click: opens the unlock panel with the shared open list and this hero, unless an unlock
    /// animation is still running, in which case only a tip is shown.
    /// </summary>
    void LockOnClick_Handler(GameObject target) 
    {
        if (null != target)
        {
            if (!m_isUnclock)
            {
                unlockpanel.runeOpenList = runeOpenList;
                unlockpanel.OpenTween(0f, 1f, 0.25f, 0f);
                unlockpanel.gameObject.SetActive(true);
                unlockpanel.ShowUnlockItem(_heroInfo);

            }
            else
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fw_17"), Vector2.zero, Vector3.zero, true, 1f, true, 0, 100, "", DirType.Up);
            }
        }
    }

    /// <summary>
    /// Same filter and sort as CreateMaterial, but refills grid children already present instead of
    /// creating new ones, and clears their check marks; it stops at the first child without a
    /// RuneDataItem.
    /// </summary>
    void ResetRuneMaterial(int index)
    {
        _index = index;
        switch (index)
        {
            case 0:
                infoList = NetData.mPlayerData.list_Bags.FindAll(
                    delegate(ProtoItemInfo A)
                    {
                        ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
                        ItemType type = (ItemType)itemdata.items.type;
                        if (type == ItemType.Rune && itemdata.items.value == 1)
                        {
                            return true;
                        }
                        return false;
                    });
                break;
            case 1:
                infoList = NetData.mPlayerData.list_Bags.FindAll(
                   delegate(ProtoItemInfo A)
                   {
                       ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
                       ItemType type = (ItemType)itemdata.items.type;
                       if (type == ItemType.Rune && itemdata.items.value == 2)
                       {
                           return true;
                       }
                       return false;
                   });
                break;
            case 2:
                infoList = NetData.mPlayerData.list_Bags.FindAll(
                   delegate(ProtoItemInfo A)
                   {
                       ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
                       ItemType type = (ItemType)itemdata.items.type;
                       if (type == ItemType.Rune && itemdata.items.value == 3)
                       {
                           return true;
                       }
                       return false;
                   });
                break;
            default:
                break;
        }
        // Negating the comparison sorts by quality from high to low, e.g. qualities 1, 3, 2 become
        // 3, 2, 1; List.Sort is unstable, so equal qualities have no fixed order.
        infoList.Sort(delegate(ProtoItemInfo box1, ProtoItemInfo box2)
        {
            ItemsModel item1 = CTable<int, ItemsModel, ItemsList>.Find((int)box1.template_id);
            ItemsModel item2 = CTable<int, ItemsModel, ItemsList>.Find((int)box2.template_id);
            return -item1.quality.CompareTo(item2.quality);
        }
        );


        for (int i = 0, j = 0; i < infoList.Count; i++, j++)
        {
            RuneDataItem item = grid.GetChild(j).GetComponent<RuneDataItem>();

            if (null == item)
            {
                return;
            }
            item.ChangeData(infoList[i], infoList[i].count);
            if (item.spr_gou.gameObject.activeSelf)
            {
                item.spr_gou.gameObject.SetActive(false);
            }
        }

        SingletonUnity<TimerAction>.Instance.DoAction(0.06f, grid.Reposition);
        SingletonUnity<TimerAction>.Instance.DoAction(0.06f, RefreshScrollview);
    }

   

    /// <summary>
    /// Rebuilds the bag list for a tab: old boxes are destroyed, bag items of rune type whose value
    /// equals index + 1 are kept and sorted by quality, and one RuneDataItem is made per stack with
    /// RuneOnClickHandler attached. An index outside 0 to 2 leaves infoList as it was.
    /// </summary>
    void CreateMaterial(int index)
    {
        _index = index;
        HideAllItemBox(true);
        switch (index)
        {
            case 0:
                infoList = NetData.mPlayerData.list_Bags.FindAll(
                    delegate(ProtoItemInfo A)
                    {
                        ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
                        ItemType type = (ItemType)itemdata.items.type;
                        if (type == ItemType.Rune && itemdata.items.value == 1)
                        {
                            return true;
                        }
                        return false;
                    });
                break;
            case 1:
                infoList = NetData.mPlayerData.list_Bags.FindAll(
                    delegate(ProtoItemInfo A)
                    {
                        ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
                        ItemType type = (ItemType)itemdata.items.type;
                        if (type == ItemType.Rune && itemdata.items.value == 2)
                        {
                            return true;
                        }
                        return false;
                    });
                break;
            case 2:
                infoList = NetData.mPlayerData.list_Bags.FindAll(
                    delegate(ProtoItemInfo A)
                    {
                        ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
                        ItemType type = (ItemType)itemdata.items.type;
                        if (type == ItemType.Rune && itemdata.items.value == 3)
                        {
                            return true;
                        }
                        return false;
                    });
                break;
            default:
                break;
        }
        infoList.Sort(delegate(ProtoItemInfo box1, ProtoItemInfo box2)
        {
            ItemsModel item1 = CTable<int, ItemsModel, ItemsList>.Find((int)box1.template_id);
            ItemsModel item2 = CTable<int, ItemsModel, ItemsList>.Find((int)box2.template_id);
            return -item1.quality.CompareTo(item2.quality);
        }
        );
        _itemBoxList.Clear();
        for (int i = 0; i < infoList.Count; i++)
        {
            {
                RuneDataItem item = (RuneDataItem)Instantiate(runedata);
                item.transform.SetParent(grid.transform);
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
                item.ChangeData(infoList[i], infoList[i].count);
                item.OnClickHandler = RuneOnClickHandler;
                _itemBoxList.Add(item);
            }
        }

        // Object.Destroy takes effect only after the current frame, so the short delay lets the
        // removed boxes leave the grid before it is repositioned.
        SingletonUnity<TimerAction>.Instance.DoAction(0.06f, grid.Reposition);
        SingletonUnity<TimerAction>.Instance.DoAction(0.06f, RefreshScrollview);
      
    }

    void OnSelectedHandler()
    {
        
    }

    /// <summary>
    /// Draws each rune the hero already has into its slot, then writes the attribute text.
    /// </summary>
    void InitRune()
    {
        if (_heroInfo.rune_info_bean.Count > 0)
        {
            int pos = 0;
            for (int i = 0; i < _heroInfo.rune_info_bean.Count; i++)
            {
                ItemsModel runeItem = CTable<int, ItemsModel, ItemsList>.Find((int)_heroInfo.rune_info_bean[i].rune_template_id);
                pos = _heroInfo.rune_info_bean[i].position;
                // The bean's position indexes runeparent directly.
                SetRuneChangeData(pos, (int)_heroInfo.rune_info_bean[i].rune_template_id);
            }
        }

        SetAddtionText();
    }

    /// <summary>
    /// Fills slot pos with the template's icon and a frame tinted by its quality, then sets the
    /// icon's cut values.
    /// </summary>
    void SetRuneChangeData(int pos, int id)
    {
        ItemsModel itemModel = CTable<int, ItemsModel, ItemsList>.Find(id);
        runeparent[pos].temple_id = id;
        runeparent[pos].spr_Icon.gameObject.SetActive(true);
        runeparent[pos].spr_bgFrame.gameObject.SetActive(true);
        runeparent[pos].spr_Icon.spriteName = itemModel.icon;
        runeparent[pos].spr_bgFrame.color = CFTools.ItemQualityColor(itemModel.quality);
        SetCut(runeparent[pos].spr_Icon);
    }

    /// <summary>
    /// Writes the sprite's rectangle within its atlas texture as fractions: width and height as
    /// rates, x as offset, and the top edge (y plus height) as yOffset. E.g. a sprite at x 64 with
    /// width 128 on a 512-wide texture gives _WidthRate 0.25 and _XOffset 0.125. The values go onto
    /// the atlas material, so they apply to whatever is drawn with it until the next call.
    /// </summary>
    void SetCut(UISprite spr_icon)
    {
        float widthrate = spr_icon.GetAtlasSprite().width * 1f / spr_icon.atlas.spriteMaterial.mainTexture.width;
        float xOffset = spr_icon.GetAtlasSprite().x * 1f / spr_icon.atlas.spriteMaterial.mainTexture.width;
        float heightrate = spr_icon.GetAtlasSprite().height * 1f / spr_icon.atlas.spriteMaterial.mainTexture.height;
        float yOffset = (spr_icon.GetAtlasSprite().y + spr_icon.GetAtlasSprite().height) * 1f / spr_icon.atlas.spriteMaterial.mainTexture.height;
        spr_icon.atlas.spriteMaterial.SetFloat("_WidthRate", widthrate);
        spr_icon.atlas.spriteMaterial.SetFloat("_HeightRate", heightrate);
        spr_icon.atlas.spriteMaterial.SetFloat("_XOffset", xOffset);
        spr_icon.atlas.spriteMaterial.SetFloat("_YOffset", yOffset);
    }

    /// <summary>
    /// Reports whether the hero has a rune at pos and, as a side effect, sets oldTemple_id to its
    /// template; with several matches the last one wins.
    /// </summary>
    bool IsHaveRune(int pos)
    {
        bool isHave = false;
        if (_heroInfo.rune_info_bean.Count > 0)
        {
            for (int i = 0; i < _heroInfo.rune_info_bean.Count; i++)
            {
                if (_heroInfo.rune_info_bean[i].position == pos)
                {
                    isHave = true;
                    oldTemple_id = (int)_heroInfo.rune_info_bean[i].rune_template_id;
                }
            }


        }

        return isHave;
    }

    /// <summary>
    /// Bag rune click, accepted only after a slot click. The rune's type value picks the target
    /// slot: the clicked slot if it is the high twin for that type, otherwise the low one, e.g.
    /// value 2 with slot 4 clicked targets 4, with slot 0 clicked targets 1. Values outside 1 to 3
    /// leave m_nRunepos unchanged. The previous pick loses its check and mask, this one gains them.
    /// </summary>
    void RuneOnClickHandler(RuneDataItem target)
    {
        if (null != target)
        {
            if (!isSelected)
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fw_15")+"栏位", Vector2.zero, Vector3.zero, true, 1f, true, 0, 100, "", DirType.Up);
                return;
            }
            switch (target.Itembox.ItemsTableData.items.value)
            {
                case 1:
                    if (nRunePos == 3)
                    {
                        m_nRunepos = 3;
                    }
                    else
                    {
                        m_nRunepos = 0;
                    }
                    break;
                case 2:
                    if (nRunePos == 4)
                    {
                        m_nRunepos = 4;
                    }
                    else
                    {
                        m_nRunepos = 1;
                    }
                    break;
                case 3:
                    if (nRunePos == 5)
                    {
                        m_nRunepos = 5;
                    }
                    else
                    {
                        m_nRunepos = 2;
                    }
                  
                    break;
            }

            if (null != lastitembox)
            {
                Destroy(lastitembox.gameObject);
            }

            if (null != lastrunedata)
            {
                lastrunedata.spr_gou.gameObject.SetActive(false);
                lastrunedata.Itembox.Spr_Mask.gameObject.SetActive(false);
            }

            target.spr_gou.gameObject.SetActive(true);
           isChange = true;
            m_nRuneTemple_id = target.Itembox.ProtoItemInfo.template_id;
            target.Itembox.Spr_Mask.gameObject.SetActive(true);
            lastrunedata = target;
            Singleton<ModuleGuideManager>.Instance.JudgeClick(target.gameObject);
        }
        
    }

    /// <summary>
    /// With isDel the boxes are destroyed and the list emptied; otherwise they are only hidden and
    /// stay listed.
    /// </summary>
    void HideAllItemBox(bool isDel = false)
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

    /// <summary>
    /// Tab callback: clears the slot selection and pick, removes the slot highlight, rebuilds the
    /// list for the tab and shows lab_tips when the tab has no runes.
    /// </summary>
    void SetSelectedTabMenu(int index)
    {
        isSelected = false;
        isChange = false;
        if (null != lastrunebaceitem)
        {
            lastrunebaceitem.spr_specular.gameObject.SetActive(false);
        }
        lab_tips.gameObject.SetActive(false);
        switch (index)
        {
            case 0:
                CreateMaterial(0);
                break;
            case 1:
                CreateMaterial(1);
                break;
            case 2:
                CreateMaterial(2);
                break;
            default:
                break;
        }

        if (infoList.Count <= 0)
        {
            lab_tips.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Resets every slot to empty and locked; ShowItemBack then unlocks slots as needed.
    /// </summary>
    void ClearRuneData()
    {
        if (runeparent.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < runeparent.Count; i++)
        {
            DestroyRune(i);
            runeparent[i].spr_Lock.gameObject.SetActive(true); 
        }
    }
}
