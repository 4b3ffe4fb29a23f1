/*
 * Shows a list of reward items in one of two grids and fires an optional callback when the player
 * confirms. Show copies the items, rebuilds the item boxes through InitUI and schedules a one-shot
 * level check. The level check records a new level in GameCore's LvPromoteList and sets
 * SecretCore's m_isShowLvUp; OnCloseHandler later reads that flag to open the function notice
 * panel. While the boxes are built, each reward with table type 11 sends a use-item request, and
 * the replies open the hero reward panel. Disabling the panel destroys every created box.
 */
using System.Collections.Generic;
using UnityEngine;

public class AwardListPanel : BasePanelScript
{

    public GameObject Obj_Effect;

    public UIGrid scrollViewGrid;
    public UIGrid centerGrid;
    public UISprite Spr_Close;
    public UIButton Btn_Ok;
    public UILabel m_pTitlelab;
    public UIWidget BGWidget;
    private Callback _callback;
    private ItemBox _itemBox;
    private List<ItemStruct> _itemList = new List<ItemStruct>();
    private List<ItemBox> _awardBoxList = new List<ItemBox>();
    private static AwardListPanel _instance;

    /// <summary>
    /// Looked up from UIManager on first access and cached in the static field after that.
    /// </summary>
    public static AwardListPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = UIManager.mInstance.GetTarget<AwardListPanel>(HudType.AwardListPanel);
            }
            return _instance;
        }
    }

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        UIEventListener.Get(Spr_Close.gameObject).onClick = OnCloseHandler;
        UIEventListener.Get(Btn_Ok.gameObject).onClick = OnClickOkHandler;
        Singleton<NameManager>.Instance.SetName(Btn_Ok.gameObject, "taskAwardOk_btn");
    }
    public override void OnBaseStart()
    {
        base.OnBaseStart();
    }

    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        ClearItem();
    }

    /// <summary>
    /// Last guide id acted on by delayDosometing; -1 means none yet, so the first guide id always
    /// differs.
    /// </summary>
    private int currentGuideID = -1;
    private bool isCenterGrid = true;
    /// <summary>
    /// Number of use-item requests still waiting for a reply; the reply handler stays subscribed
    /// while this is above zero.
    /// </summary>
    private int _pendingUseItemCount = 0;

    private void CheckHeroStore(int temple_id)
    {
        ItemsTableData itd = Singleton<ItemsCore>.Instance.GetData(temple_id);
        // Only items whose table type is 11 are sent to the server here; every other reward is
        // just displayed.
        if (itd.items.type == 11)
        {
            HeroStoneToHeroHandler(temple_id);
        }
    }

    private void HeroStoneToHeroHandler(int temple_id)
    {
        // The handler is removed before it is added, so repeated requests never leave more than
        // one subscription. The handler also removes itself after the last pending reply.
        MessageDispatcher.RemoveEvent(ServerNetEvent.S2CUseItem, ReceiveS2CUseItemHandler);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CUseItem, ReceiveS2CUseItemHandler);
        _pendingUseItemCount++;
        game.module.question.C2SUseItem c2s = new game.module.question.C2SUseItem();
        c2s.item_count = 1;
        c2s.item_id = temple_id;
        Messenger<game.module.question.C2SUseItem>.Invoke(ClientNetEvent.C2SUseItem.ToString(), c2s);
    }

    private void ReceiveS2CUseItemHandler(object obj)
    {
        // The count is clamped at zero, so a reply that arrives with nothing pending still
        // unsubscribes and does not drive the count negative.
        _pendingUseItemCount--;
        if (_pendingUseItemCount <= 0)
        {
            _pendingUseItemCount = 0;
            MessageDispatcher.RemoveEvent(ServerNetEvent.S2CUseItem, ReceiveS2CUseItemHandler);
        }
        game.module.question.S2CUseItem s2c = obj as game.module.question.S2CUseItem;
        game.module.question.ProtoItemInfo info = new game.module.question.ProtoItemInfo();
        // Each pass overwrites the same info object, so only the last reward entry's id and count
        // survive the loop.
        for (int i = 0; i < s2c.reward_item.Count; i++)
        {
            info.template_id = s2c.reward_item[i].template_id;
            info.count = s2c.reward_item[i].count;
        }
        // The hero panel is only shown when the reply carries reward items; otherwise info may
        // take the hero template id with count 1, but it is not displayed here.
        if(s2c.reward_item.Count <= 0)
        {
            if(s2c.hero_template_id != 0)
            {
                info.template_id = s2c.hero_template_id;
                info.count = 1;
            }
        }
        else
        {
            // Star count is integer division by 5, for example a count of 15 gives 3 and a count
            // of 4 gives 0; it is set only around Push and ShowItem and then goes back to -1.
            AwardHeroPanel.Instance.star = info.count / 5;
            AwardHeroPanel.Instance.Push(s2c.hero_template_id);
            AwardUIHeroPanel _panel = UIManager.mInstance.GetTarget<AwardUIHeroPanel>(HudType.AwardUIHeroPanel);
            _panel.ShowItem(info);
            AwardHeroPanel.Instance.star = -1;
        }
        Messenger.Invoke(TimeTurntableChannel.Get("ShowCallResult"));
    }

    /// <summary>
    /// A null list is treated as empty; the previous items and the previous callback are always
    /// replaced.
    /// </summary>
    public void Show(List<ItemStruct> itemList, Callback callback = null)
    {
        _itemList.Clear();
        SoundManager.Instance.Play(628);
        if (itemList != null)
        {
            _itemList.AddRange(itemList);
        }
        _callback = callback;
        InitUI();
        FunctionNoticePanel.Instance.CloseType(FunctionNoticeType.UnclockFunctionContent);

        UIManager.mInstance.AddOpen(HudType.AwardListPanel);

        // The named timer runs OnCheckLvUpHandler once, so the level check happens after the panel
        // is open rather than inside Show.
        Singleton<TimerInterval>.Instance.Add("AwardListPanel_CheckLvUp", OnCheckLvUpHandler, 0f, 1f, 1);
    }
    /// <summary>
    /// 新手引导特殊处理
    /// </summary>
    private void OnCheckLvUpHandler()
    {
        // Nothing happens unless the player's level differs from the stored old level.
        if (NetData.mPlayerData.mLevel == NetData.mPlayerData.mOld.mLevel)
        {
            return;
        }
        if (Singleton<ModuleGuideManager>.Instance._index == 0)
        {
            CheckGuide();
        }

        // Each new level is added to LvPromoteList at most once, and only that first time raises
        // m_isShowLvUp.
        if (!CheckIsOpenLvUpPanel(NetData.mPlayerData.mLevel))
        {
            Singleton<SecretCore>.Instance.m_isShowLvUp = true;
            Singleton<GameCore>.Instance.LvPromoteList.Add(NetData.mPlayerData.mLevel);
        }
    }

    /// <summary>
    /// Returns whether the given level is already in GameCore's LvPromoteList.
    /// </summary>
    private bool CheckIsOpenLvUpPanel(int _key)
    {
        if (Singleton<GameCore>.Instance.LvPromoteList.Contains(_key))
        {
            return true;
        }
        return false;
    }



    private void InitUI()
    {
        // Boxes from an earlier Show are destroyed first, so the grids never hold stale entries.
        ClearItem();
        CreateItem();
    }

    private void CreateItem()
    {

        // More than 8 rewards use the scrolling grid on a 1080-wide background; 8 or fewer use the
        // centered grid at width 800. For example 9 rewards pick the scroll grid.
        if(_itemList.Count > 8)
        {
            centerGrid.gameObject.SetActive(false);
            scrollViewGrid.gameObject.SetActive(true);
            isCenterGrid = false;
            BGWidget.width = 1080;
            tmpGrid = scrollViewGrid;
        }
        else
        {
            centerGrid.gameObject.SetActive(true);
            scrollViewGrid.gameObject.SetActive(false);
            isCenterGrid = true;
            BGWidget.width = 800;
            tmpGrid = centerGrid;
        }
        for (int i = 0; i < _itemList.Count; i++)
        {
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(tmpGrid.transform);
            _itemBox.ChangeData(_itemList[i].Id, _itemList[i].Count, GridItemNumType.Custom);
            _itemBox.SetCanUseTip(true);
            _awardBoxList.Add(_itemBox);
            CheckHeroStore(_itemList[i].Id);
        }
        tmpGrid.enabled = true;
        tmpGrid.Reposition();
        // The callback is attached after Reposition, and ResetPosition reads the shared tmpGrid
        // and isCenterGrid set above.
        tmpGrid.onReposition = ResetPosition;
    }
    private UIGrid tmpGrid;
    void ResetPosition()
    {
        // The centered grid goes back to the origin; the scroll grid is moved to a fixed offset of
        // (-303, 53).
        if(isCenterGrid)
            tmpGrid.transform.localPosition = new Vector3(0, 0, 0);
        else
            tmpGrid.transform.localPosition = new Vector3(-303, 53, 0);
    }

    private void CheckGuide()
    {
        Debug.Log("我开始检查是否有引导喽 curid==" + currentGuideID + "  guildid == " + NetData.mPlayerData.mGuildID);
        if (!Singleton<ModuleGuideManager>.Instance.IsGuiding())
        {
            return;
        }
        // A guide id that was already handled is skipped, so the delayed close runs once per guide
        // id.
        if (currentGuideID != NetData.mPlayerData.mGuildID)
        {
            SingletonUnity<TimerAction>.Instance.DoAction(0.1f, delayDosometing);
        }
    }

    void delayDosometing()
    {
        // The id is recorded before closing, so later checks for the same guide do nothing.
        currentGuideID = NetData.mPlayerData.mGuildID;
        if (UIManager.mInstance.Exist(HudType.AwardListPanel))
        {
            UIManager.mInstance.Close(HudType.AwardListPanel);
        }
        if (UIManager.mInstance.Exist(HudType.TaskPanel))
        {
            UIManager.mInstance.Close(HudType.TaskPanel);
        }
        UIManager.mInstance.AddOpen(HudType.MainPanel); 
    }
    private void ClearItem()
    {
        // Destroys the box objects and empties the list; the shared _itemBox field keeps pointing
        // at the last destroyed box.
        for (int i = 0; i < _awardBoxList.Count; i++)
        {
            _itemBox = _awardBoxList[i];
            Destroy(_itemBox.gameObject);
        }
        _awardBoxList.Clear();
    }

    private void OnClickOkHandler(GameObject button)
    {
        // The panel is closed before the caller's callback runs, so the callback sees it already
        // closed.
        OnCloseHandler(button);
        if (_callback != null)
        {
            _callback();
        }
    }

    private void OnCloseHandler(GameObject button)
    {
        UIManager.mInstance.Close(HudType.AwardListPanel);

        // The notice shows the old and new levels only when no guide is running and the level
        // check set m_isShowLvUp.
        if (!Singleton<ModuleGuideManager>.Instance.IsGuiding() && Singleton<SecretCore>.Instance.m_isShowLvUp)
        {
            FunctionNoticePanel.Instance.Show(NetData.mPlayerData.mOld.mLevel, NetData.mPlayerData.mLevel, FunctionNoticeType.UnclockFunctionContent);
        }


    }
}
