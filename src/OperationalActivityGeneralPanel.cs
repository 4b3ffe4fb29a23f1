/*
 * Builds a two-part activity panel from the activity list held by the OperationalActivityCore
 * singleton: the left grid gets one entry per activity that passes the time and template filters,
 * and the right scroll view shows the selected activity's description and reward rows.
 * OnBaseEnable runs SetUI, which rebuilds the left side, fills a status dictionary keyed by
 * template id, and selects the first entry; each left entry's callback is
 * ShowDetailedOperationalActivityPanel, which clears the right side, loads a per-type prefab and
 * wires type-specific buttons. The status dictionary must be filled by SetUI before any detail
 * view reads it. Award replies from the server mark awards as claimed, rebuild the current detail
 * view and then show the received items. Tab handlers reuse the VIP and non-VIP award lists that
 * the reward builder fills.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using game.module.activity;
using game.module.question;

public class OperationalActivityGeneralPanel : BasePanelScript
{
    public UIScrollView scrollView_LeftPart;    // 左侧滑动区域脚本
    public UIGrid grid_LeftPart;                // 左侧Grid脚本

    public GameObject gameObject_OperationalActivityItemPrefab; //活动条目Prefab
    // 当前所选的活动模块索引
    private int currentSelectedOperationalActivityItemIndex = 0;

    public UIScrollView scrollView_RightPart;   // 右侧滑动区域脚本
    /// <summary>
    /// Local y of the right scroll view, recorded at the end of each detail rebuild; Update
    /// measures scrolling against this value.
    /// </summary>
    private float rightPartScrollViewLocalPositionY = default(float);

    public GameObject gameObject_Feather;               // 羽毛特效
    public GameObject gameObject_MineFXPrefab;          // 采矿特效
    public GameObject gameObject_MineMask;              // 采矿遮罩
    public UIButton button_Close;                       // 关闭按钮

    public GameObject gameObject_ActivityUpdateMask;    // 活动更新的遮罩
    public UIButton button_ActivityUpdateMask;          // 活动更新的遮罩按钮
    private string updateOperationalActivityName = string.Empty;    // 更新的活动名称

    private List<OperationalActivityItem> operationalActivityItemList = new List<OperationalActivityItem>();// 活动条目列表

    // 活动条目状态列表
    private Dictionary<ACTIVITY_TYPE, OperationalActivityStatus> operationalActivityStatusDictionary = new Dictionary<ACTIVITY_TYPE, OperationalActivityStatus>();

    /// <summary>
    /// VIP-tier awards (award.other &gt; 0), collected only for template ids 12 and 9 by
    /// ShowOperationalActivityRewardItemList and indexed by level_index when an award reply
    /// arrives.
    /// </summary>
    private List<IOActivityAward> m_pAwardVipItemList = new List<IOActivityAward>();
    /// <summary>
    /// Awards of template ids 12 and 9 whose other is 0 or less; these also get reward rows on the
    /// first build.
    /// </summary>
    private List<IOActivityAward> m_pAwardPTItemList = new List<IOActivityAward>();
    /// <summary>
    /// Reward row components now on the right side; ClearOperationList destroys them and
    /// ChangeOperationItem refills them in place.
    /// </summary>
    private List<OperationalActivityRewardItem> m_pOperationalRwardList = new List<OperationalActivityRewardItem>();
    /// <summary>
    /// Tab state: -1 before any reward list is built, 0 after a build or a non-VIP tab click, 1
    /// after a VIP tab click; each tab handler returns early when its state is already set.
    /// </summary>
    private int m_nFuLiType = -1;

    private bool m_isGuilding = false;
    /// <summary>
    /// Set from awards[0].level of the sale activity and read by Button_SaleDoOnClickHandler to
    /// choose the shop page.
    /// </summary>
    public int shopTabType;

    /// <summary>
    /// The "__Internal" library name makes these entry points resolve against native code linked
    /// into the player binary.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "InitIAPManager")]
    private static extern void InitIAPManager();

    [DllImport("__Internal", EntryPoint = "IsProductAvailable")]
    private static extern Boolean IsProductAvailable();

    [DllImport("__Internal", EntryPoint = "RequstProductInfo")]
    private static extern void RequstProductInfo(String s);

    [DllImport("__Internal", EntryPoint = "BuyProduct")]
    private static extern void BuyProduct(String s);
    /// <summary>
    /// Description item made by the latest detail rebuild; the tab handlers check it for null
    /// before moving the selection sprite.
    /// </summary>
    public OperationalActivityDescriptionItem operationalActivityDescriptionItem { get; set; }


    /// <summary>
    /// Returns the selected index into the core activity list, not an ACTIVITY_TYPE value and not a
    /// position in the left grid, since filtered activities leave gaps.
    /// </summary>
    public int CurrentActivityType
    {
        get
        {
            return currentSelectedOperationalActivityItemIndex;
        }
    }
    /// <summary>
    /// Each enable rebuilds the whole panel, so data changed while the panel was hidden shows up on
    /// reopen.
    /// </summary>
    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        // 刷新UI
        SetUI();
    }

    /// <summary>
    /// Rebuilds the left list from the core list, fills the status dictionary and clears the right
    /// side; the first entry created is then selected, which fills the right side again.
    /// </summary>
    private void SetUI()
    {
        // The rebuild shows current data, so any pending update prompt is hidden.
        gameObject_ActivityUpdateMask.SetActive(false);

        // Cleared first because Dictionary.Add throws on a duplicate key; two core entries with
        // the same template_id would still throw in one pass.
        operationalActivityStatusDictionary.Clear();
        // 条目索引
        int itemIndex = 0;
        // 按钮名称
        Singleton<NameManager>.Instance.SetName(button_Close.gameObject, "Btn_Close");
        // 清空已存在的活动条目
        for (int i = 0; i < operationalActivityItemList.Count; i++)
        {
            // Old entries are destroyed before new ones are made, so a rebuild never doubles the
            // grid.
            GameObject.Destroy(operationalActivityItemList[i].gameObject);
        }
        operationalActivityItemList.Clear();

        // 显示活动条目列表
        for (int i = 0; i < Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count; i++)
        {
            // Status comes from the start time, end time and type of the activity at position i.
            OperationalActivityStatus operationalActivityStatus = OperationalActivityCore.GetOperationalActivityStatusByTime(Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].start_time, Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].end_time, Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].type);
            // Stored before the type 3 override below, so the dictionary keeps the time-based
            // status that the detail view later reads.
            operationalActivityStatusDictionary.Add((ACTIVITY_TYPE)Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id, operationalActivityStatus);
            Debug.Log("operationalActivityStatus:" + operationalActivityStatus + "---template_id:" + (ACTIVITY_TYPE)Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id + "---start_time:"
            + Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].start_time + "---end_time:" + Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].end_time);

            // Type 3 activities are shown as running whatever their times say.
            if (Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].type == 3)
            {
                operationalActivityStatus = OperationalActivityStatus.Continued;
            }
            // 取出已领取的奖励个数和总共的奖励个数
            if (Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id == 7)
            {
                // For template id 7 the entry is left out once the first count reaches the second,
                // e.g. {5, 5} skips it while {3, 5} keeps it.
                int[] tempCountArray = Singleton<OperationalActivityCore>.Instance.GetTotalHaveReceivedRewardCountAndTotalRewardCountByIndex(i);
                if (tempCountArray[0] >= tempCountArray[1])
                {
                    continue;
                }
            }
            // 如果当前时间小于活动开始事件或者大于活动结束时间
            if (operationalActivityStatus != OperationalActivityStatus.Finish && Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id != 4 || Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].type == 3)
            {
                // 创建活动条目对象
                Transform transform = InstantiateAndGetOperationalActivityItem(grid_LeftPart.transform, gameObject_OperationalActivityItemPrefab);
                // The entry gets i, the index into the core list, plus the detail callback, so a
                // click passes that core index back.
                OperationalActivityItem operationalActivityItem = transform.GetComponent<OperationalActivityItem>();
                // 初始化活动条目对象
                operationalActivityItem.SetUI(i, operationalActivityStatus, ShowDetailedOperationalActivityPanel);
                operationalActivityItemList.Add(operationalActivityItem);
                // Counts created entries only, so it equals operationalActivityItemList.Count and
                // drives the scroll switch below.
                itemIndex++;
            }
        }
        // 刷新左侧活动条目ListView
        grid_LeftPart.enabled = true;
        grid_LeftPart.Reposition();
        // GetComponentsInChildren includes the scroll view's own transform, so the name test keeps
        // the root and destroys every child under it.
        Transform[] transformarr = scrollView_RightPart.GetComponentsInChildren<Transform>();
        for (int i = 0; i < transformarr.Length; i++)
        {
            if (transformarr[i].name != scrollView_RightPart.name)
            {
                GameObject.Destroy(transformarr[i].gameObject);
            }
        }
        // 默认选择第一个按钮
        if (operationalActivityItemList.Count > 0)
        {
            // Runs only when at least one activity passed the filters; with none, the right side
            // stays empty after the clear above.
            operationalActivityItemList[0].Button_ThisOnClickHandler();
        }

        // Fewer than 5 entries turn scrolling off; e.g. 4 entries fix the list, 5 let it scroll.
        if (itemIndex < 5)
        {
            scrollView_LeftPart.enabled = false;
        }
        else
        {
            scrollView_LeftPart.enabled = true;
        }


        // The grid is laid out again one frame later, after this frame's destroys have taken
        // effect.
        StartCoroutine(DelayResetLeftPartPosition());
    }

    private IEnumerator DelayResetLeftPartPosition()
    {
        // Yielding null resumes on the next frame; Unity's Destroy is deferred to the end of the
        // frame, so Reposition now sees only the new entries.
        yield return null;
        grid_LeftPart.Reposition();
        scrollView_LeftPart.ResetPosition();
    }



    /// <summary>
    /// Subscribes to the award reply and activity update channels; OnDestroy removes both with the
    /// same keys, so the keys must stay matched.
    /// </summary>
    private void Start()
    {
        Messenger<S2CActivityGetAward>.AddListener(OperationalActivityChannel.Get(16014.ToString()), ReceiveS2CActivityGetAward);
        Messenger<PushActivityUpdate>.AddListener(OperationalActivityChannel.Get(16018.ToString()), ReceivePushActivityUpdate);
        // EventDelegate
        EventDelegate.Add(button_Close.onClick, Button_CloseOnClickHandler);
        EventDelegate.Add(button_ActivityUpdateMask.onClick, Button_ActivityUpdateMaskOnClickHandler);
    }
    void Update()
    {
        // Shows the feather effect while the right view sits more than 2 units from its recorded
        // baseline, e.g. baseline 100 and y 103 shows it, y 101.5 hides it.
        if (scrollView_RightPart.transform.localPosition.y - rightPartScrollViewLocalPositionY > 2 || scrollView_RightPart.transform.localPosition.y - rightPartScrollViewLocalPositionY < -2)
        {
            if (!gameObject_Feather.activeSelf) { gameObject_Feather.SetActive(true); }
        }
        else
        {
            if (gameObject_Feather.activeSelf) { gameObject_Feather.SetActive(false); }
        }
    }
    /// <summary>
    /// Removes the handlers added in Start so the messenger holds no callbacks into a destroyed
    /// panel.
    /// </summary>
    private void OnDestroy()
    {
        Messenger<S2CActivityGetAward>.RemoveListener(OperationalActivityChannel.Get(16014.ToString()), ReceiveS2CActivityGetAward);
        Messenger<PushActivityUpdate>.RemoveListener(OperationalActivityChannel.Get(16018.ToString()), ReceivePushActivityUpdate);

    }
    /// <summary>
    /// 接受活动领取奖励
    /// </summary>
    /// <param name="obj">Object.</param>
    private void ReceiveS2CActivityGetAward(object obj)
    {
        // An "as" cast gives null when the payload is of another type.
        S2CActivityGetAward msg = obj as S2CActivityGetAward;
        IOActivityItem tempActivityItem = null;
        // Takes the first core activity whose template_id equals the reply's module type; if none
        // matches, tempActivityItem stays null.
        for (int i = 0; i < Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count; i++)
        {
            if ((int)msg.module_type == Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id)
            {
                tempActivityItem = Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i];
                break;
            }
        }
        // For this type the awards of all tiers share one list, so level_index counts only the
        // awards whose other equals the reply's vip_level; e.g. others [0, 3, 0, 3], vip_level 3
        // and level_index 1 mark awards[3].
        if (msg.module_type == ACTIVITY_TYPE.ACTIVITY_TYPE_QUAN_MIN_FU_LI)
        {
            int tempLevelIndex = 0;
            foreach (IOActivityAward item in tempActivityItem.awards)
            {
                if (item.other == msg.vip_level)
                {
                    if (msg.level_index == tempLevelIndex)
                    {
                        item.is_awarded = true;
                    }
                    // The counter moves only on awards of the matching tier, keeping it aligned
                    // with level_index within that tier.
                    tempLevelIndex = tempLevelIndex + 1;
                }
            }
        }
        else
        {
            // Other types index the award list directly by level_index.
            tempActivityItem.awards[msg.level_index].is_awarded = true;
        }

        // The core is told first, then the current detail view is rebuilt; that rebuild refills
        // the VIP and non-VIP lists that the item lookup below reads, and resets the tab state to
        // 0.
        Singleton<OperationalActivityCore>.Instance.OnPlayerDataChangedHandler();
        ShowDetailedOperationalActivityPanel(currentSelectedOperationalActivityItemIndex);


        // 获取展示列表
        List<ItemStruct> itemStructList = new List<ItemStruct>();
        // For this type the items come from the reply itself, not from the stored award table.
        if (msg.module_type == ACTIVITY_TYPE.ACTIVITY_TYPE_MINE)
        {
            // 采矿从msg取
            for (int i = 0; i < msg.award_item.Count; i++)
            {
                itemStructList.Add(new ItemStruct(msg.award_item[i].item_id, msg.award_item[i].item_count));
            }
        }
        else if (msg.module_type == ACTIVITY_TYPE.ACTIVITY_TYPE_QUAN_MIN_FU_LI)
        {
            // A positive vip_level reads the VIP list, otherwise the non-VIP list, both by
            // level_index within that tier.
            if (msg.vip_level > 0)
            {
                for (int i = 0; i < m_pAwardVipItemList[msg.level_index].award_item.Count; i++)
                {
                    itemStructList.Add(new ItemStruct(m_pAwardVipItemList[msg.level_index].award_item[i].item_id, m_pAwardVipItemList[msg.level_index].award_item[i].item_count));
                }
            }
            else if (msg.vip_level <= 0)
            {
                for (int i = 0; i < m_pAwardPTItemList[msg.level_index].award_item.Count; i++)
                {
                    itemStructList.Add(new ItemStruct(m_pAwardPTItemList[msg.level_index].award_item[i].item_id, m_pAwardPTItemList[msg.level_index].award_item[i].item_count));
                }
            }
        }
        else
        {
            for (int i = 0; i < tempActivityItem.awards[msg.level_index].award_item.Count; i++)
            {
                itemStructList.Add(new ItemStruct(tempActivityItem.awards[msg.level_index].award_item[i].item_id, tempActivityItem.awards[msg.level_index].award_item[i].item_count));
            }
        }
        // 打开展示界面
        AwardListPanel.Instance.Show(itemStructList, null);
    }

    /// <summary>
    /// Shows the update mask and stores the title of the first activity whose template_id matches;
    /// if none matches, the earlier name stays.
    /// </summary>
    private void ReceivePushActivityUpdate(object obj)
    {
        PushActivityUpdate msg = obj as PushActivityUpdate;
        gameObject_ActivityUpdateMask.SetActive(true);

        for (int i = 0; i < Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count; i++)
        {
            if (Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id == msg.module_type)
            {
                updateOperationalActivityName = Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].title;
                break;
            }
        }
    }
    /// <summary>
    /// index is a position in the core list. Clears reward rows and tier lists, marks the matching
    /// left entry, rebuilds the description, then applies per-type setup; types not in the switch
    /// get only the description.
    /// </summary>
    public void ShowDetailedOperationalActivityPanel(int index)
    {
        // Emptied here because ShowOperationalActivityRewardItemList appends to these lists
        // instead of replacing them.
        m_pAwardPTItemList.Clear();
        m_pAwardVipItemList.Clear();
        ClearOperationList();
        currentSelectedOperationalActivityItemIndex = index;
        IOActivityItem ioActivityItem = Singleton<OperationalActivityCore>.Instance.ioActivityItemList[index];
        // Entries are matched on their stored core index, so exactly the entry built from this
        // activity is highlighted.
        foreach (OperationalActivityItem item in operationalActivityItemList)
        {
            if (item.index == currentSelectedOperationalActivityItemIndex)
            {
                item.SetSelectedStatus();
            }
            else
            {
                item.SetDeselectedStatus();
            }
        }
        Transform[] transformarr = scrollView_RightPart.GetComponentsInChildren<Transform>();
        for (int i = 0; i < transformarr.Length; i++)
        {
            if (transformarr[i].name != scrollView_RightPart.name)
            {
                GameObject.Destroy(transformarr[i].gameObject);
            }
        }
        // 加载条目描述预制
        GameObject gameObject_OperationalActivityDescriptionItemPrefab = Resources.Load("UI/OperationalActivity/Grenaral/" + ((ACTIVITY_TYPE)ioActivityItem.template_id).ToString() + "/Prefab_OperationalActivityDescriptionItem") as GameObject;

        operationalActivityDescriptionItem = InstantiateAndGetOperationalDescriptionItem(ioActivityItem, gameObject_OperationalActivityDescriptionItemPrefab);
        // Top pivot is the default; the single-panel types below switch it to Center.
        scrollView_RightPart.contentPivot = UIWidget.Pivot.Top;
        switch ((ACTIVITY_TYPE)ioActivityItem.template_id)
        {
            case ACTIVITY_TYPE.ACTIVITY_TYPE_RECHARGE:
                {
                    ShowOperationalActivityRewardItemList(ioActivityItem, operationalActivityDescriptionItem, "co_083");
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_CONSUME:
                {
                    ShowOperationalActivityRewardItemList(ioActivityItem, operationalActivityDescriptionItem, "co_087");
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_LOGIN:
                {
                    ShowOperationalActivityRewardItemList(ioActivityItem, operationalActivityDescriptionItem, "co_086");
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_LEVEL:
                {
                    ShowOperationalActivityRewardItemList(ioActivityItem, operationalActivityDescriptionItem, "co_079");
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_DOUBLE:
                {
                    scrollView_RightPart.contentPivot = UIWidget.Pivot.Center;
                    // The go button is shown only when there is exactly one award; a time-based
                    // status of Expect shows it disabled.
                    if (ioActivityItem.awards.Count == 1)
                    {
                    if(operationalActivityStatusDictionary[(ACTIVITY_TYPE)ioActivityItem.template_id] == OperationalActivityStatus.Expect)
                    {
                        operationalActivityDescriptionItem.button_Do.isEnabled = false;
                    }
                        operationalActivityDescriptionItem.button_Do.gameObject.SetActive(true);
                        // The click checks the status against the current time again, so an
                        // activity that ended while the panel was open gives a tip instead of
                        // navigating.
                        EventDelegate.Add(operationalActivityDescriptionItem.button_Do.onClick, () =>
                        {
                            if (OperationalActivityCore.GetOperationalActivityStatusByTime(ioActivityItem.start_time, ioActivityItem.end_time, ioActivityItem.type) != OperationalActivityStatus.Continued)
                            {
                                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("2617"));
                                return;
                            }

                            // Award levels above 380 go to the world map and clear the back stack;
                            // lower levels are cast straight to a PartType.
                            if (ioActivityItem.awards[0].level > 380)
                            {
                                Singleton<GameStatus>.Instance.Go(PartType.WorldMap);
                                Singleton<BacktrackManager>.Instance.ClearStack();
                            }
                            else
                            {
                                Singleton<GameStatus>.Instance.Go((PartType)ioActivityItem.awards[0].level);
                            }
                        }
                        );
                    }
                    else
                    {
                        operationalActivityDescriptionItem.button_Do.gameObject.SetActive(false);
                    }
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_MINE:
                {
                    scrollView_RightPart.contentPivot = UIWidget.Pivot.Center;
                    // 货币
                    operationalActivityDescriptionItem.label_Cost.text = Locallanguage.Get("co_009");
                    // 设置采矿按钮上的钻石计价控件
                    operationalActivityDescriptionItem.sprite_CostIcon.transform.localPosition = new Vector3(operationalActivityDescriptionItem.label_Cost.transform.localPosition.x + operationalActivityDescriptionItem.label_Cost.width + 3, operationalActivityDescriptionItem.label_Cost.transform.localPosition.y, 0);
                    // 设置采矿次数UILabel的位置
                    operationalActivityDescriptionItem.label_CostValue.transform.localPosition = new Vector3(operationalActivityDescriptionItem.sprite_CostIcon.transform.localPosition.x + operationalActivityDescriptionItem.sprite_CostIcon.width + 3, operationalActivityDescriptionItem.label_Cost.transform.localPosition.y, 0);
                    // 获取当前状态之后的第一个未领取的索引//当超过采集次数时使用最后一个次数的数据去判断是否可以领取
                    int tempCurrentIndex = 0;
                    // Finds the first unclaimed award; e.g. is_awarded [true, true, false] gives
                    // 2, and all claimed gives awards.Count.
                    while (tempCurrentIndex < ioActivityItem.awards.Count)
                    {
                        if (!ioActivityItem.awards[tempCurrentIndex].is_awarded)
                        {
                            break;
                        }
                        tempCurrentIndex++;
                    }
                    if (operationalActivityStatusDictionary[(ACTIVITY_TYPE)ioActivityItem.template_id] == OperationalActivityStatus.Expect)
                    {
                        operationalActivityDescriptionItem.button_Do.isEnabled = false;
                    }
                    //处理超出次数时的显示
                    if (tempCurrentIndex < ioActivityItem.awards.Count)
                    {
                        operationalActivityDescriptionItem.label_CostValue.text = ioActivityItem.awards[tempCurrentIndex].level.ToString();
                    }
                    else
                    {
                        operationalActivityDescriptionItem.button_Do.isEnabled = false;
                        operationalActivityDescriptionItem.label_CostValue.text = ioActivityItem.awards[tempCurrentIndex - 1].level.ToString();
                    }

                    // Shows remaining over total; e.g. 3 awards with index 2 shows "1/3".
                    operationalActivityDescriptionItem.label_Number.text = (ioActivityItem.awards.Count - tempCurrentIndex) + "/" + ioActivityItem.awards.Count;
                    // button_Do的OnClick增加一个命令
                    EventDelegate.Add(operationalActivityDescriptionItem.button_Do.onClick, () =>
                    {
                        if (OperationalActivityCore.GetOperationalActivityStatusByTime(ioActivityItem.start_time, ioActivityItem.end_time, ioActivityItem.type) != OperationalActivityStatus.Continued)
                        {
                            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("2617"));
                            return;
                        }

                        // The award level serves as the diamond cost; e.g. cost 50 with 30
                        // diamonds prompts with a shortfall of 20 and offers recharge.
                        if (ioActivityItem.awards[tempCurrentIndex].level > NetData.mPlayerData.mDiamond)
                        {
                            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_base24", ioActivityItem.awards[tempCurrentIndex].level - NetData.mPlayerData.mDiamond), GameAssistManager.DoAlertRechargeHandler, Locallanguage.GetFormat("bu_008"));
                        }
                        else
                        {
                            // With enough diamonds, the effect plays first and the claim request
                            // is sent at its end.
                            StartCoroutine(ShowMineFX(operationalActivityDescriptionItem.sprite_Background.transform, tempCurrentIndex));
                        }
                    });
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_SALE:
                {
                    scrollView_RightPart.contentPivot = UIWidget.Pivot.Center;
                    // Shows 100 minus the item_id of the first award item; e.g. item_id 20 shows
                    // 80.
                    operationalActivityDescriptionItem.label_Number.text = (100 - ioActivityItem.awards[0].award_item[0].item_id).ToString();
                    if (ioActivityItem.awards.Count == 1)
                    {
                    if(operationalActivityStatusDictionary[(ACTIVITY_TYPE)ioActivityItem.template_id] == OperationalActivityStatus.Expect)
                    {
                        operationalActivityDescriptionItem.button_Do.isEnabled = false;
                    }
                        operationalActivityDescriptionItem.button_Do.gameObject.SetActive(true);
                        // The award level is kept as the shop page to open from the sale click
                        // handler.
                        shopTabType = ioActivityItem.awards[0].level;
                        EventDelegate.Add(operationalActivityDescriptionItem.button_Do.onClick, Button_SaleDoOnClickHandler);
                    }
                    else
                    {
                        operationalActivityDescriptionItem.button_Do.gameObject.SetActive(false);
                    }
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_KAI_FU_JING_SAI1:
                {
                    ShowOperationalActivityRewardItemList(ioActivityItem, operationalActivityDescriptionItem, "co_164");
                    // UIEventListener.onClick is assigned, not added to, so each rebuild replaces
                    // the earlier tab handlers.
                    UIEventListener.Get(operationalActivityDescriptionItem.m_pBtnVip.gameObject).onClick = godswar_OnClickHandler;
                    UIEventListener.Get(operationalActivityDescriptionItem.m_pBtnPt.gameObject).onClick = Pvp_OnClickHandler;
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_CHENG_ZHANG_JI_JIN:
                {
                    ShowOperationalActivityRewardItemList(ioActivityItem, operationalActivityDescriptionItem, "co_165");
                    // Table row 1719 supplies the VIP requirement shown here;
                    // Chengzhang_OnClickHandler parses the same value as an int.
                    OthersModel othertable = CTable<int, OthersModel, OthersList>.Find(1719);
                    operationalActivityDescriptionItem.label_Number.text = "VIP" + othertable.value;
                    // A progress of 0 or more counts as bought: the button is switched off along
                    // with its collider so it no longer takes clicks.
                    if (ioActivityItem.progress >= 0)
                    {
                        operationalActivityDescriptionItem.label_Cost.text = "已购买";
                        operationalActivityDescriptionItem.button_Do.enabled = false;
                        operationalActivityDescriptionItem.button_Do.gameObject.collider.enabled = false;
                        operationalActivityDescriptionItem.button_Do.defaultColor = new Color(0f, 1f, 1f);
                    }
                    else
                    {
                        UIEventListener.Get(operationalActivityDescriptionItem.button_Do.gameObject).onClick = Chengzhang_OnClickHandler;
                    }
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_QUAN_MIN_FU_LI:
                {
                    ShowOperationalActivityRewardItemList(ioActivityItem, operationalActivityDescriptionItem, "co_167");
                    // progress is shown as a raw number; the reward rows compare it with each
                    // award level.
                    operationalActivityDescriptionItem.label_Number.text = ioActivityItem.progress.ToString();
                    UIEventListener.Get(operationalActivityDescriptionItem.m_pBtnVip.gameObject).onClick = VIP_FULI_OnClickHandler;
                    UIEventListener.Get(operationalActivityDescriptionItem.m_pBtnPt.gameObject).onClick = PT_FULI_OnClickHandler;
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_VIP_LIBAO:
                {
                    ShowOperationalActivityRewardItemList(ioActivityItem, operationalActivityDescriptionItem, "co_166");
                    operationalActivityDescriptionItem.label_Number.text = "VIP" + NetData.mPlayerData.mVipLevel.ToString();
                }
                break;
            case ACTIVITY_TYPE.ACTIVITY_TYPE_SALE_DAILY_ACTIVE:
                {
                    ShowOperationalActivityRewardItemList(ioActivityItem, operationalActivityDescriptionItem, "co_168");
                    operationalActivityDescriptionItem.label_Number.text = ioActivityItem.progress.ToString();
                    // The config value is split on '-' into entries and each on '|' into a
                    // localization key and a number; e.g. "a|100-b|200" fills two label pairs.
                    OthersModel othertable2 = CTable<int, OthersModel, OthersList>.Find(1720);
                    string value = othertable2.value;
                    string[] arraystr1 = value.Split('-');
                    string[] arraystr2 = new string[] { };
                    for (int i = 0; i < arraystr1.Length; i++)
                    {
                        arraystr2 = arraystr1[i].Split('|');
                        // Entries beyond the shorter of the two label lists are ignored.
                        if (i < operationalActivityDescriptionItem.m_pLabTopList.Count && i < operationalActivityDescriptionItem.m_pLabBottomList.Count)
                        {
                            operationalActivityDescriptionItem.m_pLabTopList[i].text = Locallanguage.Get(arraystr2[0]);
                            operationalActivityDescriptionItem.m_pLabBottomList[i].text = "[1FFF39]" + arraystr2[1] + "[40D1DF]活跃值";
                        }
                    }
                }
                break;
        }
        // The baseline is recorded after the reset, so the feather stays hidden until the player
        // scrolls.
        scrollView_RightPart.ResetPosition();
        rightPartScrollViewLocalPositionY = scrollView_RightPart.transform.localPosition.y;
    }

    /// <summary>
    /// Refills the existing reward rows from pitemlist without recreating them; rows are paired
    /// with pitemlist by position, so pitemlist needs at least as many entries as there are rows.
    /// An empty list leaves the rows untouched.
    /// </summary>
    public void ChangeOperationItem(string strcontent, List<IOActivityAward> pitemlist)
    {
        if (pitemlist.Count <= 0)
            return;
        ItemBox itembox = null;
        for (int i = 0; i < m_pOperationalRwardList.Count; i++)
        {

            // Non-consecutive levels are shown as a range; e.g. levels 3 then 10 give "4-10" for
            // the second row.
            if (m_pOperationalRwardList[i].templateID == ACTIVITY_TYPE.ACTIVITY_TYPE_KAI_FU_JING_SAI1)
            {
                if (i != 0 && pitemlist[i - 1].level + 1 != pitemlist[i].level)
                {
                    m_pOperationalRwardList[i].label_Condition.text = string.Format(Locallanguage.Get(strcontent), ((pitemlist[i - 1].level + 1).ToString() + "-" + pitemlist[i].level.ToString()));
                }
                else { m_pOperationalRwardList[i].label_Condition.text = string.Format(Locallanguage.Get(strcontent), pitemlist[i].level); }
            }
            else
            {
                // Other types toggle the get button and the claimed marker from is_awarded.
                m_pOperationalRwardList[i].button_Get.gameObject.SetActive(!pitemlist[i].is_awarded);
                m_pOperationalRwardList[i].gameObject_Receive.gameObject.SetActive(pitemlist[i].is_awarded);
            }
            m_pOperationalRwardList[i].viplevel = pitemlist[i].other;

            // With enough boxes, the first boxes are reused and the extras hidden; otherwise the
            // existing boxes are reused and new ones created for the rest.
            if (m_pOperationalRwardList[i].ItemList.Count >= pitemlist[i].award_item.Count)
            {
                for (int j = 0; j < m_pOperationalRwardList[i].ItemList.Count; j++)
                {
                    if (j < pitemlist[i].award_item.Count)
                    {
                        m_pOperationalRwardList[i].ItemList[j].ChangeData(pitemlist[i].award_item[j].item_id, pitemlist[i].award_item[j].item_count, GridItemNumType.Custom);
                        if (!m_pOperationalRwardList[i].ItemList[j].gameObject.activeSelf)
                        {
                            m_pOperationalRwardList[i].ItemList[j].gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        m_pOperationalRwardList[i].ItemList[j].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int j = 0; j < pitemlist[i].award_item.Count; j++)
                {
                    if (j < m_pOperationalRwardList[i].ItemList.Count)
                    {
                        m_pOperationalRwardList[i].ItemList[j].ChangeData(pitemlist[i].award_item[j].item_id, pitemlist[i].award_item[j].item_count, GridItemNumType.Custom);
                        if (!m_pOperationalRwardList[i].ItemList[j].gameObject.activeSelf)
                        {
                            m_pOperationalRwardList[i].ItemList[j].gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // New boxes get the same name, depth and data as those made by
                        // ShowOperationalActivityRewardItemList, and are added to the row's list
                        // so later refills reuse them.
                        itembox = Singleton<HudManager>.Instance.CreateItemBox(m_pOperationalRwardList[i].grid_ItemBox.transform, Vector3.zero, true);
                        itembox.gameObject.name = "ItemBox_" + j;
                        itembox.SetDepth(40);
                        itembox.ChangeData(pitemlist[i].award_item[j].item_id, pitemlist[i].award_item[j].item_count, GridItemNumType.Custom);
                        m_pOperationalRwardList[i].ItemList.Add(itembox);
                    }
                }
            }
            // Re-laid out after boxes are shown, hidden or added.
            m_pOperationalRwardList[i].grid_ItemBox.Reposition();
        }
    }

    /// <summary>
    /// Checks the VIP requirement from table row 1719, then asks the payment layer for an order
    /// built from the recharge entry "diamond.chengzhang".
    /// </summary>
    public void Chengzhang_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }

        // The clicked object's collider and UIButton are switched off and tinted before any check
        // is made.
        target.gameObject.collider.enabled = false;
        UIButton tempButton = target.GetComponent<UIButton>();
        tempButton.enabled = false;
        tempButton.defaultColor = new Color(0f, 1f, 1f);
        OthersModel othertable = CTable<int, OthersModel, OthersList>.Find(1719);
        if (NetData.mPlayerData.mVipLevel < int.Parse(othertable.value))
        {
            Singleton<SystemTipsManager>.Instance.Alert("VIP等级不足,是否前往充值",
            (alertbtntype) =>
            {
                // Only a confirm answer goes to the recharge screen.
                if (alertbtntype == AlertBtnType.Cancel) return;
                Singleton<GameStatus>.Instance.Go(PartType.Recharge);

            }
            );
            return;
        }
        RechargeModel tempRechargeModel = CTable<string, RechargeModel, RechargeList>.Find("diamond.chengzhang");
        C2SZyGetOrderId msg = new C2SZyGetOrderId();
        msg.ec_pp = ZySDKInterface.Instance.getSpecPayParams();
        msg.productID = tempRechargeModel.product_id;
        msg.productName = tempRechargeModel.id;
        msg.productDesc = string.Empty;
        // The cast applies to money before the multiplication; e.g. 30 becomes 3000.
        msg.money = (int)tempRechargeModel.money * 100;
        msg.is_yueka = false;
        msg.server_id = NetData.mLoginInfo.curGameServerInfo.id;
        Messenger<C2SZyGetOrderId>.Invoke(ClientNetEvent.C2SZyGetOrderId.ToString(), msg);
    }

    /// <summary>
    /// Shows the VIP award list in the rows; a repeat click while state 1 is set does nothing.
    /// </summary>
    public void godswar_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        if (m_nFuLiType == 1)
            return;
        ChangeOperationItem("co_165", m_pAwardVipItemList);
        m_nFuLiType = 1;
        if (null == operationalActivityDescriptionItem) { return; }
        // Moves the selection sprite onto the clicked tab.
        operationalActivityDescriptionItem.m_pSelectspr.transform.localPosition = target.transform.localPosition;
    }
    /// <summary>
    /// Shows the non-VIP list; it does nothing while state 0 is set, which holds right after a
    /// build, since those rows are already shown.
    /// </summary>
    public void Pvp_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        if (m_nFuLiType == 0)
            return;
        ChangeOperationItem("co_164", m_pAwardPTItemList);
        m_nFuLiType = 0;
        if (null == operationalActivityDescriptionItem) { return; }
        operationalActivityDescriptionItem.m_pSelectspr.transform.localPosition = target.transform.localPosition;
    }
    /// <summary>
    /// Same switch as Pvp_OnClickHandler but with the condition key of the welfare view.
    /// </summary>
    public void PT_FULI_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        if (m_nFuLiType == 0)
            return;
        ChangeOperationItem("co_167", m_pAwardPTItemList);
        m_nFuLiType = 0;
        if (null == operationalActivityDescriptionItem) { return; }
        operationalActivityDescriptionItem.m_pSelectspr.transform.localPosition = target.transform.localPosition;
    }
    /// <summary>
    /// Same switch as godswar_OnClickHandler but with the condition key of the welfare view.
    /// </summary>
    public void VIP_FULI_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        if (m_nFuLiType == 1)
            return;
        ChangeOperationItem("co_167", m_pAwardVipItemList);
        m_nFuLiType = 1;
        if (null == operationalActivityDescriptionItem) { return; }
        operationalActivityDescriptionItem.m_pSelectspr.transform.localPosition = target.transform.localPosition;
    }
    /// <summary>
    /// 特卖点击事件 跳转界面
    /// </summary>
    private void Button_SaleDoOnClickHandler()
    {
        // The break runs in every branch, so the body runs at most once and only checks that the
        // core list is not empty.
        for (int i = 0; i < Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count; i++)
        {
            if (Singleton<OperationalActivityCore>.Instance.GetOperationalActivityStatusByActivityType(ACTIVITY_TYPE.ACTIVITY_TYPE_SALE) != OperationalActivityStatus.Continued)
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("2617"));
            }
            else if (shopTabType <= 3)
            {
                Singleton<GameStatus>.Instance.Go(PartType.Shop, ShopTabType.Variety);
            }
            else
            {
                Singleton<GameStatus>.Instance.Go(PartType.Quartermaster, (ShopTabType)shopTabType, false);
            }
            break;
        }
    }

    /// <summary>
    /// Places the description prefab under the right scroll view, moved up by 295, and fills title,
    /// text and the start and end dates.
    /// </summary>
    private OperationalActivityDescriptionItem InstantiateAndGetOperationalDescriptionItem(IOActivityItem ioActivityItem, GameObject gameObject_OperationalActivityDescriptionItemPrefab)
    {
        Transform transform = InstantiateAndGetOperationalActivityItem(scrollView_RightPart.transform, gameObject_OperationalActivityDescriptionItemPrefab);
        transform.localPosition += new Vector3(0, 295 + 0, 0);
        OperationalActivityDescriptionItem operationalActivityDescriptionItem = transform.GetComponent<OperationalActivityDescriptionItem>();
        operationalActivityDescriptionItem.label_OperationalActivityName.text = ioActivityItem.title;
        operationalActivityDescriptionItem.label_Explain.text = ioActivityItem.description;
        DateTime startTime = OperationalActivityCore.ConvertTimestampToDateTime(ioActivityItem.start_time);
        DateTime endTime = OperationalActivityCore.ConvertTimestampToDateTime(ioActivityItem.end_time);

        // Each date part is padded to two digits; e.g. month 3 shows "03".
        operationalActivityDescriptionItem.label_Date.text = Locallanguage.GetFormat("co_088",
            startTime.Month.ToString("#00"), startTime.Day.ToString("#00"), startTime.Hour.ToString("#00"), startTime.Minute.ToString("#00"),
            endTime.Month.ToString("#00"), endTime.Day.ToString("#00"), endTime.Hour.ToString("#00"), endTime.Minute.ToString("#00"));

        return operationalActivityDescriptionItem;
    }

    /// <summary>
    /// Builds one reward row per award under the right view, pairs item boxes with each award's
    /// items and sets condition text and button state by type; each row is added to
    /// m_pOperationalRwardList.
    /// </summary>
    private void ShowOperationalActivityRewardItemList(IOActivityItem ioActivityItem, OperationalActivityDescriptionItem operationalActivityDescriptionItem, string conditionKey)
    {
        Transform transform = null;
        OperationalActivityRewardItem operationalActivityRewardItem = null;
        ItemBox itembox = null;

        int templastpoint = 0;
        for (int i = 0; i < ioActivityItem.awards.Count; i++)
        {
            // For template ids 12 and 9, awards with other > 0 go only to the VIP list and get no
            // row; the rest go to the non-VIP list and are also drawn.
            if (ioActivityItem.template_id == 12 || ioActivityItem.template_id == 9)
            {
                if (ioActivityItem.awards[i].other > 0)
                {
                    m_pAwardVipItemList.Add(ioActivityItem.awards[i]);
                    continue;
                }
                else { m_pAwardPTItemList.Add(ioActivityItem.awards[i]); }
            }
            transform = InstantiateAndGetOperationalActivityItem(scrollView_RightPart.transform, Resources.Load("UI/OperationalActivity/Grenaral/" + ((ACTIVITY_TYPE)ioActivityItem.template_id).ToString() + "/Prefab_OperationalActivityRewardItem") as GameObject);
            operationalActivityRewardItem = transform.GetComponent<OperationalActivityRewardItem>();
            if (ioActivityItem.template_id == 11)
            {
                // Template 11 lays out 6 per row: templastpoint counts the finished rows, e.g. i =
                // 7 gives row 1, column 1, x = -253 + 100 = -153.
                if (i >= 6 && i % 6 == 0)
                {
                    templastpoint++;
                }
                transform.localPosition = new Vector3(-253 + (i - templastpoint * 6) * 100, operationalActivityDescriptionItem.transform.localPosition.y - operationalActivityDescriptionItem.sprite_Background.height - templastpoint * ((float)operationalActivityRewardItem.sprite_Background.height + 60) - 20, 0);
            }
            else
            {
                // Rows stack down from the bottom of the description background, each step being
                // the row background height plus 10.
                transform.localPosition = new Vector3(0, operationalActivityDescriptionItem.transform.localPosition.y - operationalActivityDescriptionItem.sprite_Background.height - i * ((float)operationalActivityRewardItem.sprite_Background.height + 10), 0);
            }
            // 已领次数大于等于0为已购买
            bool isBuy = ioActivityItem.progress >= 0;
            // 奖励Item
            for (int j = 0; j < ioActivityItem.awards[i].award_item.Count; j++)
            {
                // Template 11 passes false as the third CreateItemBox argument; every other type
                // passes true.
                itembox = Singleton<HudManager>.Instance.CreateItemBox(operationalActivityRewardItem.grid_ItemBox.transform, Vector3.zero, (ioActivityItem.template_id == 11) ? false : true);
                itembox.gameObject.name = "ItemBox_" + j;
                itembox.SetDepth(40);
                itembox.ChangeData(ioActivityItem.awards[i].award_item[j].item_id, ioActivityItem.awards[i].award_item[j].item_count, GridItemNumType.Custom);
                if (ioActivityItem.template_id == 11)
                {
                    // mId keeps the award index so OnClick_Handler can send it as level_index.
                    itembox.mId = i;
                    // The claimed marker is re-parented under each box in turn, so it ends up
                    // under the row's last box.
                    operationalActivityRewardItem.m_pyilingqu.transform.parent = itembox.transform;
                    if (!isBuy)
                    {
                        itembox.OnClickHandler = buyOnClick_Handler;
                    }
                    if (ioActivityItem.awards[i].is_awarded)
                    {
                        itembox.SetEnabled(false);
                        operationalActivityRewardItem.m_pyilingqu.gameObject.SetActive(true);
                    }
                    else
                    {
                        // Unclaimed awards before progress are disabled with a changed marker;
                        // those at or after progress stay enabled; e.g. progress 2 disables
                        // indices 0 and 1.
                        if (i < ioActivityItem.progress)
                        {
                            itembox.SetEnabled(false);
                            operationalActivityRewardItem.m_pyilingqu.spriteName = "xxx";
                            operationalActivityRewardItem.m_pyilingqu.gameObject.SetActive(true);
                        }
                        else
                        {
                            itembox.SetEnabled(true);
                            operationalActivityRewardItem.m_pyilingqu.gameObject.SetActive(false);
                        }
                        // 可领的加一个事件
                        if (i == ioActivityItem.progress)
                        {
                            itembox.SetSelected(true, true);
                            itembox.OnClickHandler = OnClick_Handler;
                        }
                    }
                }
                operationalActivityRewardItem.ItemList.Add(itembox);
            }
            // The tab state is reset to 0 because the rows just built show non-VIP awards.
            m_nFuLiType = 0;
            operationalActivityRewardItem.ioActivityItem = ioActivityItem;
            operationalActivityRewardItem.templateID = (ACTIVITY_TYPE)ioActivityItem.template_id;
            operationalActivityRewardItem.levelIndex = i;
            if (operationalActivityRewardItem.templateID == ACTIVITY_TYPE.ACTIVITY_TYPE_KAI_FU_JING_SAI1)
            {
                if (i != 0 && ioActivityItem.awards[i - 1].level + 1 != ioActivityItem.awards[i].level)
                {
                    operationalActivityRewardItem.label_Condition.text = string.Format(Locallanguage.Get(conditionKey), ((ioActivityItem.awards[i - 1].level + 1).ToString() + "-" + ioActivityItem.awards[i].level.ToString()));
                }
                else { operationalActivityRewardItem.label_Condition.text = string.Format(Locallanguage.Get(conditionKey), ioActivityItem.awards[i].level); }
            }
            else if (operationalActivityRewardItem.templateID == ACTIVITY_TYPE.ACTIVITY_TYPE_QUAN_MIN_FU_LI)
            {
                operationalActivityRewardItem.label_Condition.text = string.Format(Locallanguage.Get(conditionKey), ioActivityItem.awards[i].level);
                // The button enables once progress reaches the award level; e.g. progress 150 and
                // level 100 enable it.
                operationalActivityRewardItem.button_Get.isEnabled = ioActivityItem.progress - ioActivityItem.awards[i].level >= 0;
                operationalActivityRewardItem.viplevel = ioActivityItem.awards[i].other;
            }
            else if(operationalActivityRewardItem.templateID == ACTIVITY_TYPE.ACTIVITY_TYPE_VIP_LIBAO)
            {
                operationalActivityRewardItem.label_Condition.text =  string.Format(Locallanguage.Get(conditionKey), ioActivityItem.awards[i].level);
                operationalActivityRewardItem.btn_lab.text = "购买";
                operationalActivityRewardItem.lab_cost.text = ioActivityItem.awards[i].other.ToString();
                // For this type the row's viplevel takes the award level and money takes the
                // award's other, the reverse of the welfare type.
                operationalActivityRewardItem.viplevel = ioActivityItem.awards[i].level;
                operationalActivityRewardItem.money = ioActivityItem.awards[i].other;
            }
            else if (operationalActivityRewardItem.templateID == ACTIVITY_TYPE.ACTIVITY_TYPE_SALE_DAILY_ACTIVE)
            {
                operationalActivityRewardItem.label_Condition.text = string.Format(Locallanguage.Get(conditionKey), ioActivityItem.awards[i].level);
                operationalActivityRewardItem.button_Get.isEnabled = ioActivityItem.progress - ioActivityItem.awards[i].level >= 0;
            }
            else if (operationalActivityRewardItem.templateID == ACTIVITY_TYPE.ACTIVITY_TYPE_CHENG_ZHANG_JI_JIN)
            {
                operationalActivityRewardItem.lab_cost.text = "第" + (i + 1).ToString() + "天";
            }
            else
            {
                operationalActivityRewardItem.label_Condition.text = string.Format(Locallanguage.Get(conditionKey), ioActivityItem.progress, ioActivityItem.awards[i].level);
            }
            // Status comes from the time-based dictionary: while running, every type except
            // recharge and VIP pack enables by progress against level; before start the button is
            // disabled; other states leave it as set above.
            if (operationalActivityStatusDictionary[operationalActivityRewardItem.templateID] == OperationalActivityStatus.Continued)
            {
                if (operationalActivityRewardItem.templateID != ACTIVITY_TYPE.ACTIVITY_TYPE_RECHARGE && operationalActivityRewardItem.templateID != ACTIVITY_TYPE.ACTIVITY_TYPE_VIP_LIBAO)
                {
                    operationalActivityRewardItem.button_Get.isEnabled = ioActivityItem.progress - ioActivityItem.awards[i].level >= 0;
                }
            }
            else if (operationalActivityStatusDictionary[operationalActivityRewardItem.templateID] == OperationalActivityStatus.Expect)
            {
                operationalActivityRewardItem.button_Get.isEnabled = false;
            }
            // These types show neither the get button nor the claimed marker.
            if (operationalActivityRewardItem.templateID == ACTIVITY_TYPE.ACTIVITY_TYPE_KAI_FU_JING_SAI1 || ioActivityItem.template_id == 11)
            {
                operationalActivityRewardItem.button_Get.gameObject.SetActive(false);
                operationalActivityRewardItem.gameObject_Receive.gameObject.SetActive(false);
            }
            else
            {
                operationalActivityRewardItem.button_Get.gameObject.SetActive(!ioActivityItem.awards[i].is_awarded);
                operationalActivityRewardItem.gameObject_Receive.gameObject.SetActive(ioActivityItem.awards[i].is_awarded);
                if (null != operationalActivityRewardItem.m_pDiamond) { operationalActivityRewardItem.m_pDiamond.SetActive(!ioActivityItem.awards[i].is_awarded); }
            }
            m_pOperationalRwardList.Add(operationalActivityRewardItem);
        }
    }


    /// <summary>
    /// Destroys every tracked reward row and empties the list; with no rows it returns at once.
    /// </summary>
    private void ClearOperationList()
    {
        Debug.Log("shanchu================");
        if (m_pOperationalRwardList.Count <= 0)
            return;
        for (int i = 0; i < m_pOperationalRwardList.Count; i++)
        {
            Destroy(m_pOperationalRwardList[i].gameObject);
        }
        m_pOperationalRwardList.Clear();
    }
    /// <summary>
    /// 实例化一个子级并且返回Transform
    /// </summary>
    /// <returns>The and get operational activity item.</returns>
    /// <param name="transform_ParentNode">父节点.</param>
    /// <param name="gameObject_Prefab">Prefab.</param>
    private Transform InstantiateAndGetOperationalActivityItem(Transform transform_ParentNode, GameObject gameObject_Prefab)
    {
        GameObject gameObject_Temp = Instantiate(gameObject_Prefab) as GameObject;
        Transform transform_Temp = gameObject_Temp.transform;
        transform_Temp.SetParent(transform_ParentNode, false);
        return transform_Temp;
    }
    /// <summary>
    /// 展现采矿特效
    /// </summary>
    /// <returns>The mine V.</returns>
    /// <param name="transform_ParentNode">The local position in parent node.</param>
    /// <param name="index">Index.</param>
    private IEnumerator ShowMineFX(Transform transform_ParentNode, int index)
    {
        // 展示遮罩
        gameObject_MineMask.SetActive(true);
        // 实例化采矿特效并且设置为当前节点
        Transform transform_Temp = InstantiateAndGetOperationalActivityItem(transform_ParentNode, gameObject_MineFXPrefab);
        // The effect sits 292 units below the background's origin.
        transform_Temp.localPosition += new Vector3(0, -292, 0);
        // 等待
        yield return new WaitForSeconds(1.2f);
        // 影藏遮罩
        gameObject_MineMask.SetActive(false);
        // 释放
        GameObject.Destroy(transform_Temp.gameObject);
        // 发送活动采矿消息
        C2SActivityGetAward msg = new C2SActivityGetAward();
        msg.module_type = ACTIVITY_TYPE.ACTIVITY_TYPE_MINE;
        msg.level_index = index;
        Messenger<C2SActivityGetAward>.Invoke(ClientNetEvent.C2SActivityGetAward.ToString(), msg);
    }
    /// <summary>
    /// Shown for template 11 boxes while the item is not bought; confirming runs the purchase
    /// handler on the clicked box.
    /// </summary>
    private void buyOnClick_Handler(ItemBox itembox)
    {
        Singleton<SystemTipsManager>.Instance.Alert("您还没有购买成长基金,是否需要购买？",
            (alertbtntype) =>
            {
                if (alertbtntype == AlertBtnType.Cancel) return;
                Chengzhang_OnClickHandler(itembox.gameObject);
            }
        );
    }
    /// <summary>
    /// Sends a claim for the box's stored award index; the reply comes back through
    /// ReceiveS2CActivityGetAward.
    /// </summary>
    private void OnClick_Handler(ItemBox itembox)
    {
        C2SActivityGetAward msg = new C2SActivityGetAward();
        msg.module_type = ACTIVITY_TYPE.ACTIVITY_TYPE_CHENG_ZHANG_JI_JIN;
        msg.level_index = itembox.mId;
        Messenger<C2SActivityGetAward>.Invoke(ClientNetEvent.C2SActivityGetAward.ToString(), msg);
    }
    /// <summary>
    /// Closing with Destroy also runs OnDestroy, which removes the message listeners.
    /// </summary>
    private void Button_CloseOnClickHandler()
    {
        UIManager.mInstance.Close(HudType.Prefab_OperationalActivityGrenaralPanel, PanelCloseType.Destroy);

        // When the guide is flagged at the end of the activity step, the guide id is set, the next
        // guide step is pushed and the flag cleared so it runs only once.
        if (Singleton<ModuleGuideManager>.Instance.isEndActivity)
        {
            NetData.mPlayerData.mGuildID = 108;
            Singleton<ModuleGuideManager>.Instance.OnPushNoviceOpen();
            Debug.Log(Singleton<ModuleGuideManager>.Instance.CurrentStep.ToString());
            Singleton<ModuleGuideManager>.Instance.isEndActivity = false;
        }
    }
    private void Button_ActivityUpdateMaskOnClickHandler()
    {
        // The alert names the updated activity and passes SetUI as its callback, which rebuilds
        // the panel from the latest data.
        Singleton<SystemTipsManager>.Instance.Alert(string.Format(Locallanguage.Get("co_094"), updateOperationalActivityName), SetUI);
    }
}
