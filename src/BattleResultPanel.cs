/*
 * Shows the end-of-battle result screen. Show stores the heroes, rewards, close callback and star
 * override, then defers InitUI through TimerAction. InitUI opens the panel, animates the player's
 * experience bar, fills the reward grid and picks the win or fail visuals. On a win, hero body
 * widgets are created, and Normal and Laboratory battles pop in stars one at a time on timers. The
 * experience animation runs through DealyShowEffect, ResetExpBarHandler, OnUpdateHandler and
 * ShowResultExpBarHandler, which share the ratio fields set in ShowPlayerData; disabling the panel
 * destroys every hero and item widget it created.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class BattleResultPanel : BasePanelScript
{

    #region Fields 程序中使用的变量/控件...

    /// <summary>
    /// Parent of the HeroBodyContent instances made in CreateModelList; ShowWinOrFail shows it only
    /// on a win.
    /// </summary>
    public Transform Obj_Heros;//英雄显示区

    /// <summary>
    /// Moved along the right edge of the filling bar by OnUpdateHandler and hidden when the final
    /// bar tween completes.
    /// </summary>
    public Transform Obj_ExpBarEffect;//经验条后部效果.
    /// <summary>
    /// Set in ShowPlayerData. When the level rose or experience dropped, it is the rest of the old
    /// level plus the new experience, otherwise the plain difference. It is shown clamped at 0 and
    /// decides whether the trailing effect is visible.
    /// </summary>
    private int _addExpValue;   //经验增长值.
    /// <summary>
    /// Required experience of the old level from the ExpModel table; if the table gives 0, the old
    /// experience itself is used, so the old ratio becomes 1.
    /// </summary>
    private float _oldMaxExp;
    /// <summary>
    /// Falls back to float.MaxValue when mExp_Max is 0, which makes _newRatio effectively 0 instead
    /// of a division by zero.
    /// </summary>
    private float _newMaxExp;
    /// <summary>
    /// Starting fill of both bars, capped at 1 when applied; reused by the head click to replay the
    /// animation.
    /// </summary>
    private float _oldRatio;
    private float _newRatio;

    public UISprite Spr_Head;           //头像.
    public UISprite Spr_HeadBorder;     //边框.
    public UISprite Spr_ExpBarBg;
    public UISprite Spr_ExpBarBottom;
    public UISprite Spr_ExpBarCenter;

    public GameObject UI_Levelup_Player;    //升级特效.

    public UILabel Lab_Exp;         //显示经验值.
    public UILabel Lab_AddExp;      //显示获取经验值.

    public UILabel Lab_RewardTitle; //"战斗奖励"标题.
    public UIPanel Panel_ScrollView;     //显示Item的ScrollView区.

    public UIButton Btn_Ok;         //退出按钮.
    public UIButton Btn_Record;     //效果录制.
    public UIButton Btn_Refresh;

    public UISprite Spr_Win;        //胜利logo.
    public GameObject starContent;

    /// <summary>
    /// Shown only when the battle counts as lost.
    /// </summary>
    public GameObject PromoteContent;//晋升.
    public List<PromoteItem> promoteItemList = new List<PromoteItem>();
    #endregion

    #region Init 初始化.

    /// <summary>
    /// Item boxes created for the rewards; this panel owns them and destroys them in ClearItemList.
    /// </summary>
    private List<ItemBox> _ItemBoxList = new List<ItemBox>();
    /// <summary>
    /// Hero widgets owned by this panel; destroyed and emptied in ClearHeroModelList before each
    /// rebuild and on disable.
    /// </summary>
    private List<HeroBodyContent> _HeroBodyContentList = new List<HeroBodyContent>();

    private List<MonsterData> _MonsterDataList = new List<MonsterData>();
    private List<HeroData> _HeroDataList = new List<HeroData>();
    private List<ItemStruct> _BattleAwardList = new List<ItemStruct>();

    /// <summary>
    /// Holds only the most recently created box while CreateRewardList runs.
    /// </summary>
    private ItemBox _ItemBox;

    protected static BattleResultPanel _instance = null;
    /// <summary>
    /// Lazily looked up from UIManager; a null lookup is not cached, so the next access tries
    /// again.
    /// </summary>
    public static BattleResultPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = UIManager.mInstance.GetTarget<BattleResultPanel>(HudType.BattleResultPanel);
            }
            return _instance;
        }
    }

    private BattleResultType _BattleResultType;
    private BattleType _BattleType;
    private UIGrid _GridByScrollView;

    private HeroBodyContent _HeroBodyContent;

    public GameObject effectWin;
    public GameObject effectFail;
    public bool endSound = false;

    /// <summary>
    /// Handlers are assigned with =, so enabling the panel again replaces them instead of adding
    /// duplicates. SetBtnShow reads _BattleType, so it reflects whatever Show stored last.
    /// </summary>
    public override void OnBaseEnable()
    {
        base.OnBaseEnable();

        UI_Levelup_Player.SetActive(false);

        SetBtnShow();

        UIEventListener.Get(Btn_Ok.gameObject).onClick = OnBtnOkClickHandler;
        UIEventListener.Get(Btn_Record.gameObject).onClick = OnBtnRecordClickHandler;
        UIEventListener.Get(Spr_Head.gameObject).onClick = OnBtnHeadClickHandler;
        UIEventListener.Get(Btn_Refresh.gameObject).onClick = OnBtnRefreshClickHandler;
        Singleton<NameManager>.Instance.SetName(Btn_Ok.gameObject, "bat0ver_btn");
    }

    /// <summary>
    /// The refresh button is visible only for Normal battles.
    /// </summary>
    private void SetBtnShow()
    {
        bool flag = false;

        if (_BattleType == BattleType.Normal)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }

        Btn_Refresh.gameObject.SetActive(flag);
    }

    public override void OnBaseStart()
    {
        base.OnBaseStart();
    }

    public override void OnBaseDisable()
    {
        base.OnBaseDisable();

        ClearHeroModelList();
        ClearItemList();
    }


    /// <summary>
    /// heroDataList must not be null because AddRange throws on null, whereas a null
    /// battleAwardList is just skipped. Time.timeScale is put back to 1 before any tween starts.
    /// </summary>
    public void Show(BattleType type, BattleResultType battleResultType, List<HeroData> heroDataList = null, List<ItemStruct> battleAwardList = null, Callback onCloseHandler = null, int starLv = -1)
    {
        Time.timeScale = 1.0f;

        _HeroDataList.Clear();

        _BattleAwardList.Clear();

        _BattleType = type;
        _BattleResultType = battleResultType;
        _HeroDataList.AddRange(heroDataList);
        if (battleAwardList != null)
        {
            _BattleAwardList.AddRange(battleAwardList);
        }


        _onCloseHandler = onCloseHandler;
        _starLv = starLv;

        Obj_ExpBarEffect.gameObject.SetActive(false);

        // The UI is built through TimerAction with a 0 delay instead of inline; all stored fields
        // are set before this point.
        SingletonUnity<TimerAction>.Instance.DoAction(0, InitUI);

    }

    /// <summary>
    /// heroCoreList must not be null, because GetHeroDataList reads its Count.
    /// </summary>
    public void Show(BattleType type, BattleResultType battleResultType, List<HeroCore> heroCoreList = null, List<ItemStruct> battleAwardList = null, Callback onCloseHandler = null, int starLv = -1)
    {
        Show(type, battleResultType, GetHeroDataList(heroCoreList), battleAwardList, onCloseHandler, starLv);
    }

    /// <summary>
    /// Looks each hero up as a battle hero by proto id. A hero not found gets Hp 0, so
    /// ShowStarEffect counts it as fallen.
    /// </summary>
    private List<HeroData> GetHeroDataList(List<HeroCore> heroCoreList)
    {
        List<HeroData> dataList = new List<HeroData>();

        for (int i = 0; i < heroCoreList.Count; i++)
        {
            HeroData heroData = new HeroData();
            heroData.Id = heroCoreList[i].mProtoId;

            HeroCore core = Singleton<PlayerCore>.Instance.FindBattleHero(heroCoreList[i].mProtoId);
            if (core != null)
            {
                // mOldHeroInfo is refreshed from PlayerCore only when it already has a value; a
                // null stays null.
                if (core.mOldHeroInfo != null)
                {
                    core.mOldHeroInfo = Singleton<PlayerCore>.Instance.FindOldHeroInfo(heroCoreList[i].mProtoId);
                }
            }

            heroData.HeroCore = heroCoreList[i];
            heroData.Hp = core == null ? 0f : core.attribute[AttributeType.Hp];
            dataList.Add(heroData);
        }
        return dataList;
    }

    /// <summary>
    /// PlayerCore views and data are cleared before the panel opens. The three builders then run in
    /// this order: experience, rewards, win or fail.
    /// </summary>
    private void InitUI()
    {
        Singleton<PlayerCore>.Instance.RemoveAllView();
        Singleton<PlayerCore>.Instance.Clear();

        UIManager.mInstance.Open(HudType.BattleResultPanel, PanelCloseType.None);

        ShowPlayerData();       //显示获得的经验属性相关信息.
        CreateRewardList();     //显示战役获得的奖励物品.

        ShowWinOrFail();        //显示胜利或失败.

        //MaskPanel --- 关闭遮罩Panel,此时主界面已经生成,关闭不会出现按钮闪烁点击错误.
        var maskPanel = UIManager.mInstance.GetTarget<MaskPanel>(HudType.MaskPanel);
        if (maskPanel != null)
        {
            UIManager.mInstance.Remove(HudType.MaskPanel);
        }
    }

    /// <summary>
    /// Runs only from CreateModelList, so only after a win. During a module guide it writes -1 to
    /// the shop tip count and stops. Otherwise a count below 2 shows nothing, and any higher count
    /// is cast to ShopType for the unlock notice.
    /// </summary>
    private void CheckShopOpen()
    {
        if (Singleton<ModuleGuideManager>.Instance.IsGuiding())
        {
            GameAssistManager.SetMainTipsCount(MainModuleType.Shop, PartType.Shop, -1, true);
            return;
        }

        int shopTipsCount = GameAssistManager.GetMainTipsCount(MainModuleType.Shop);
        if (shopTipsCount < 2)
        {
            return;
        }

        FunctionNoticePanel.Instance.Show((ShopType)shopTipsCount, FunctionNoticeType.UnclockShopContent, 0f, true, false);
    }

    /// <summary>
    /// A Tie counts as a win only in SecretBase and SkyTower battles. Sound 604 plays on a win, and
    /// 616 plays for the tie-win and for a loss. The star row and win logo are hidden first and
    /// re-enabled only by the switch below, so other battle types show heroes with neither.
    /// </summary>
    private void ShowWinOrFail()
    {
        bool isWin = false;

        if (_BattleResultType == BattleResultType.Win)
        {
            SoundManager.Instance.Play(604);
            isWin = true;
        }
        else if (_BattleResultType == BattleResultType.Tie && (_BattleType == BattleType.SecretBase || _BattleType == BattleType.SkyTower))
        {
            SoundManager.Instance.Play(616);
            isWin = true;
        }
        else
        {
            SoundManager.Instance.Play(616);
            isWin = false;
        }
        NGUITools.SetActive(effectWin, isWin);
        NGUITools.SetActive(effectFail, !isWin);
        NGUITools.SetActive(PromoteContent, !isWin);
        NGUITools.SetActive(Obj_Heros.gameObject, isWin);
        NGUITools.SetActive(starContent, false);
        NGUITools.SetActive(Spr_Win.gameObject, false); 
        // A loss returns before any hero model is created, leaving the promote area and fail
        // effect visible.
        if (!isWin)
        {
            return;
        }
        CreateModelList();              //展示数据英雄模型.

        switch (_BattleType)
        {
            case BattleType.Normal:
            case BattleType.Laboratory:
                NGUITools.SetActive(starContent, true);
                ShowStarEffect();
                break;
            case BattleType.Arena:
                NGUITools.SetActive(Spr_Win.gameObject, true);
                break;
            case BattleType.SecretBase:
                NGUITools.SetActive(Spr_Win.gameObject, true);
                break;
            case BattleType.SkyTower:
                NGUITools.SetActive(Spr_Win.gameObject, true);
                break;
        }
    }

    public List<UISprite> starList;
    private int _starLv;
    private Callback _onCloseHandler;

    /// <summary>
    /// Every star is hidden, then the count comes from _starLv or, when _starLv is -1, from the
    /// heroes with Hp at or below 0: none fallen gives 3, one gives 2, more give 1. With four
    /// heroes and two at 0 Hp, one star is shown. An explicit _starLv is used as is, and the loop
    /// also stops at starList.Count, so a _starLv of 0 shows no stars.
    /// </summary>
    private void ShowStarEffect()
    {
        for (int i = 0; i < starList.Count; ++i)
        {
            NGUITools.SetActive(starList[i].gameObject, false);
        }

        int hurtHeroCount = 0;

        for (int i = 0; i < _HeroDataList.Count; i++)
        {
            if (_HeroDataList[i].Hp <= 0)
            {
                hurtHeroCount++;
            }
        }

        int starCount = 3;

        if (_starLv == -1)
        {
            if (hurtHeroCount == 0)
            {
                starCount = 3;
            }
            else if (hurtHeroCount == 1)
            {
                starCount = 2;
            }
            else
            {
                starCount = 1;
            }
        }
        else
        {
            starCount = _starLv;
        }

        for (int i = 0; i < starList.Count; ++i)
        {
            if (i >= starCount)
            {
                break;
            }
            // The fourth argument grows by 0.25 per star, so the first three stars get 0.25, 0.5
            // and 0.75 and appear in sequence.
            Singleton<TimerInterval>.Instance.Add("ShowStarEffect", StartStarTween, new ActionParamer(new object[] { starList[i].gameObject }), 0.25f + 0.25f * i, 0f, 1);
        }
    }

    /// <summary>
    /// Each star is shown at scale 3 and shrinks to 1 over 0.25. Its sound is skipped while
    /// endSound is set after the Ok button.
    /// </summary>
    private void StartStarTween(ActionParamer paramer)
    {
        var sprite = paramer.paramers[0] as GameObject;
        if (sprite == null)
        {
            return;
        }

        NGUITools.SetActive(sprite, true);
        sprite.transform.localScale = new Vector3(3f, 3f, 3f);
        iTween.ScaleTo(sprite, iTween.Hash("scale", Vector3.one, "time", 0.25f, "oncomplete", "OnStarScaleCompleteHandler", "oncompletetarget", gameObject));

        if (!endSound)
        {
            SingletonUnity<TimerAction>.Instance.DoAction(0.01f, PlayStarSound);
        }
    }

    private void PlayStarSound()
    {
        SoundManager.Instance.Play(605);
    }

    #endregion

    #region Event Handler 事件处理.
    /// <summary>
    /// Fills both bars to the old ratio, sets the head and frame sprites, and shows the gained
    /// amount. If the HeroModel entry for the icon id has no icon, the BaseHeadCircleModel entry
    /// with the same id supplies the name, and "C" is prefixed either way. When experience exceeds
    /// the maximum, a localized text replaces the numbers and the bar jumps to its final state.
    /// Otherwise the animation starts through DealyShowEffect after a delay of 2.
    /// </summary>
    private void ShowPlayerData()
    {
        _oldMaxExp = CTable<int, ExpModel, ExpList>.Find(NetData.mPlayerData.mOld.mLevel).exp;
        _oldMaxExp = _oldMaxExp == 0 ? NetData.mPlayerData.mOld.mExp : _oldMaxExp;

        _oldRatio = NetData.mPlayerData.mOld.mExp / (float)_oldMaxExp;

        _newMaxExp = NetData.mPlayerData.mExp_Max;
        _newMaxExp = _newMaxExp == 0 ? float.MaxValue : _newMaxExp;

        _newRatio = NetData.mPlayerData.mExp / (float)_newMaxExp;

        // Example: from level 5 to 6 with an old max of 100, old exp 80 and new exp 30, the gain
        // is 100 - 80 + 30 = 50. Without a level change, 40 to 70 gives 30.
        if (NetData.mPlayerData.mLevel > NetData.mPlayerData.mOld.mLevel || NetData.mPlayerData.mExp < NetData.mPlayerData.mOld.mExp)
        {
            _addExpValue = (int)_oldMaxExp - NetData.mPlayerData.mOld.mExp + NetData.mPlayerData.mExp;
        }
        else
        {
            _addExpValue = NetData.mPlayerData.mExp - NetData.mPlayerData.mOld.mExp;
        }

        Spr_ExpBarBottom.transform.localScale = new Vector3(Mathf.Min(_oldRatio, 1), 1f, 1f);
        Spr_ExpBarCenter.transform.localScale = new Vector3(Mathf.Min(_oldRatio, 1), 1f, 1f);

        string headIconName = string.Empty;
        if (CTable<int, HeroModel, HeroList>.Find(int.Parse(NetData.mPlayerData.mIcon)).icon == null)
        {
            headIconName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(int.Parse(NetData.mPlayerData.mIcon)).iconName;
        }
        else
        {
            headIconName = CTable<int, HeroModel, HeroList>.Find(int.Parse(NetData.mPlayerData.mIcon)).icon;
        }
        Spr_Head.spriteName = "C" + headIconName;
        Spr_HeadBorder.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(NetData.mPlayerData.mHeadFrame).icon_name;

        // A negative difference is shown as +0.
        Lab_AddExp.text = "+" + Mathf.Max(_addExpValue, 0);

        Lab_Exp.text = NetData.mPlayerData.mExp + "/" + NetData.mPlayerData.mExp_Max;
        if (NetData.mPlayerData.mExp > NetData.mPlayerData.mExp_Max)
        {
            Lab_AddExp.text = string.Empty;
            Lab_Exp.text = Locallanguage.Get("bu_010");
            ShowResultExpBarHandler();
        }
        else
        {
            SingletonUnity<TimerAction>.Instance.DoAction(2, DealyShowEffect);
        }

        // On a level-up, a mask panel blocks input until the function notice reaches the stage,
        // where OnAddToStageToCloseMaskHandler closes it.
        if (NetData.mPlayerData.mLevel > NetData.mPlayerData.mOld.mLevel)
        {
            MaskPanel.mInstance.Show(0.01f, 0, 0f);
            FunctionNoticePanel.Instance.Show(NetData.mPlayerData.mOld.mLevel, NetData.mPlayerData.mLevel, FunctionNoticeType.UnclockFunctionContent, 4, true, true);
            FunctionNoticePanel.Instance.OnAddToStageHandler = OnAddToStageToCloseMaskHandler;
        }
    }

    private void OnAddToStageToCloseMaskHandler()
    {
        MaskPanel.mInstance.Close();
    }

    /// <summary>
    /// After a level-up, or when experience fell while still below the maximum, both bars fill to 1
    /// in 0.25. They are then reset to 0 and animated to the final ratio. In any other case they go
    /// straight to the final ratio. The head click also calls this to replay the animation.
    /// </summary>
    private void DealyShowEffect()
    {
        if (Obj_ExpBarEffect == null)
        {
            return;
        }

        Obj_ExpBarEffect.gameObject.SetActive(_addExpValue > 0);

        if ((NetData.mPlayerData.mExp < NetData.mPlayerData.mOld.mExp && NetData.mPlayerData.mExp < NetData.mPlayerData.mExp_Max)
            || NetData.mPlayerData.mLevel > NetData.mPlayerData.mOld.mLevel)
        {
            iTween.ScaleTo(Spr_ExpBarBottom.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.25f));
            iTween.ScaleTo(Spr_ExpBarCenter.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.25f, "onupdate", "OnUpdateHandler", "onupdatetarget", gameObject));

            // The 0.3 and 0.5 values order the steps: the reset follows the 0.25 fill, and the
            // final tween follows the reset.
            Singleton<TimerInterval>.Instance.Add("ResetExpBarHandler", ResetExpBarHandler, 0f, 0.3f, 1);
            Singleton<TimerInterval>.Instance.Add("ShowResultExpBarHandler", ShowResultExpBarHandler, 0f, 0.5f, 1);
        }
        else
        {
            ShowResultExpBarHandler();
        }
    }

    /// <summary>
    /// Does nothing if the panel went inactive before the timer fired. Turning the level-up object
    /// off and on again restarts it even if it was already active, and both bars drop to zero width
    /// for the refill.
    /// </summary>
    private void ResetExpBarHandler()
    {
        if (gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }

        UI_Levelup_Player.SetActive(false);
        UI_Levelup_Player.SetActive(true);

        Spr_ExpBarBottom.transform.localScale = new Vector3(0, 1f, 1f);
        Spr_ExpBarCenter.transform.localScale = new Vector3(0, 1f, 1f);
    }

    /// <summary>
    /// Puts the effect at the filled edge of the bottom bar: with a width of 400 and an x scale of
    /// 0.5 it sits at x 200. Called on each update of the bar tweens that name it.
    /// </summary>
    private void OnUpdateHandler()
    {
        Obj_ExpBarEffect.localPosition = new Vector3(Spr_ExpBarBottom.width * Spr_ExpBarBottom.transform.localScale.x, Spr_ExpBarBottom.transform.localPosition.y, Spr_ExpBarBottom.transform.localPosition.z);
    }

    /// <summary>
    /// Both bars tween to mExp / mExp_Max capped at 1 over 0.5. The bottom tween also moves the
    /// effect and hides it on completion. ResetLvExp runs only after the target scale has been read
    /// from the current values.
    /// </summary>
    private void ShowResultExpBarHandler()
    {
        if (Spr_ExpBarBottom == null)
        {
            return;
        }

        iTween.ScaleTo(Spr_ExpBarBottom.gameObject, iTween.Hash("scale", new Vector3(Mathf.Min(NetData.mPlayerData.mExp / (float)NetData.mPlayerData.mExp_Max, 1), 1f, 1f), "time", 0.5f,
            "oncomplete", "OnHideExpBarEffectHandler", "oncompletetarget", gameObject, "onupdate", "OnUpdateHandler", "onupdatetarget", gameObject));
        iTween.ScaleTo(Spr_ExpBarCenter.gameObject, iTween.Hash("scale", new Vector3(Mathf.Min(NetData.mPlayerData.mExp / (float)NetData.mPlayerData.mExp_Max, 1), 1f, 1f), "time", 0.5f));

        NetData.mPlayerData.ResetLvExp();
    }

    private void OnHideExpBarEffectHandler()
    {
        Obj_ExpBarEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Bodies are placed at i * 190 for hero rescue summaries and at i * 190 - 80 for enemy
    /// invasions, so the third hero of an invasion sits at 300; other summary types keep the
    /// created position. The largest ExpAddValue across all bodies is collected first, and only
    /// then passed to every body through ResetAddExp.
    /// </summary>
    private void CreateModelList()
    {
        ClearHeroModelList();

        int maxGetExp = 0;

        for (int i = 0; i < _HeroDataList.Count; i++)
        {
            _HeroBodyContent = Singleton<HudManager>.Instance.Create<HeroBodyContent>("BattleResultPanel/HeroBodyContent", Obj_Heros.transform);
            _HeroBodyContent.ChangeData(_HeroDataList[i], _BattleType, _BattleResultType, i);

            if (Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.HERO_RESCUE)
            {
                _HeroBodyContent.transform.localPosition = new Vector3(i * 190, 0, 0);
            }
            else if (Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.ENEMY_INVADE)
            {
                _HeroBodyContent.transform.localPosition = new Vector3(i * 190 - 80, 0, 0);
            }

            _HeroBodyContentList.Add(_HeroBodyContent);

            if (maxGetExp < _HeroBodyContent.ExpAddValue)
            {
                maxGetExp = _HeroBodyContent.ExpAddValue;
            }
        }

        for (int i = 0; i < _HeroBodyContentList.Count; i++)
        {
            _HeroBodyContentList[i].ResetAddExp(maxGetExp);
        }

        CheckShopOpen();
    }

    private void ClearHeroModelList()
    {
        for (int i = 0; i < _HeroBodyContentList.Count; i++)
        {
            Destroy(_HeroBodyContentList[i].gameObject);
        }

        _HeroBodyContentList.Clear();
    }

    /// <summary>
    /// One tip-enabled item box is created per reward under the scroll panel. The grid spacing is
    /// then set from the reward count before Reposition, and ResetRewardPanelPosition is attached
    /// as the grid's onReposition callback.
    /// </summary>
    private void CreateRewardList()
    {
        ClearItemList();

        for (int i = 0; i < _BattleAwardList.Count; i++)
        {
            _ItemBox = Singleton<HudManager>.Instance.CreateItemBox(Panel_ScrollView.transform, new Vector3(), false);
            _ItemBox.ChangeData(_BattleAwardList[i].Id, _BattleAwardList[i].Count, GridItemNumType.Custom);
            _ItemBox.SetCanUseTip(true);
            _ItemBoxList.Add(_ItemBox);
        }

        _GridByScrollView = Panel_ScrollView.GetComponent<UIGrid>();
        ResetGridSet();
        _GridByScrollView.enabled = true;
        _GridByScrollView.Reposition();
        _GridByScrollView.onReposition = ResetRewardPanelPosition;
    }

    /// <summary>
    /// Up to 8 rewards use 120-wide cells centred on the pivot. More rewards use 115-wide cells
    /// pivoted left so the row can extend and scroll.
    /// </summary>
    private void ResetGridSet()
    {
        if (_BattleAwardList.Count <= 8)
        {
            _GridByScrollView.cellWidth = 120;
            _GridByScrollView.pivot = UIWidget.Pivot.Center;
        }
        else
        {
            _GridByScrollView.cellWidth = 115;
            _GridByScrollView.pivot = UIWidget.Pivot.Left;
        }
    }

    /// <summary>
    /// Uses the same threshold of 8 as ResetGridSet. With more rewards the panel moves to x -420
    /// and the clip offset of +420 shifts the clip region by that amount.
    /// </summary>
    private void ResetRewardPanelPosition()
    {
        if (_BattleAwardList.Count <= 8)
        {
            Panel_ScrollView.transform.localPosition = new Vector3(131, -215, 0);
            Panel_ScrollView.clipOffset = Vector2.zero;
        }
        else
        {
            Panel_ScrollView.transform.localPosition = new Vector3(-420, -205, 0);
            Panel_ScrollView.clipOffset = new Vector2(420, 0);
        }
    }

    private void ClearItemList()
    {
        for (int i = 0; i < _ItemBoxList.Count; i++)
        {
            var item = _ItemBoxList[i];
            Destroy(item.gameObject);
        }
        _ItemBoxList.Clear();
    }

    public GameObject InjuryData;

    /// <summary>
    /// Only shows the InjuryData object; nothing in this class hides it again.
    /// </summary>
    private void OnBtnRecordClickHandler(GameObject buttton)
    {
        if (!InjuryData.activeSelf)
        {
            InjuryData.SetActive(true);
        }
    }

    /// <summary>
    /// Normal battles refresh only if WorldCore's strength check passes, otherwise a localized
    /// floating tip appears. SecretBase battles send a new start request, and other types do
    /// nothing.
    /// </summary>
    private void OnBtnRefreshClickHandler(GameObject button)
    {
        if (_BattleType == BattleType.Normal)
        {
            if (Singleton<WorldCore>.Instance.VerifyStrength())
            {
                Singleton<WorldCore>.Instance.SendRefreshBattle();
            }
            else
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1607"), default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
            }
        }
        else if (_BattleType == BattleType.SecretBase)
        {
            Singleton<SecretCore>.Instance.SendStartBattle();
        }
    }

    /// <summary>
    /// 头像事件.
    /// </summary>
    /// <param name="buttton"></param>
    private void OnBtnHeadClickHandler(GameObject buttton)
    {
        // Puts both bars back at the old ratio before replaying, so each click shows the gain from
        // the start again.
        Spr_ExpBarBottom.transform.localScale = new Vector3(Mathf.Min(_oldRatio, 1), 1f, 1f);
        Spr_ExpBarCenter.transform.localScale = new Vector3(Mathf.Min(_oldRatio, 1), 1f, 1f);
        DealyShowEffect();
    }

    /// <summary>
    /// 点击确定退出.
    /// </summary>
    /// <param name="buttton"></param>
    private void OnBtnOkClickHandler(GameObject buttton)
    {
        // The panel closes before the callback runs. endSound mutes star sounds until
        // ResetEndSound clears it after a delay of 6.
        UIManager.mInstance.Close(HudType.BattleResultPanel, PanelCloseType.None);

        endSound = true;
        SingletonUnity<TimerAction>.Instance.DoAction(6, ResetEndSound);
        if (_onCloseHandler != null)
        {
            _onCloseHandler();
        }
    }

    private void ResetEndSound()
    {
        endSound = false;
    }

    #endregion
}

/// <summary>
/// One hero's id, core and remaining Hp for the result screen; an Hp at or below 0 counts as fallen
/// in ShowStarEffect. The int hp of the second constructor is stored into the float field.
/// </summary>
public class HeroData
{
    public int Id;
    public float Hp;
    public HeroCore HeroCore;
    public HeroData()
    {

    }
    public HeroData(int id, int hp, HeroCore heroCore)
    {
        Id = id;
        Hp = hp;
        HeroCore = heroCore;
    }

}

/// <summary>
/// Holds the same three values as HeroData: id, Hp and core.
/// </summary>
public class MonsterData
{
    public int Id;
    public float Hp;
    public HeroCore HeroCore;
    public MonsterData()
    {

    }
    public MonsterData(int id, int hp, HeroCore heroCore)
    {
        Id = id;
        Hp = hp;
        HeroCore = heroCore;
    }
}


/// <summary>
/// Holds the widget references for one hero's hurt summary, set in the inspector; the lifecycle
/// methods and AssociateContent have empty bodies, so nothing here fills them.
/// </summary>
public class GetHeroHurtContent : MonoBehaviour
{
    /// <summary>
    /// 伤害内容
    /// </summary>
    public UILabel m_pHurtContent;

    /// <summary>
    /// 头像
    /// </summary>
    public UISprite m_pHead;

    /// <summary>
    /// 等级
    /// </summary>
    public UILabel m_pLevel;

    /// <summary>
    /// 血量
    /// </summary>
    public UISlider m_pSlider;

    /// <summary>
    /// 头像品质
    /// </summary>
    public UISprite pHeadquality;

    /// <summary>
    /// 星星列表
    /// </summary>
    public List<UISprite> m_pStar = new List<UISprite>();

    void Start()
    {
    }
    void Update()
    {
    }
    void OnEnable()
    {
    }

    private void AssociateContent()
    {
    }
}
