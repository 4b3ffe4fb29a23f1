/*
 * Fills the guild view from a GuildInfo and shares the player's own standing through SocietyCore,
 * which the member tip, the record and the rank change read. ChangeData must run before the option
 * button, because that button passes the kept GuildInfo to the option panel. The member rows live
 * in a list held by SocietyCore, so each rebuild destroys the rows that list holds first. The
 * record button only sends a log request. The record panel opens when the answer's message
 * arrives, and it reads the log that SocietyCore keeps.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.guild;

/// <summary>
/// The guild's own view on the guild panel, for a player in a guild: its icon, name, join level and
/// members (a ShowMemberInfo row each; a click opens the member tip), and the buttons for the guild's
/// options, mail, log and leaving. After a transfer or a dismissal the guild list is asked again,
/// and the guild panel shows what the answer says.
/// </summary>
public class ShowTheSociety : MonoBehaviour
{
    public UISprite Spr_Icon;
    public UILabel Lbl_Name;
    public UILabel Lbl_Level;
    public UILabel Lbl_MemberCount;

    public UIGrid Grid_Member;
    public ShowMemberInfo memberItem;

    public SocietyMemberTip memberTip;
    public SocietyOptionPanel optionPanel;
    public SocietyMailPanel mailPanel;
    public SocietyRecord recordPanel;
    public QuitSocietySureTip quitTip;

    public GameObject Btn_Option;
    public GameObject Btn_Mail;
    public GameObject Btn_Record;
    public GameObject Btn_Quit;

    private GuildInfo _guildInfo;

    void Start()
    {
        if (Btn_Option != null) UIEventListener.Get(Btn_Option).onClick = Option_OnClickHandler;
        if (Btn_Mail != null) UIEventListener.Get(Btn_Mail).onClick = Mail_OnClickHandler;
        if (Btn_Record != null) UIEventListener.Get(Btn_Record).onClick = Record_OnClickHandler;
        if (Btn_Quit != null) UIEventListener.Get(Btn_Quit).onClick = Quit_OnClickHandler;
    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable with the same handlers, so a hidden view
    /// reacts to no guild message and enabling it again does not register them twice.
    /// </summary>
    void OnEnable()
    {
        Messenger<SocietyShowLogMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyShowLog), SocietyShowLogOnHandler);
        Messenger<SocietyTransferSuccessMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyTransferSuccess), SocietyTransferSuccessOnHandler);
        Messenger<SocietyDismissSuccessMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyDismissSuccess), SocietyDismissSuccessOnHandler);
    }

    void OnDisable()
    {
        Messenger<SocietyShowLogMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyShowLog), SocietyShowLogOnHandler);
        Messenger<SocietyTransferSuccessMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyTransferSuccess), SocietyTransferSuccessOnHandler);
        Messenger<SocietyDismissSuccessMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyDismissSuccess), SocietyDismissSuccessOnHandler);
    }

    public void ChangeData(GuildInfo guildInfo)
    {
        _guildInfo = guildInfo;
        // A null guild still replaces the kept GuildInfo, but it leaves SocietyCore, the labels
        // and the member rows as they were.
        if (_guildInfo == null) return;
        // The member tip, the record and the rank change read the player's own place in the guild.
        SocietyCore core = Singleton<SocietyCore>.Instance;
        core.guildInfo = _guildInfo;
        // Find gives null when the player's id is not among the members, and the position then
        // falls back to 0.
        core.guildMemberOwnInfo = _guildInfo.guildMember.Find(m => m.player_id == NetData.mPlayerData.mID);
        core.position = core.guildMemberOwnInfo == null ? 0 : core.guildMemberOwnInfo.rank;
        // Counts members whose rank is 2. With ranks 1, 2, 2 and 3 the count is 2.
        core.JingYingCount = _guildInfo.guildMember.FindAll(m => m.rank == 2).Count;

        // The sprite name comes from the icon table row whose key is the guild's guild_icon id.
        GuildIconModel guildIconModel = CTable<int, GuildIconModel, GuildIconList>.Find(_guildInfo.guild_icon);
        if (Spr_Icon != null) Spr_Icon.spriteName = guildIconModel.icon;
        if (Lbl_Name != null) Lbl_Name.text = _guildInfo.guild_name;
        if (Lbl_Level != null) Lbl_Level.text = Locallanguage.GetFormat("Guild_102", _guildInfo.guild_limit_level);
        if (Lbl_MemberCount != null) Lbl_MemberCount.text = _guildInfo.guildMember.Count.ToString();

        CreateMemberList();
    }

    private void CreateMemberList()
    {
        // The old rows are destroyed and the list cleared before the early return, so a missing
        // template or grid leaves the grid empty rather than stale.
        List<ShowMemberInfo> rows = Singleton<SocietyCore>.Instance.levelNameStatusListShow;
        for (int i = 0; i < rows.Count; i++)
        {
            if (rows[i] != null) Destroy(rows[i].gameObject);
        }
        rows.Clear();
        // The order counter in SocietyCore restarts at 0 for each rebuild of the list.
        Singleton<SocietyCore>.Instance.memberItemOrderShow = 0;
        if (memberItem == null || Grid_Member == null) return;

        for (int i = 0; i < _guildInfo.guildMember.Count; i++)
        {
            // Each row is cloned from the template and activated, so the template itself may stay
            // hidden. Its place i in guildMember is passed along with the member.
            ShowMemberInfo row = Instantiate(memberItem) as ShowMemberInfo;
            row.transform.parent = Grid_Member.transform;
            row.transform.localScale = Vector3.one;
            row.gameObject.SetActive(true);
            row.ChangeData(_guildInfo.guildMember[i], i);
            row.MemberInfoOnClickHandler = MemberInfoOnClickHandler;
            rows.Add(row);
        }
        // The grid is laid out once, after all rows are parented, so the rows line up in
        // guildMember order.
        Grid_Member.Reposition();
    }

    void MemberInfoOnClickHandler(ShowMemberInfo row)
    {
        if (memberTip == null) return;
        memberTip.gameObject.SetActive(true);
        // The tip is activated before ChangeData, so its contents are filled in on an active
        // object.
        memberTip.ChangeData(row.guildMember);
    }

    void Option_OnClickHandler(GameObject go)
    {
        if (optionPanel == null) return;
        optionPanel.gameObject.SetActive(true);
        optionPanel.ChangeData(_guildInfo);
    }

    void Mail_OnClickHandler(GameObject go)
    {
        if (mailPanel != null) mailPanel.gameObject.SetActive(true);
    }

    void Record_OnClickHandler(GameObject go)
    {
        // The panel does not open here. The request's answer raises SocietyShowLog, and
        // SocietyShowLogOnHandler opens the record panel.
        Messenger<C2SGuildLog>.Invoke(ClientNetEvent.C2SGuildLog.ToString(), new C2SGuildLog());
    }

    void Quit_OnClickHandler(GameObject go)
    {
        if (quitTip != null) quitTip.gameObject.SetActive(true);
    }

    void SocietyShowLogOnHandler(SocietyShowLogMsg msg)
    {
        if (recordPanel == null) return;
        recordPanel.gameObject.SetActive(true);
        recordPanel.ChangeData(Singleton<SocietyCore>.Instance.s2CGuildLog.guildLog);
    }

    void SocietyTransferSuccessOnHandler(SocietyTransferSuccessMsg msg)
    {
        Messenger<C2SGuildList>.Invoke(ClientNetEvent.C2SGuildList.ToString(), new C2SGuildList());
    }

    void SocietyDismissSuccessOnHandler(SocietyDismissSuccessMsg msg)
    {
        Messenger<C2SGuildList>.Invoke(ClientNetEvent.C2SGuildList.ToString(), new C2SGuildList());
    }
}
