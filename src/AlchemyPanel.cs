/*
 * Runs a four-tab panel. On each enable it builds the tab menu, locks the fourth tab for players
 * below a configured level, and starts listening for the server's S2CRuneCombineRate reply; it
 * stops listening on disable. Picking a tab hides all four content views, refreshes the chosen one
 * and shows it. The fourth tab first sends a C2SRuneCombineRate request, and the reply sets the
 * fusion view's success rate. Callers can jump to a tab or preselect a hero in the first view, and
 * the close button closes the panel, then runs a close callback or falls back to
 * BacktrackManager.Back.
 */
using UnityEngine;

public class AlchemyPanel : BasePanelScript
{
    #region Avatar: Set and Get
    protected static AlchemyPanel _instance = null;
    public static AlchemyPanel Instance
    {
        get
        {
            // Looked up from UIManager on first access, then cached in the static field for later
            // calls.
            if (_instance == null)
            {
                _instance = UIManager.mInstance.GetTarget<AlchemyPanel>(HudType.AlchemyPanel);
            }
            return _instance;
        }
    }
    #endregion
    public UISprite Spr_Close;

    public TabMenu tabMenuManager;
    public FuMo FuMo;
    public Synthesis Synthesis;
    public TuJian TuJian;
    public FusionContent fusioncontent;//融合
    /// <summary>
    /// Optional callback run after the panel is closed; while it is null, closing steps back
    /// through BacktrackManager instead.
    /// </summary>
    private Callback _onCloseHandler;
    /// <summary>
    /// Remembers the tab the user last picked by hand; set back to 0 when a hero is preselected or
    /// the panel closes.
    /// </summary>
    private int defaultIndex;
    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        Debug.Log("AlchemyPanel =====");
        // Level threshold parsed from the OthersModel row with key 1711; int.Parse throws if that
        // value is not a plain integer.
        int _maxlv = int.Parse(CTable<int, OthersModel, OthersList>.Find(1711).value);
        Singleton<NameManager>.Instance.SetName(Spr_Close.gameObject, "alchemy_close");
        // Added on every enable and removed in OnBaseDisable, so the handler is only registered
        // while the panel is enabled.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CRuneCombineRate, ReceiveS2CRuneCombineRate);
        tabMenuManager.menuDownDepath = -1;
        // Labels are given in order, so their indices 0 to 3 match the cases handled in
        // SetSelectedTabMenu.
        tabMenuManager.InitUI(PartType.Enhance,0, new string[] {Locallanguage.Get("sy_fm_04"),Locallanguage.Get("sy_bag_05"), Locallanguage.Get("sy_fm_05"),Locallanguage.Get("sy_fw_02")}, SetSelectedTabMenu);
        //等级限制判断
        if (NetData.mPlayerData.mLevel < _maxlv)
        {
            // Below the threshold the fourth tab is disabled, and its click handler is replaced
            // with a tip that states the required level.
            tabMenuManager.SetEnabled(3, false);
            VTabMenu _vt = tabMenuManager.GetTabMenu(3) as VTabMenu;
            UIEventListener.Get(_vt.gameObject).onClick = LevelLimitShowTip;//设置提示内容
        }
        Singleton<NameManager>.Instance.SetName(tabMenuManager.GetTabMenu(3).gameObject, "fusion_Tabmenu");
    }
    /// <summary>
    /// fusion success rate.
    /// </summary>
    /// <param name="obj">Object.</param>
    private void ReceiveS2CRuneCombineRate(object obj)
    {
        game.module.equip.S2CRuneCombineRate _cs = obj as game.module.equip.S2CRuneCombineRate;
        // Stores the server's bonus on the fusion view, then has the view recompute its shown rate
        // from it.
        fusioncontent.AddSuccess_Rate = _cs.success_rate;
        fusioncontent.FusionSuccess_Rate();
        Debug.Log("获取到的成功率加成：" + _cs.success_rate.ToString());
    }
    /// <summary>
    /// Levels the limit show tip.
    /// </summary>
    /// <param name="target">Target.</param>
    private void LevelLimitShowTip(GameObject target)
    {
        if (null != target)
        {
            // Reads the threshold again from the table instead of reusing the value from
            // OnBaseEnable, and formats it into the localized tip.
            int _maxlv = int.Parse(CTable<int, OthersModel, OthersList>.Find(1711).value);
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("sy_fw_10",_maxlv),default(Vector2),default(Vector3),true,1,true,0,100,string.Empty,DirType.Up);
        }
    }
    public override void OnBaseStart()
    {
        base.OnBaseStart();

        // The close listener is bound once at start, while the tab menu is rebuilt on every
        // enable.
        UIEventListener.Get(Spr_Close.gameObject).onClick = OnCloseHandler;
    }

    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        // Pairs with the AddEvent in OnBaseDisable's counterpart OnBaseEnable, so a hidden panel
        // no longer receives rate replies.
        MessageDispatcher.RemoveEvent(ServerNetEvent.S2CRuneCombineRate, ReceiveS2CRuneCombineRate);
    }
    /// <summary>
    /// 设置tabMenu选中状态;
    /// </summary>
    public void SetSelectedTabMenuHandler(int tabMenuIndex)
    {
        Debug.Log("tabmenuindex");
        if (tabMenuManager != null)
        {
            tabMenuManager.SelectByIndex(tabMenuIndex);
        }
    }

    /// <summary>
    /// 设置炼金台炼金选中英雄
    /// </summary>
    public void SetSelectedHeroToFuMo(int heroId = 0)
    {
        Debug.Log("heroId");
        if (FuMo == null)
        {
            return;
        }

        // A zero or negative id counts as no hero, so the open tab and the FuMo selection stay as
        // they are.
        if (heroId <= 0)
        {
            return;
        }
        defaultIndex = 0;
        tabMenuManager.SelectByIndex(defaultIndex);
        FuMo.SetSeclectedHero(heroId);
        FuMo.InitSelect();
    }

    private void SetSelectedTabMenu(int index)
    {
        // The index is remembered only when the tab menu reports a hand selection.
        if (tabMenuManager.IsHandSeclected)
        {
            defaultIndex = index;
        }

        // All four views are hidden first, so only the chosen one is active afterwards; an index
        // outside 0 to 3 leaves every view hidden.
        NGUITools.SetActive(FuMo.gameObject, false);
        NGUITools.SetActive(Synthesis.gameObject, false);
        NGUITools.SetActive(TuJian.gameObject, false);
        NGUITools.SetActive(fusioncontent.gameObject, false);

        switch (index)
        {
            case 0:
                Singleton<FuMoCore>.Instance.isInitial = true;
                FuMo.ChangeData(0);
                NGUITools.SetActive(FuMo.gameObject, true);
                break;
            case 1:
                Synthesis.ChangeData(0);
                NGUITools.SetActive(Synthesis.gameObject, true);
                break;
            case 2:
                TuJian.ChangeData(0);
                NGUITools.SetActive(TuJian.gameObject, true);
                break;
            case 3:
                // The request is sent with no fields set; the rate arrives later through
                // ReceiveS2CRuneCombineRate, after the fusion view is already visible.
                game.module.equip.C2SRuneCombineRate _cs = new game.module.equip.C2SRuneCombineRate();
                Messenger<game.module.equip.C2SRuneCombineRate>.Invoke(ClientNetEvent.C2SRuneCombineRate.ToString(), _cs);
                NGUITools.SetActive(fusioncontent.gameObject, true);
                break;
            default:
                break;
        }
    }

    private void OnCloseHandler(GameObject button)
    {
        defaultIndex = 0;
        UIManager.mInstance.Close(HudType.AlchemyPanel);
       
        // A registered close callback takes the place of the default back navigation; the panel is
        // closed in either case.
        if (_onCloseHandler != null)
        {
            _onCloseHandler();
        }
        else
        {
            Singleton<BacktrackManager>.Instance.Back();
        }
    }
}
