/*
 * Edits a guild's join condition and minimum level, and offers buttons for renaming and for
 * changing the icon. RecieveData copies the level and condition into the editable fields verify
 * and level, and SetShow draws them shortly afterwards; the arrow buttons change only these local
 * fields. OK sends them in a C2SGuildChangeLimitLev request. The SocietyChangeLimitLev reply
 * handler writes them into SocietyCore's shared guildInfo, closes OptionPanel and redraws
 * ShowTheSociety. Cancel closes the panel and redraws from the unchanged shared data, and the
 * listeners are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using game.module.guild;
public class SocietyInfoPart : MonoBehaviour
{
    public UISprite Spr_IconFree;
    public UISprite Spr_IconPay;
    public UISprite Spr_HeadK;

    public UILabel Lbl_UnionName;
    public UIButton Btn_ChangeUnionName;
    public UIButton Btn_ChangeUnionHead;
    public UIButton Btn_ChangeUnionHeadK;

    public UIButton Btn_LeftCondition;
    public UIButton Btn_RightCondition;
    public UILabel Lbl_JoinCondition;

    public UIButton Btn_LeftLevel;
    public UIButton Btn_RightLevel;
    public UILabel Lbl_Level;

    public UIButton Btn_OK;
    public UIButton Btn_Cancel;

    public GuildInfo _guildInfo;
    public ChangeNameTip ChangeNameTip;
    public ChosenIcon chosenIcon;
    public GameObject OptionPanel;
    public ShowTheSociety ShowTheSociety;

    /// <summary>
    /// Join condition being edited, cycled through 0, 1 and 2. For any other value the arrow
    /// buttons do nothing and SetShow writes no condition text.
    /// </summary>
    public int verify;
    /// <summary>
    /// Minimum level being edited; the level arrows keep it between 1 and 60 once it is inside that
    /// range.
    /// </summary>
    public int level;
    void OnEnable()
    {
        Messenger<SocietyIconBoughtMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyIconBought), SocietyIconBoughtOnHandler);
        Messenger<SocietyChangeLimitLevMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyChangeLimitLev), SocietyChangeLimitLevOnHandler);
    }
    /// <summary>
    /// When an icon-bought message arrives, opens the icon chooser and sets
    /// SocietyCore.showOrCreate to true.
    /// </summary>
    void SocietyIconBoughtOnHandler(SocietyIconBoughtMsg societyIconBoughtMsg)
    {
        chosenIcon.gameObject.SetActive(true);
        Singleton<SocietyCore>.Instance.showOrCreate = true;
    }
    /// <summary>
    /// Commits the edits after the reply. It writes this panel's current verify and level rather
    /// than values from the message, and it takes SocietyCore.icon_id as the icon, so these fields
    /// must still hold what OK sent.
    /// </summary>
    void SocietyChangeLimitLevOnHandler(SocietyChangeLimitLevMsg societyChangeLimitLevMsg)
    {
        Singleton<SocietyCore>.Instance.guildInfo.guild_icon = Singleton<SocietyCore>.Instance.icon_id;
        Singleton<SocietyCore>.Instance.guildInfo.guild_join_condi = verify;
        Singleton<SocietyCore>.Instance.guildInfo.guild_limit_level = level;
        OptionPanel.SetActive(false);
        ShowTheSociety.ChangeData(Singleton<SocietyCore>.Instance.guildInfo);
        
    }
    void OnDisable()
    {
        Messenger<SocietyIconBoughtMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyIconBought), SocietyIconBoughtOnHandler);
        Messenger<SocietyChangeLimitLevMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyChangeLimitLev), SocietyChangeLimitLevOnHandler);
    }
    void Start()
    {
        UIEventListener.Get(Btn_ChangeUnionName.gameObject).onClick = BtnChangeUnionName_OnClickHandler;
        UIEventListener.Get(Btn_ChangeUnionHead.gameObject).onClick = BtnChangeUnionHead_OnClickHandler;
        UIEventListener.Get(Btn_ChangeUnionHeadK.gameObject).onClick = BtnChangeUnionHeadK_OnClickHandler;

        UIEventListener.Get(Btn_LeftCondition.gameObject).onClick = BtnLeftCondition_OnClickHandler;
        UIEventListener.Get(Btn_RightCondition.gameObject).onClick = BtnRightCondition_OnClickHandler;

        UIEventListener.Get(Btn_LeftLevel.gameObject).onClick = BtnLeftLevel_OnClickHandler;
        UIEventListener.Get(Btn_RightLevel.gameObject).onClick = BtnRightLevel_OnClickHandler;

        UIEventListener.Get(Btn_OK.gameObject).onClick = BtnOK_OnClickHandler;
        UIEventListener.Get(Btn_Cancel.gameObject).onClick = BtnCancel_OnClickHandler;

    }
    void Update()
    {

    }
    public void RecieveData(GuildInfo guildInfo)
    {
        _guildInfo = guildInfo;
        level = _guildInfo.guild_limit_level;
        verify = _guildInfo.guild_join_condi;
        // SetShow runs after a 0.05 second delay through TimerAction, so it reads _guildInfo,
        // verify and level as they are then, not as they are now.
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetShow);
    }
    void SetShow()
    {
        GuildIconModel guildIconModel = CTable<int, GuildIconModel, GuildIconList>.Find(_guildInfo.guild_icon);

        // Same free-or-paid sprite choice as the guild list row: a photo_collections value of 1
        // shows the free sprite.
        if (guildIconModel.photo_collections == 1)
        {
            Spr_IconFree.gameObject.SetActive(true);
            Spr_IconPay.gameObject.SetActive(false);
            Spr_IconFree.spriteName = guildIconModel.icon;
        }
        else
        {
            Spr_IconFree.gameObject.SetActive(false);
            Spr_IconPay.gameObject.SetActive(true);
            Spr_IconPay.spriteName = guildIconModel.icon;
        }
        Lbl_UnionName.text = _guildInfo.guild_name;
        Lbl_Level.text = Locallanguage.GetFormat("Guild_102", level);
        // Cases 0, 1 and 2 use the same text keys as the arrow handlers; any other value leaves
        // the label as it was.
        switch (verify)
        {
            case 0:
                Lbl_JoinCondition.text = Locallanguage.Get("Guild_098");
                break;
            case 1:
                Lbl_JoinCondition.text = Locallanguage.Get("Guild_099");
                break;
            case 2:
                Lbl_JoinCondition.text = Locallanguage.Get("Guild_100");
                break;
            default:
                break;
        }


    }
    void BtnChangeUnionName_OnClickHandler(GameObject obj)
    {
        ChangeNameTip.gameObject.SetActive(true);
        ChangeNameTip.RecieveData(_guildInfo.guild_name);
    }
    void BtnChangeUnionHead_OnClickHandler(GameObject obj)
    {
        C2SGuildIconList c2sGuildIconList = new C2SGuildIconList();
        // The request is sent with no fields set, and this handler does not wait for a reply.
        Messenger<C2SGuildIconList>.Invoke(ClientNetEvent.C2SGuildIconList.ToString(), c2sGuildIconList);

    }
    void BtnChangeUnionHeadK_OnClickHandler(GameObject obj)
    {

    }
    void BtnLeftCondition_OnClickHandler(GameObject obj)
    {
        // Steps the condition backwards with wrap-around (0 to 2, 2 to 1, 1 to 0) and sets the
        // label to the matching key.
        switch (verify)
        {
            case 0:
                verify = 2;
                Lbl_JoinCondition.text = Locallanguage.Get("Guild_100");
                break;
            case 1:
                verify = 0;
                Lbl_JoinCondition.text = Locallanguage.Get("Guild_098");
                break;
            case 2:
                verify = 1;
                Lbl_JoinCondition.text = Locallanguage.Get("Guild_099");
                break;
            default:
                break;
        }

    }
    void BtnRightCondition_OnClickHandler(GameObject obj)
    {
        // Steps forwards with wrap-around: 0 to 1, 1 to 2, 2 to 0.
        switch (verify)
        {
            case 0:
                verify = 1;
                Lbl_JoinCondition.text = Locallanguage.Get("Guild_099");
                break;
            case 1:
                verify = 2;
                Lbl_JoinCondition.text = Locallanguage.Get("Guild_100");
                break;
            case 2:
                verify = 0;
                Lbl_JoinCondition.text = Locallanguage.Get("Guild_098");
                break;
            default:
                break;
        }
    }
    void BtnLeftLevel_OnClickHandler(GameObject obj)
    {
        // A level of 0 or 1 stays as it is, and the label is redrawn either way.
        if (level > 1)
        {
            level--;
        }
        Lbl_Level.text = Locallanguage.GetFormat("Guild_102", level);
    }
    void BtnRightLevel_OnClickHandler(GameObject obj)
    {
        // Stops at 60, so a click at 60 leaves it at 60; a click at 0 moves it to 1.
        if (level < 60)
        {
            level++;
        }
        Lbl_Level.text = Locallanguage.GetFormat("Guild_102", level);
    }
    void BtnOK_OnClickHandler(GameObject obj)
    {
        // Sends the edited values; the shared guildInfo changes only when the
        // SocietyChangeLimitLev reply reaches the handler above.
        C2SGuildChangeLimitLev c2s = new C2SGuildChangeLimitLev();
        c2s.joinCondition = verify;
        c2s.newLimitLev = level;
        Messenger<C2SGuildChangeLimitLev>.Invoke(ClientNetEvent.C2SGuildChangeLimitLev.ToString(), c2s);
    }
    void BtnCancel_OnClickHandler(GameObject obj)
    {
        // Nothing is written to the shared data here, so ShowTheSociety is redrawn with the last
        // committed values. verify and level keep the edited values until RecieveData resets them.
        OptionPanel.SetActive(false);
        ShowTheSociety.ChangeData(Singleton<SocietyCore>.Instance.guildInfo);

    }


}
