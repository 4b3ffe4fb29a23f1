/*
 * Drives the character panel: it fills labels and sprites from the player data held in NetData,
 * and routes button clicks to the rename, icon and head-frame sub-windows or to the recharge part.
 * Start wires the click handlers and gives each sub-window SecondWindowClose as its close
 * callback. OnEnable subscribes to the head-frame list reply and, once player data exists, hands
 * OnRefreshHandler to the sub-windows and runs it. The head-frame button only sends a list
 * request; the reply arrives through the Messenger and opens the head-frame window with that data.
 * OnDisable drops the subscription.
 */
using UnityEngine;
using game.module.question;

/// <summary>
///  角色界面板块脚本
/// </summary>
public class CharaInterfaceScript : BasePanelScript
{
    #region 引用变量

    public GameObject go_Close, go_Hero, go_3DCharacter, go_ChangName, go_ChangeIcon, go_ChangeHeadIcon;

    public ChangeNameScript nameScript;
    public ChangeIconScript iconScript;
    public ChangeHeadIconScript headIconScript;

    public UILabel lbl_Name, lbl_TeamLv, lbl_TeamExp, lbl_HeroLvGap, lbl_VipLV, lbl_VipExp, lbl_GuildName, lbl_GuildID, lbl_AccountID;

    public UISprite spr_HeadIcon,m_pHeadIcon;

    public UIButton ViewPrivilegesBtn;

    #endregion

    #region Unity回调

    void Start()
    {
        UIEventListener.Get(go_Close).onClick = Close_OnClickHandler;

        UIEventListener.Get(go_ChangName).onClick = ChangeName_OnClickHandler;
        UIEventListener.Get(go_ChangeIcon).onClick = ChangeIcon_OnClickHandler;
        UIEventListener.Get(go_ChangeHeadIcon).onClick = ChangeHeadIcon_OnClickHandler;

        UIEventListener.Get(ViewPrivilegesBtn.gameObject).onClick = ViewPrivilegesBtnClick;

        nameScript.CloseOnClickHandler = SecondWindowClose;
        iconScript.CloseOnClickHandler = SecondWindowClose;
        headIconScript.CloseOnClickHandler = SecondWindowClose;
    }

    void OnDisable()
    {
        Messenger<S2CListHeadFrame>.RemoveListener(ClientNetEvent.C2SListHeadFrame.ToString(), listHeadFrameHandler);
    }

    void listHeadFrameHandler(S2CListHeadFrame arg1)
    {
        headIconScript.Show(arg1);
    }

    /// <summary>
    ///  刷新回调
    /// </summary>
    void OnEnable()
    {
        // The subscription happens before the null check, so the listener is active even when no
        // player data exists and the refresh is skipped.
        Messenger<S2CListHeadFrame>.AddListener(ClientNetEvent.C2SListHeadFrame.ToString(), listHeadFrameHandler);
        if (NetData.mPlayerData == null)
            return;

        // Sub-windows call this back after a change, so the panel labels pick up the new values.
        iconScript.OnRefreshHandler = OnRefreshHandler;
        nameScript.OnRefreshHandler = OnRefreshHandler;
        headIconScript.OnRefreshHandler = OnRefreshHandler;
        OnRefreshHandler();
    }

    #endregion

    #region 按钮点击回调

    /// <summary>
    ///  关闭按钮回调
    /// </summary>
    /// <param name="target"> Target.</param>
    void Close_OnClickHandler(GameObject target)
    {
        UIManager.mInstance.Close(HudType.CharacterPanel, PanelCloseType.None);
    }

    /// <summary>
    ///   更改名称按钮回调
    /// </summary>
    /// <param name="target"> Target.</param>  
    void ChangeName_OnClickHandler(GameObject target)
    {
        nameScript.Show();
    }

    /// <summary>
    ///   更改头像
    /// </summary>
    void ChangeIcon_OnClickHandler(GameObject target)
    {
        iconScript.Show();
    }

    /// <summary>
    /// 更改头像框
    /// </summary>
    /// <param name="target"></param>
    void ChangeHeadIcon_OnClickHandler(GameObject target)
    {
        // Only requests the frame list; headIconScript.Show runs later, in listHeadFrameHandler,
        // when the server reply is dispatched.
        C2SListHeadFrame msg = new C2SListHeadFrame();
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SListHeadFrame);
    }

    /// <summary>
    /// 查看特权按钮点击方法
    /// </summary>
    /// <param name="target"></param>
    void ViewPrivilegesBtnClick(GameObject target)
    {
        // The recharge part is entered before the RechargePanel is fetched and its privilege
        // handler is called.
        GameStatus.Instance.Go(PartType.Recharge);
        UIManager.mInstance.GetTarget<RechargePanel>(HudType.RechargePanel).PrivilegeButtonOnClickHandler();
    }

    #endregion

    /// <summary>
    ///   二级按钮关闭按钮回调
    /// </summary>
    void SecondWindowClose()
    {
        // Re-activates the 3D character holder whenever any of the three sub-windows closes.
        NGUITools.SetActive(go_3DCharacter, true);
    }

    /// <summary>
    ///  数据刷新回调
    /// </summary> 
    public void OnRefreshHandler()
    {
        lbl_Name.text = NetData.mPlayerData.mName;
        lbl_TeamLv.text = NetData.mPlayerData.mLevel.ToString();

        // At or above the level cap the experience label shows the localized text bu_010 instead
        // of a ratio; below it, level 30 with exp 120 of 500 shows "120/500".
        if (NetData.mPlayerData.mLevel >= NetData.mPlayerData.mLevel_Max)
            lbl_TeamExp.text = Locallanguage.Get("bu_010");
        else
            lbl_TeamExp.text = NetData.mPlayerData.mExp.ToString() + "/" + NetData.mPlayerData.mExp_Max.ToString();

        lbl_HeroLvGap.text = NetData.mPlayerData.mLevel_Max.ToString();
        lbl_VipLV.text = NetData.mPlayerData.mVipLevel.ToString();

        // For any VIP level but 13 the target shown is the diamond value of the next level's VIP
        // row, e.g. level 2 with 300 exp shows 300 over row 3's diamond; at 13 the bu_010 text is
        // shown.
        if (NetData.mPlayerData.mVipLevel != 13)
            lbl_VipExp.text = NetData.mPlayerData.mVipExp.ToString() + "/" + CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel + 1).diamond.ToString();
        else
            lbl_VipExp.text = Locallanguage.Get("bu_010");

        lbl_GuildName.text = NetData.mPlayerData.mUnionName;
        // A union id of 0 shows an empty label rather than "0".
        lbl_GuildID.text = (NetData.mPlayerData.mUnionID == 0) ? string.Empty : NetData.mPlayerData.mUnionID.ToString();
        lbl_AccountID.text = NetData.mPlayerData.mID.ToString();
        m_pHeadIcon.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(NetData.mPlayerData.mHeadFrame).icon_name;
        // mIcon is a numeric string: values under 1000 index the base head table, others the hero
        // table, e.g. "5" gives base head 5 and "1001" gives hero 1001. Both names get a "C"
        // prefix.
        if (int.Parse(NetData.mPlayerData.mIcon) < 1000)
            spr_HeadIcon.spriteName = "C" + CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(int.Parse(NetData.mPlayerData.mIcon)).iconName;
        else
            spr_HeadIcon.spriteName = "C" + CTable<int, HeroModel, HeroList>.Find(int.Parse(NetData.mPlayerData.mIcon)).icon;
    }
}
