/*
 * Shows one chapter of stage buttons for the selected world, chapter and stage type, lets the
 * player page between chapters, and runs a timed reward box. OnBaseEnable picks the starting
 * chapter from WorldCore, builds the tab menu and then selects a tab. The tab callback
 * OnStageTypeSelectedHandler is the main rebuild: it resolves the chapter, reads the map id from
 * _mapDic, loads _MapModel, starts the reward countdown, recreates the buttons and calls
 * ChangeChapterHandler to draw the texture and title. _curChapterIndex is the shared cursor:
 * paging moves it, and CheckNextChapterStatus clamps it or steps it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using game.module.battle;

/// <summary>
/// OnBaseEnable must run before any tab is selected, because it captures _MapInfo and creates the
/// map background that later steps rely on.
/// </summary>
public class StageMapPanel : BasePanelScript
{
    public GameObject limitRewardContainer;
    public UISprite limitRewardProgressSpr;
    public UILabel limitRewardCdLable;
    public GameObject limitRewardBox;
    public UIButton Btn_Close;
    public Transform Obj_Map;
    public UITexture Texture_Mp;

    public StageMapStaritem staritem;
    public TabMenu tabMenu;
    public Transform Obj_Select;
    public UIButton Btn_Prev;
    public UIButton Btn_Next;
    public UISprite Spr_PrevIcon;
    public UISprite Spr_NextIcon;
    public UISprite Spr_NextLock;
    public UILabel LBL_ChapterName;
    public UISprite Spr_BgNormal;
	
	public GameObject m_pStar;
    
    /// <summary>
    /// World index passed with the chapter index to WorldCore.GetMapPlusInfo; set on enable and in
    /// ShowAssignStage.
    /// </summary>
    private int _curWordIndex;
    private int _worldId;
    private int _mapPlusId;
    /// <summary>
    /// Map id for the current stage type, looked up in _mapDic with key tab index + 1 (1 for the
    /// first tab, 2 for the second).
    /// </summary>
    private int _mapId;
    /// <summary>
    /// Zero-based chapter cursor. CheckNextChapterStatus keeps it within [0, chapter table count -
    /// 1] and steps it back by one when the target chapter is locked.
    /// </summary>
    private int _curChapterIndex;
    private MapPlusInfo _mapPlusInfo;
    /// <summary>
    /// Config of the current map. Its limit_reward, stages and position strings drive the reward
    /// timer and the button layout. It stays null until a tab is selected, so InitLimitReward and
    /// InitStageBtnList must run after it is assigned.
    /// </summary>
    private MapModel _MapModel;

    /// <summary>
    /// A button's position in this list equals the stage position i given to ChangeData. The list
    /// is rebuilt on every tab selection, and ShowAssignStage and the effect handlers index
    /// straight into it.
    /// </summary>
    private List<StageBtnBase> _stageBtnList = new List<StageBtnBase>();
    /// <summary>
    /// Holds the first number of each entry in the map's award string; InitAward fills it.
    /// </summary>
    private List<int> _starLevelList = new List<int>();
    private GameObject _Obj_MapBg;
    private bool isshowstar;
    /// <summary>
    /// -1 means no chapter is remembered for this tab yet, so the tab handler falls back to
    /// WorldCore's max reached chapter for that type.
    /// </summary>
    private int _prev_normal_index = -1;
    private int _prev_elite_index = -1;
    /// <summary>
    /// Map info captured on enable; only InitAward reads it.
    /// </summary>
    private MapInfo _MapInfo;

    /// <summary>
    /// Undoes the registrations made in OnBaseEnable, so a hidden panel neither receives guide
    /// callbacks nor reacts to the reward confirmation.
    /// </summary>
    override public void OnBaseDisable()
    {
        base.OnBaseDisable();

        //引导的回调
        ModuleGuideManager.Instance.OnGuideCallBack = null;
        
        Messenger.RemoveListener(ServerNetEvent.S2CStageLimitReward.ToString(), OnOpenLimitRewardHandler);
    }

    /// <summary>
    /// Jumps straight to a stage: it selects the stage's world, chapter and type in WorldCore,
    /// rebuilds the page, and opens that stage's button with its effect.
    /// </summary>
    public void ShowAssignStage(int stageId)
    {
        WorldCore.Instance.SetStageLock(stageId);

        _curWordIndex = WorldCore.Instance.SelectedWorldIndex;
        _curChapterIndex = WorldCore.Instance.SelectedChapterIndex;

        //index从0开始 类型从1开始
        this.tabMenu.SelectByIndex(WorldCore.Instance.SelectedStageTypeIndex - 1);
        // Reloads the chapter for the new chapter index before a button is picked, so the index
        // below refers to this chapter's buttons.
        OnChangePageHandler();

        // The stage number is taken from characters 3–4 of the decimal id, which is one-based, and
        // becomes a list index. Example: 10105 gives "05", so 5, so index 4. Ids with fewer than
        // five digits make Substring throw.
        int index = int.Parse((stageId + string.Empty).Substring(3, 2)) - 1;
        this.SetSelectedStage(this._stageBtnList[index], true);
        // Stored so the next OnBaseEnable reopens the same tab through OldTabMenuIndex.
        WorldCore.Instance.OldTabMenuIndex = tabMenu.SelectedIndex;
    }
    /// <summary>
    /// Reward amount of the last bracket matched by the countdown; OnOpenLimitRewardHandler reads
    /// it when the server confirms the claim.
    /// </summary>
    int limitRewardDiamond = 0;
    /// <summary>
    /// Handle to the running countdown, so InitLimitReward can stop it before it starts a new one
    /// and no two coroutines update the same widgets.
    /// </summary>
    private Coroutine _limitRewardCoroutine;
    override public void OnBaseEnable()
    {
        base.OnBaseEnable();
        Messenger.AddListener(ServerNetEvent.S2CStageLimitReward.ToString(), OnOpenLimitRewardHandler);

        TopTabPanel.Show(base.transform, TabModelType.TopTabToMain, TopTabType.GoldCoin, TopTabType.Diamond, TopTabType.Tili);

        UIEventListener.Get(this.Btn_Close.gameObject).onClick = OnBtnCloseClickHandler;
        UIEventListener.Get(this.Btn_Prev.gameObject).onClick = OnBtnChangePageHandler;
        UIEventListener.Get(this.Btn_Next.gameObject).onClick = OnBtnChangePageHandler;

        //引导的回调
        ModuleGuideManager.Instance.OnGuideCallBack = HideAllJanTou;

        NameManager.Instance.SetName(this.Btn_Close.gameObject, "stageBack_btn");

        // Must be read before InitAward, which parses this map's award string.
        _MapInfo = WorldCore.Instance.GetMapInfo();
        //重置上次的菜单选择
        this.tabMenu.ResetSelectedIndex();
        this.tabMenu.InitUI(PartType.StageMap, 0, new string[]{
            Locallanguage.Get("co_033"), 
            Locallanguage.Get("co_034"),
            Locallanguage.Get("co_035")
        }, OnStageTypeSelectedHandler);

        this.tabMenu.transform.localPosition = new Vector3(-80, 40, 0);
        // The selection highlight starts on the first tab; OnStageTypeSelectedHandler later tweens
        // it to the selected tab.
        this.Obj_Select.transform.localPosition = this.tabMenu.GetTabMenu(0).transform.localPosition;
        NameManager.Instance.SetName(this.tabMenu.GetTabMenu(1).gameObject, "Elite_Btn");

        // The background is created once per panel instance and kept across later enables.
        if(_Obj_MapBg == null) {
            _Obj_MapBg = HudManager.Instance.Create("WorldMapPanel/Obj_MapBg", transform);;
        }

        // After a new chapter opens, the page starts on the previous world and chapter; the tab
        // handler then shows the elite unlock notice and clears the flag.
        if (WorldCore.Instance.OpenNewChapter)
        {
            this._curWordIndex = WorldCore.Instance.OldWorldIndex;
            this._curChapterIndex = WorldCore.Instance.OldChapterIndex;
        }
        else
        {
            this._curWordIndex = WorldCore.Instance.SelectedWorldIndex;
            this._curChapterIndex = WorldCore.Instance.SelectedChapterIndex;
        }

        // Seeds the remembered chapter for the active type. The tab handler prefers a remembered
        // index over the max reached chapter, so the page returns to this chapter.
        if (WorldCore.Instance.SelectedStageTypeIndex == 1)
        {
            _prev_normal_index = this._curChapterIndex;
        }
        else if (WorldCore.Instance.SelectedStageTypeIndex == 2)
        {
            _prev_elite_index = this._curChapterIndex;
        }
        
        InitAward();
        OnChangePageHandler();
        // Selecting the tab runs the full rebuild for the restored tab after the first page load.
        this.tabMenu.SelectByIndex(WorldCore.Instance.OldTabMenuIndex);

        // When the player is on the first tab with progress at chapter index 1 and stage index 0,
        // guide 105 is pointed at the second tab.
        if (WorldCore.Instance.SelectedStageTypeIndex == 1
            && WorldCore.Instance.max_normal_chapter_index == 1
            && WorldCore.Instance.max_normal_stage_index == 0)
        {
            ModuleGuideManager.Instance.IsSpecialGuild(105, this.tabMenu.GetTabMenu(1).gameObject);
        }
        
        // 限时活动领取
        UIEventListener.Get(limitRewardBox).onClick = OnLimitBoxClickHandler;
    }
    
    /// <summary>
    /// The countdown shows which reward bracket the player is in, based on server time since
    /// limitStartTime. The chest image, fill and label all come from the first bracket that has not
    /// yet expired.
    /// </summary>
    void InitLimitReward()
    {
        if (_limitRewardCoroutine != null)
        {
            StopCoroutine(_limitRewardCoroutine);
            _limitRewardCoroutine = null;
        }
        limitRewardContainer.SetActive(true);
        MapInfo currentMapInfo = WorldCore.Instance.GetMapInfo();
        List<StageInfo> stageList = currentMapInfo.stageList;
        // If the first stage has no stars, the chapter has not been played, so the whole reward
        // area is hidden.
        if (stageList == null || stageList.Count == 0 || stageList[0].Stars == 0)
        {
            //此时关卡都还未点开过，处于锁定状态
            limitRewardContainer.SetActive(false);
            return;
        }

        string limitRewardConfig = _MapModel.limit_reward;
        int startTimeSec = currentMapInfo.limitStartTime;
        
        int elapseTime = (int)GameManager.Instance.serverTime - startTimeSec;
        // A positive limitEndTime freezes elapsed time at end − start, so the display stops moving
        // and no coroutine is started.
        if (currentMapInfo.limitEndTime > 0) elapseTime = currentMapInfo.limitEndTime - startTimeSec;
        int timeZone = 0;
        bool isFind = false;
        int targetIndex = 0;
        // The config has the form "minutes|amount" pairs joined by '-', and the first pair with
        // elapsed ≤ minutes*60 wins. Example: "30|100-60|50" with elapsed 2000 s skips 1800,
        // matches 3600, and gives amount 50 with bracket index 1.
        string[] limitConfigs = limitRewardConfig.Split('-');
        foreach (string aPair in limitConfigs)
        {
            string[] aPairs = aPair.Split('|');
            int timeSec = int.Parse(aPairs[0]) * 60;
            int rewardDiamond = int.Parse(aPairs[1]);
            if (elapseTime <= timeSec)
            {
                timeZone = timeSec;
                isFind = true;
                limitRewardDiamond = rewardDiamond;
                setLimitBoxPic(targetIndex);
                break;
            }
            targetIndex++;
        }

        if (isFind)
        {
            // Continuing the example, leftTime = 3600 − 2000 = 1600, so the fill is 1600/3600 ≈
            // 0.44 of the bar.
            int leftTime = timeZone - elapseTime;
            limitRewardProgressSpr.fillAmount = (float)leftTime * 1f / (float)timeZone;
            limitRewardCdLable.text = OrcTools.GetFormatTime(leftTime);
            
            // The countdown stays visible after a claim; only the clickable box is hidden.
            if (currentMapInfo.limitRewardGet)
            {
                limitRewardBox.SetActive(false);
            }
            else
            {
                limitRewardBox.SetActive(true);
            }
        }
        else
        {
            // Elapsed time is past the last bracket, so the display shows zero and nothing can be
            // claimed.
            limitRewardProgressSpr.fillAmount = 0f;
            limitRewardCdLable.text = "00:00";
            limitRewardBox.SetActive(false);
        }
        
        // Live updates run only while the window is open (no end time) and a bracket matched.
        if (currentMapInfo.limitEndTime <= 0 && isFind)
        {
            _limitRewardCoroutine = StartCoroutine(limitRewardInterval());
        }
    }

    /// <summary>
    /// Maps bracket index 0, 1 and 2 to chest sprites. Both the sprite and the button's
    /// normalSprite are set, so a button state change does not bring back the old image. Any other
    /// index leaves the current image.
    /// </summary>
    void setLimitBoxPic(int targetIndex)
    {
        switch (targetIndex)
        {
            case 0:
                limitRewardBox.GetComponent<UISprite>().spriteName = "chest_5";
                limitRewardBox.GetComponent<UIButton>().normalSprite = "chest_5";
                break;
            case 1:
                limitRewardBox.GetComponent<UISprite>().spriteName = "chest_4";
                limitRewardBox.GetComponent<UIButton>().normalSprite = "chest_4";
                break;
            case 2:
                limitRewardBox.GetComponent<UISprite>().spriteName = "chest_3";
                limitRewardBox.GetComponent<UIButton>().normalSprite = "chest_3";
                break;
        }
    }
    
    /// <summary>
    /// Repeats InitLimitReward's bracket lookup once a second. It waits first, because
    /// InitLimitReward already drew the initial state. It ends when the stages are locked, the
    /// reward is claimed, or elapsed time passes the last bracket.
    /// </summary>
    IEnumerator limitRewardInterval()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
                
            MapInfo currentMapInfo = WorldCore.Instance.GetMapInfo();
            List<StageInfo> stageList = currentMapInfo.stageList;
            if (stageList == null || stageList.Count == 0 || stageList[0].Stars == 0)
            {
                //此时关卡都还未点开过，处于锁定状态
                yield break;
            }

            if (currentMapInfo.limitRewardGet)
            {
                limitRewardBox.SetActive(false);
                yield break;
            }
            
            string limitRewardConfig = _MapModel.limit_reward;
            int startTimeSec = currentMapInfo.limitStartTime;
            int elapseTime = (int)GameManager.Instance.serverTime - startTimeSec;
            int timeZone = 0;
            bool isFind = false;
            int targetIndex = 0;
            string[] limitConfigs = limitRewardConfig.Split('-');
            foreach (string aPair in limitConfigs)
            {
                string[] aPairs = aPair.Split('|');
                int timeSec = int.Parse(aPairs[0]) * 60;
                int rewardDiamond = int.Parse(aPairs[1]);
                if (elapseTime <= timeSec)
                {
                    timeZone = timeSec;
                    isFind = true;
                    limitRewardDiamond = rewardDiamond;
                    setLimitBoxPic(targetIndex);
                    break;
                }
                targetIndex++;
            }
            
            if (isFind)
            {
                int leftTime = timeZone - elapseTime;
                limitRewardProgressSpr.fillAmount = (float)leftTime * 1f / (float)timeZone;
                limitRewardCdLable.text = OrcTools.GetFormatTime(leftTime);
            }
            else
            {
                limitRewardProgressSpr.fillAmount = 0f;
                limitRewardCdLable.text = "00:00";
                limitRewardBox.SetActive(false);
                yield break;
            }
        }
    }
    
    /// <summary>
    /// A claim is sent only if the reward is unclaimed, the first stage has stars and the last
    /// stage of the list has at least one star. The reward is shown later, when the server event
    /// reaches OnOpenLimitRewardHandler.
    /// </summary>
    void OnLimitBoxClickHandler(GameObject go)
    {
        MapInfo currentMapInfo = WorldCore.Instance.GetMapInfo();
        
        if(currentMapInfo.limitRewardGet)
        {
            SystemTipsManager.Instance.Alert(Locallanguage.Get("co_162"), delegate() { }, string.Empty);
            return;
        }
        
        List<StageInfo> stageList = currentMapInfo.stageList;
        if (stageList == null || stageList.Count == 0 || stageList[0].Stars == 0)
        {
            //此时关卡都还未点开过，处于锁定状态
            SystemTipsManager.Instance.Alert(Locallanguage.Get("co_163"), delegate() { }, string.Empty);
            return;
        }

        StageInfo lastBtn = stageList[stageList.Count - 1];
        if (lastBtn.Stars <= 0)
        {
            SystemTipsManager.Instance.Alert(Locallanguage.Get("co_163"), delegate() { }, string.Empty);
            return;
        }

        C2SStageLimitReward request = new C2SStageLimitReward();
        // Chapter and type come from WorldCore's current selection, not from this panel's cursor.
        request.chapter_index = WorldCore.Instance.SelectedChapterIndex;
        request.stage_type = (game.module.battle.StageType)WorldCore.Instance.SelectedStageTypeIndex;
        Messenger<C2SStageLimitReward>.Invoke(ClientNetEvent.C2SStageLimitReward.ToString(), request);
    }
    
    /// <summary>
    /// Keeps the first '|' field of each award entry, in order. Example: an entry "9|…" adds 9.
    /// </summary>
    private void InitAward()
    {
        _starLevelList.Clear();

        List<string> list = CFTools.GetList(_MapInfo.mapModel.award);
        for (int i = 0; i < list.Count; i++)
        {
            List<int> intList = CFTools.AddIntList(list[i], '|');
            _starLevelList.Add(intList[0]);
        }
    }

    /// <summary>
    /// Any caller other than Btn_Prev moves forward. The new index is remembered for the active
    /// type before validation, and CheckNextChapterStatus may then step both back.
    /// </summary>
    void OnBtnChangePageHandler(GameObject go)
    {
        if (go == this.Btn_Prev.gameObject) _curChapterIndex--;
        else _curChapterIndex++;
        if (WorldCore.Instance.SelectedStageTypeIndex == 1)
        {
            _prev_normal_index = this._curChapterIndex;
        }
        else if (WorldCore.Instance.SelectedStageTypeIndex == 2)
        {
            _prev_elite_index = this._curChapterIndex;
        }
        OnChangePageHandler();
    }

    /// <summary>
    /// On a failed check nothing is reloaded; the tip and the rollback of the index have already
    /// been done.
    /// </summary>
    private void OnChangePageHandler()
    {
        if (!CheckNextChapterStatus()) return;

        ChangeChapterHandler(_curChapterIndex);
        this.tabMenu.SelectByIndex(this.tabMenu.SelectedIndex);//防止把普通相关内容都显示出来
    }

    /// <summary>
    /// Validates _curChapterIndex as the chapter about to be shown. It returns false after showing
    /// a tip and stepping the cursor and the remembered index back by one. When WorldCore has no
    /// info for the chapter, it returns true.
    /// </summary>
    bool CheckNextChapterStatus()
    {
        if (_curChapterIndex < 0)
        {
            _curChapterIndex = 0;
        }
        else if (_curChapterIndex >= CTable<int, MapPlusModel, MapPlusList>.list.Count - 1)
        {
            _curChapterIndex = CTable<int, MapPlusModel, MapPlusList>.list.Count - 1;
        }

        // With an empty chapter table the upper clamp gives -1; this resets it to 0.
        if (_curChapterIndex < 0) _curChapterIndex = 0;
        StageType curStageType = (StageType)(this.tabMenu.SelectedIndex + 1);

        MapPlusInfo nextMapPlusInfo = WorldCore.Instance.GetMapPlusInfo(_curChapterIndex, this._curWordIndex);
        if (nextMapPlusInfo != null)
        {
            // stageDic is keyed by stage type, which is tab index + 1.
            MapInfo nextNormalMapInfo = nextMapPlusInfo.stageDic[(StageType)(this.tabMenu.SelectedIndex + 1)];
            StageInfo firstStageInfo = nextNormalMapInfo.stageList[0];
            
            // The second tab also requires the last stage of the chapter's normal map to be in the
            // Open state.
            MapInfo prevMapInfo = nextMapPlusInfo.stageDic[StageType.Normal];
            StageInfo prevStageInfo = prevMapInfo.stageList[prevMapInfo.stageList.Count-1];
            if (prevStageInfo==null||
                (this.tabMenu.SelectedIndex + 1 == 2&&prevStageInfo.state !=ButtonStateType.Open)){
               
                    SystemTipsManager.Instance.FloatTip(
                        Locallanguage.GetFormat("co_064", _curChapterIndex + 1), new Vector2(), new Vector3());

                _curChapterIndex--;

                if (WorldCore.Instance.SelectedStageTypeIndex == 1)
                {
                    _prev_normal_index = this._curChapterIndex;
                }
                else if (WorldCore.Instance.SelectedStageTypeIndex == 2)
                {
                    _prev_elite_index = this._curChapterIndex;
                }

                return false;
            }
            // Otherwise the chapter, its map for this type, and that map's first stage must each
            // be Current or Open.
            if (nextMapPlusInfo.state != ButtonStateType.Current && nextMapPlusInfo.state != ButtonStateType.Open ||
                nextNormalMapInfo == null || (nextNormalMapInfo != null && (nextNormalMapInfo.state != ButtonStateType.Open && nextNormalMapInfo.state != ButtonStateType.Current) ||
                                              firstStageInfo == null || (firstStageInfo != null && (firstStageInfo.state != ButtonStateType.Open && firstStageInfo.state!=ButtonStateType.Current))))
            {
                // The tip depends on the type and on whether the map is locked by level; the level
                // tip takes the map's required level from mapModel.level.
                if (curStageType == StageType.Normal)
                {
                    if (nextNormalMapInfo.state == ButtonStateType.LvLock)
                    {
                        SystemTipsManager.Instance.FloatTip(
                            Locallanguage.GetFormat("co_021", nextNormalMapInfo.mapModel.level), new Vector2(), new Vector3());
                    }
                    else
                    {
                        SystemTipsManager.Instance.FloatTip(
                            Locallanguage.GetFormat("co_064", _curChapterIndex), new Vector2(), new Vector3());
                    }
                }
                else if (curStageType == StageType.Hight)
                {
                    if (nextNormalMapInfo.state == ButtonStateType.LvLock)
                    {
                        SystemTipsManager.Instance.FloatTip(
                            Locallanguage.GetFormat("co_064", _curChapterIndex), new Vector2(), new Vector3());
                    }
                    else
                    {
                        SystemTipsManager.Instance.FloatTip(
                            Locallanguage.GetFormat("co_067", _curChapterIndex), new Vector2(), new Vector3());
                    }
                }

                // At chapter 0 this yields -1; the clamp at the top turns it back to 0 on the next
                // call.
                _curChapterIndex--;

                if (WorldCore.Instance.SelectedStageTypeIndex == 1)
                {
                    _prev_normal_index = this._curChapterIndex;
                }
                else if (WorldCore.Instance.SelectedStageTypeIndex == 2)
                {
                    _prev_elite_index = this._curChapterIndex;
                }

                return false;
            }
        }

        return true;
    }

    //章节切换
    private void ChangeChapterHandler(int curChapterIndex)
    {
        WorldCore.Instance.SelectedChapterIndex = curChapterIndex;
        this._mapPlusInfo = WorldCore.Instance.GetMapPlusInfo(curChapterIndex, this._curWordIndex);
        this._worldId = GetWorldId();
        this._mapPlusId = _mapPlusInfo.mapPlusModel.id;

        // The result is ignored here. A failing check still shows its tip and moves the cursor
        // back, while the chapter loaded above stays on screen.
        CheckNextChapterStatus();

        InitMapDic();

        //计算要显示的战斗列表和位置
        InitUI();
    }

    /// <summary>
    /// Scans the world table in order for the first world whose maps contain the current map-plus
    /// id as text. If no world lists it, 1 is returned.
    /// </summary>
    private int GetWorldId()
    {
        for (int i = 0; i < CTable<int, WorldModel, WorldList>.list.Count; i++)
        {
            WorldModel model = CTable<int, WorldModel, WorldList>.list[i];
            if (model.maps.Contains(this._mapPlusId + string.Empty))
                return model.id;
        }

        return 1;
    }

    /// <summary>
    /// Maps stage type to map id for the current chapter.
    /// </summary>
    Dictionary<int, int> _mapDic = new Dictionary<int, int>();

    private void InitMapDic()
    {
        this._mapDic.Clear();
        // Parses "type|mapId" pairs joined by '-'. Example: "1|101-2|201" gives {1:101, 2:201}.
        // The dictionary is cleared first so a rebuild does not hit a duplicate-key exception from
        // Add.
        List<string> listPair = CFTools.GetList(this._mapPlusInfo.mapPlusModel.map, '-');
        for (int i = 0; i < listPair.Count; i++)
        {
            List<int> temp = CFTools.AddIntList(listPair[i], '|');
            _mapDic.Add(temp[0], temp[1]);
        }
    }

    private void InitUI()
    {
        InitTexture();

        // The third tab is hidden each time the header is rebuilt.
        this.tabMenu.SetTabMeunActive(2, false);

        bool state = GetEliteState();
        this.tabMenu.SetEnabled(1, state);

        MapPlusModel mapPlusModel = CTable<int, MapPlusModel, MapPlusList>.Find(this._mapPlusId);
        this.LBL_ChapterName.text = "[7ed9ff]" + Locallanguage.GetFormat("co_043", _curChapterIndex + 1) + Locallanguage.Get(mapPlusModel.name) + "[-]";
        // The background is sized to the label width plus 20, so it pads the chapter title.
        this.Spr_BgNormal.width = (int)this.LBL_ChapterName.localSize.x + 20;
    }

    /// <summary>
    /// The elite tab is enabled once the normal max chapter index is at least 1.
    /// </summary>
    private bool GetEliteState()
    {
        if (WorldCore.Instance.max_normal_chapter_index >= 1)
        {
            return true;
        }
        return false;
    }

    //初始化背景
    void InitTexture()
    {
        // Example texture name: world 1, chapter index 0 gives "guanqiaMap1_1". The size set by
        // MakePixelPerfect is then replaced by the config's "width|height".
        Texture_Mp.mainTexture = TextureManager.Instance.Create("guanqiaMap" + this._worldId + "_" + (WorldCore.Instance.SelectedChapterIndex + 1));
        Texture_Mp.MakePixelPerfect();
        List<int> size = CFTools.AddIntList(this._mapPlusInfo.mapPlusModel.size, '|');
        this.Texture_Mp.width = size[0];
        this.Texture_Mp.height = size[1];
    }

    /**选中返回状态*/
    private void OnStageTypeSelectedHandler(int index)
    {
        // Only manual tab clicks overwrite the saved tab, so programmatic selections do not change
        // what the next enable restores.
        if (tabMenu.IsHandSeclected)  WorldCore.Instance.OldTabMenuIndex = index;

        WorldCore.Instance.SelectedStageTypeIndex = index + 1;
        // The third tab has no branch, so the current chapter index is kept.
        if (index == 0)
        {
            if (_prev_normal_index == -1)
            {
                _curChapterIndex = WorldCore.Instance.max_normal_chapter_index;
            }
            else
            {
                _curChapterIndex = _prev_normal_index;
            }
        }
        else if (index == 1)
        {
            if (_prev_elite_index == -1)
            {
                _curChapterIndex = WorldCore.Instance.max_elite_chapter_index;
            }
            else
            {
                _curChapterIndex = _prev_elite_index;
            }
        }

        WorldCore.Instance.SelectedChapterIndex = _curChapterIndex;
        this._mapPlusInfo = WorldCore.Instance.GetMapPlusInfo(_curChapterIndex, this._curWordIndex);
        this.InitMapDic();

        // Throws KeyNotFoundException if the chapter's map string has no entry for this type.
        this._mapId = _mapDic[index + 1];
        _MapModel = CTable<int, MapModel, MapList>.Find(this._mapId);
        if (WorldCore.Instance.OpenNewChapter)
        {
            // Clearing the named timer first keeps repeated selections from stacking notices.
            Bowhead.Framework.TimerInterval.Instance.Clear("ShowUnclockEliteContent");
            Bowhead.Framework.TimerInterval.Instance.Add("ShowUnclockEliteContent", ShowUnclockEliteContent, 0, 1, 1);
        }
        // Reset so later enables start from the selected indices instead of the old ones.
        WorldCore.Instance.OpenNewChapter = false;
        var mapInfo = WorldCore.Instance.GetMapInfo();
        mapInfo.OpenNumber += 2;
        
        //限时活动奖励领取
        InitLimitReward();
        this.InitStageBtnList();
        // Builds the texture, title and tab states for the same chapter.
        ChangeChapterHandler(_curChapterIndex);
        
        // The prev/next arrows are refreshed only here, after a tab selection.
        ChangePageBtnStatus();
        iTween.MoveTo(this.Obj_Select.gameObject, iTween.Hash("position", tabMenu.GetTabMenu(index).transform.localPosition, "islocal", true, "time", 0.5f, "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// The notice appears only if the first tab is still selected when the timer fires.
    /// </summary>
    void ShowUnclockEliteContent()
    {
        if (this.tabMenu.SelectedIndex != 0) return;
        FunctionNoticePanel.Instance.Show(WorldCore.Instance.SelectedChapterIndex, FunctionNoticeType.UnclockEliteContent);
    }

    

    //清理本章关卡按钮，可以重用列表
    void ClearStageBtnList()
    {
        // Destroy is deferred by Unity to the end of the frame, but the list is emptied at once,
        // so new buttons can be added straight away.
        for (int i = 0; i < this._stageBtnList.Count; i++)
        {
            Destroy(this._stageBtnList[i].gameObject);
        }

        this._stageBtnList.Clear();
    }

    //显示本章节关卡按钮
    // 移动任务菜单和创建所有的关卡按钮和计算总星星数量
    void InitStageBtnList()
    {
        this.ClearStageBtnList();
        int allStars = 0;


        // The position string holds '|'-separated "x,y" entries, one per stage, and needs at least
        // as many entries as there are stages.
        List<int> intList = CFTools.AddIntList(this._MapModel.stages);
        List<string> poss = CFTools.GetList(this._MapModel.position, '|');

        string stageUrl = "StageMapPanel/StageNormalBtn";
        // The second tab uses the elite prefab; every other tab uses the normal one.
        if (this.tabMenu.SelectedIndex == 1)
        {
            stageUrl = "StageMapPanel/StageEliteBtn";
        }
        else if (this.tabMenu.SelectedIndex == 2)
        {
            stageUrl = "StageMapPanel/StageNormalBtn";
        }



        for (int i = 0; i < intList.Count; i++)
        {
            GameObject obj = HudManager.Instance.Create(stageUrl, this.Obj_Map);
            StageBtnBase btn = obj.GetComponent<StageBtnBase>();
            this._stageBtnList.Add(btn);
            btn.OnEffectHandler = new Callback<int>(OnEffectHandler);
            btn.OnClickHandler = new Callback<int>(OnStageBtnClickHandler);
           
            List<int> pos = CFTools.AddIntList(poss[i], ',');
            btn.transform.localPosition = new Vector3(pos[0], pos[1], 0);
            btn.ChangeData(i,intList[i]);
            allStars += btn.stageInfo.Stars;
        }
        /*
         * 几颗星星的UI
         */
        this.staritem.gameObject.SetActive(true);
        // Each stage counts for three stars, so the total is the stage count × 3.
        this.staritem.ChangeData(allStars, intList.Count*3);
    }

    void Star_OnClickHandler(GameObject target)
    {
        if (null == target) return;

        Debug.Log("我点击星星了");
    }

    private void OnStageBtnClickHandler(int index)
    {

    }




    

    /// <summary>
    /// For index &gt; 0, the previous button plays its pass animation and then ShowNextStageHandler
    /// opens this one. Index 0 opens directly with its effect.
    /// </summary>
    private void OnEffectHandler(int index)
    {
        StageBtnBase curStageBtn = null;
        if (index > 0)
        {
            curStageBtn = this._stageBtnList[index - 1];
            if (curStageBtn != null) curStageBtn.OnPassAction(ShowNextStageHandler);
        }
        else
        {
            curStageBtn = this._stageBtnList[index];
            if (curStageBtn != null) curStageBtn.OnOpenAction(true);
        }
    }

    /// <summary>
    /// Opens the button after prevBtn, with the effect only when prevBtn's effectPlayNumber is 1.
    /// prevBtn.index + 1 must be inside the list.
    /// </summary>
    private void ShowNextStageHandler(StageBtnBase prevBtn)
    {
        StageBtnBase curStageSdk= this._stageBtnList[prevBtn.index + 1];
        if (curStageSdk != null)
        {
            curStageSdk.OnOpenAction(prevBtn.stageInfo.effectPlayNumber==1);
        }
    }

    /**
     * 参数是关卡按钮
     * */
    private void SetSelectedStage(StageBtnBase btn, bool hasEffect = true)
    {
        // Hides every arrow first, so only the opened stage can show one.
        this.HideAllJanTou();
        btn.OnOpenAction(hasEffect);
    }

    /// <summary>
    /// Also installed as the guide callback in OnBaseEnable.
    /// </summary>
    public void HideAllJanTou()
    {
        for (int i = 0; i < this._stageBtnList.Count; i++)
        {
            this._stageBtnList[i].SetJanTouActive(false);
        }
    }

    /**关闭界面*/
    void OnBtnCloseClickHandler(GameObject go)
    {
        // After closing, it asks for the StageMap history to be cleared up to count − 1 entries,
        // then steps back once.
        UIManager.mInstance.Close();
        int statusCount = BacktrackManager.Instance.GetStatusCount(PartType.StageMap);
        BacktrackManager.Instance.ClearUpToPartType(PartType.StageMap, statusCount - 1);
        BacktrackManager.Instance.Back(1);
    }

    #region 控制页面切换按钮

    /// <summary>
    /// NextMapInfoIsLock sets an arrow state first. The first chapter replaces it with AllLock or
    /// Left, the last chapter with Right, and middle chapters keep it.
    /// </summary>
    void ChangePageBtnStatus()
    {
        bool getResult = NextMapInfoIsLock();
        if (_curChapterIndex <= 0)
        {
            this._curChapterIndex = 0;
            if (getResult) this.ChangeBtnColor(BtnGray.AllLock);
            else this.ChangeBtnColor(BtnGray.Left);
        }
        else if (_curChapterIndex >= CTable<int, MapPlusModel, MapPlusList>.list.Count - 1)
        {
            this._curChapterIndex = CTable<int, MapPlusModel, MapPlusList>.list.Count - 1;
            this.ChangeBtnColor(BtnGray.Right);
        }
    }


    //下一章是否锁定
    bool NextMapInfoIsLock()
    {
        // Applies CheckNextChapterStatus's rules to the chapter after the cursor. If there is no
        // next chapter, lastStageInfo stays null, so it returns locked.
        MapPlusInfo nextMapPlusInfo = WorldCore.Instance.GetMapPlusInfo(_curChapterIndex + 1, this._curWordIndex);
        MapInfo nextNormalMapInfo= null;
        StageInfo firstStageInfo = null;
        StageInfo lastStageInfo = null;
        if (nextMapPlusInfo != null)
        {
            nextNormalMapInfo = nextMapPlusInfo.stageDic[(StageType)this.tabMenu.SelectedIndex + 1];
            firstStageInfo= nextNormalMapInfo.stageList[0];
            MapInfo prevMapInfo = nextMapPlusInfo.stageDic[StageType.Normal];
            lastStageInfo = prevMapInfo.stageList[prevMapInfo.stageList.Count-1];
        }
        if (lastStageInfo==null||
            (this.tabMenu.SelectedIndex + 1 == 2&&lastStageInfo.state !=ButtonStateType.Open))
        {
            this.ChangeBtnColor(BtnGray.RightLock);
            return true;
        }
                   
                             

        if (nextMapPlusInfo == null || (nextMapPlusInfo != null && (nextMapPlusInfo.state != ButtonStateType.Current && nextMapPlusInfo.state != ButtonStateType.Open) ||
            nextNormalMapInfo == null || (nextNormalMapInfo != null && (nextNormalMapInfo.state != ButtonStateType.Open && nextNormalMapInfo.state != ButtonStateType.Current) ||
            firstStageInfo == null || (firstStageInfo != null && (firstStageInfo.state != ButtonStateType.Open && firstStageInfo.state != ButtonStateType.Current)))))

        {
            this.ChangeBtnColor(BtnGray.RightLock);
            return true;
        }

        this.ChangeBtnColor(BtnGray.None);
        return false;
    }

    /// <summary>
    /// Arrow states: Left and Right hide one arrow at either end, RightLock shows the lock on next,
    /// and AllLock also hides prev.
    /// </summary>
    enum BtnGray
    {
        None, Left, Right, RightLock, AllLock
    }

    void ChangeBtnColor(BtnGray btnGray)
    {
        // Each call resets both arrows to visible and both icon depths to 33, so states never leak
        // from one call to the next.
        this.Spr_NextLock.gameObject.SetActive(false);
        this.Btn_Prev.gameObject.SetActive(true);
        this.Btn_Next.gameObject.SetActive(true);

        this.Spr_PrevIcon.depth = this.Spr_NextIcon.depth = 33;

        if (btnGray == BtnGray.Left)
        {
            this.Btn_Prev.gameObject.SetActive(false);
            CFTools.SetButtonEnabled(this.Btn_Next, true);
            CFTools.SetColorGray(this.Spr_NextIcon, true);
        }
        else if (btnGray == BtnGray.Right)
        {
            this.Btn_Next.gameObject.SetActive(false);
            CFTools.SetButtonEnabled(this.Btn_Prev, true);
            CFTools.SetColorGray(this.Spr_PrevIcon, true);
        }
        else if (btnGray == BtnGray.RightLock)
        {
            this.Spr_NextLock.gameObject.SetActive(true);
            CFTools.SetColorGray(this.Spr_PrevIcon, true);
            CFTools.SetColorGray(this.Spr_NextIcon, false);
            CFTools.SetButtonEnabled(this.Btn_Prev, true);
            CFTools.SetButtonEnabled(this.Btn_Next, false, ClickStatus.CanClick);
            // Lowers the next icon's depth from 33 to 31 while the lock sprite is shown.
            this.Spr_NextIcon.depth = 31;
        }
        else if (btnGray == BtnGray.AllLock)
        {
            this.Spr_NextLock.gameObject.SetActive(true);
            this.Btn_Prev.gameObject.SetActive(false);
            CFTools.SetColorGray(this.Spr_NextIcon, false);
            CFTools.SetButtonEnabled(this.Btn_Next, false, ClickStatus.CanClick);
            this.Spr_PrevIcon.depth = this.Spr_NextIcon.depth = 31;
        }
        else if (btnGray == BtnGray.None)
        {
            CFTools.SetColorGray(this.Spr_PrevIcon, true);
            CFTools.SetColorGray(this.Spr_NextIcon, true);

            CFTools.SetButtonEnabled(this.Btn_Prev, true);
            CFTools.SetButtonEnabled(this.Btn_Next, true);
        }
    }

    #endregion
    
    /// <summary>
    /// The server has confirmed the claim. Marking it locally stops the countdown and the click
    /// handler, and the award panel shows item 1001 with the amount of the last matched bracket.
    /// </summary>
    private void OnOpenLimitRewardHandler()
    {
        MapInfo currentMapInfo = WorldCore.Instance.GetMapInfo();
        currentMapInfo.limitRewardGet = true;
        
        List<ItemStruct> reward = new List<ItemStruct>();
        reward.Add(new ItemStruct(1001, limitRewardDiamond));
        AwardListPanel.Instance.Show(reward);
    }
}
