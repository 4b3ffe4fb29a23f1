/*
 * Shows one guild row in a guild list and lets the player apply to join it. ChangeData fills the
 * labels, the icon sprite and the apply button from a GuildList entry. A click sends a
 * C2SGuildApply request through Messenger. The reply is heard on a SocietyApply channel keyed by
 * this row's _id, and the handler shows a tip and locks the button. Each enabled row listens under
 * its own number, and a click stores that number in SocietyCore.ApplyBtn_id.
 */
using UnityEngine;
using game.module.guild;

public class SocietyInfo : MonoBehaviour
{

    /// <summary>
    /// Value of guild_is_apply meaning no application has been sent yet; any other value is treated
    /// as already applied.
    /// </summary>
    private const int applyWaiting = 0;
    public CommonTip commonTip;
    private int _id;
    public UILabel lbl_Shenqing;
    private int guild_id;
    public UISprite Spr_IconFree;
    public UISprite Spr_IconPay;
    public UILabel Lbl_Name;
    public UILabel Lbl_MemberCount;
    public UILabel Lbl_Tip;
    public UILabel Lbl_Lv;
    public UIButton Btn_Application;


    /// <summary>
    /// Static counter shared by all rows. Each OnEnable takes the next value, so a row that is
    /// re-enabled later listens on a new channel.
    /// </summary>
    public static int id = 0;
    void Start()
    {
        UIEventListener.Get(Btn_Application.gameObject).onClick = BtnApplication_OnClickHandler;
    }
    void OnEnable()
    {
        // _id changes only here, so OnDisable removes the listener under the same key it was added
        // with.
        id++;
        _id = id;
        Messenger<SocietyApplyMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyApply, _id), SocietyApplyOnHandler);
        Debug.Log(_id + "++++++++++++++++++~~~~~~~~~~~~~~~~~~+++");
    }
    void OnDisable()
    {
        Messenger<SocietyApplyMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyApply, _id), SocietyApplyOnHandler);
    }
    void Update()
    {

    }
    public void ChangeData(GuildList guildList)
    {
        guild_id = guildList.guild_id;
        Lbl_Tip.text = guildList.guild_remark;
        Lbl_Name.text = "[" + guildList.guild_name + "]";
        // The member cap shown is fixed text, not read from the guild data.
        Lbl_MemberCount.text = guildList.guild_member_cnt.ToString() + "/50";
        // A limit of 0 means no level requirement, so the button is enabled whatever the player's
        // level. Example: with a limit of 30, a player at level 25 takes the second branch and the
        // button is disabled; at level 30 the third branch enables it.
        if (guildList.guild_limit_level == 0)
        {
            Lbl_Lv.text = Locallanguage.Get("Guild_076");
            Lbl_Lv.color = new Color(0.003921569f, 0.5647059f, 0.05490196f);
            CFTools.SetButtonEnabled(Btn_Application, true, ClickStatus.Auto);
        }
        else if (NetData.mPlayerData.mLevel < guildList.guild_limit_level)
        {
            Lbl_Lv.text = Locallanguage.Get("sy_rank_05") + guildList.guild_limit_level.ToString();
            Lbl_Lv.color = new Color(1f, 0.16078432f, 0.16078432f);
            CFTools.SetButtonEnabled(Btn_Application, false, ClickStatus.Auto);
        }
        else
        {
            Lbl_Lv.text = Locallanguage.Get("sy_rank_05") + guildList.guild_limit_level.ToString();
            Lbl_Lv.color = new Color(0.003921569f, 0.5647059f, 0.05490196f);
            CFTools.SetButtonEnabled(Btn_Application, true, ClickStatus.Auto);
        }

        GuildIconModel guildIconModel = CTable<int, GuildIconModel, GuildIconList>.Find(guildList.guild_icon);
        // A photo_collections value of 1 selects the free icon sprite and anything else selects
        // the paid one; only one of the two is left active.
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

        // Runs after the level check; an unsent request keeps the button enabled only when the
        // player's level meets the requirement.
        if (guildList.guild_is_apply == applyWaiting)
        {
            CFTools.SetButtonEnabled(Btn_Application, guildList.guild_limit_level == 0 || NetData.mPlayerData.mLevel >= guildList.guild_limit_level, ClickStatus.Auto);
            lbl_Shenqing.text = Locallanguage.Get("Guild_024");
        }
        else
        {
            CFTools.SetButtonEnabled(Btn_Application, false, ClickStatus.Auto);
            lbl_Shenqing.text = Locallanguage.Get("Guild_083");

        }

    }
    void BtnApplication_OnClickHandler(GameObject Go)
    {
        // When apply_cnt is exactly 20, no request is sent and tip 7 is shown instead.
        if (Singleton<SocietyCore>.Instance.apply_cnt != 20)
        {
            // Stored before sending, so SocietyCore holds this row's channel number while the
            // request is out.
            Singleton<SocietyCore>.Instance.ApplyBtn_id = _id;
            C2SGuildApply c2sGuildApply = new C2SGuildApply();
            c2sGuildApply.guild_id = guild_id;
            Messenger<C2SGuildApply>.Invoke(ClientNetEvent.C2SGuildApply.ToString(), c2sGuildApply);
        }
        else
        {
            commonTip.gameObject.SetActive(true);
            commonTip.ChangeData(7);
        }

    }
    /// <summary>
    /// Runs on a reply on this row's channel. It marks the row as applied the same way ChangeData
    /// does for a nonzero guild_is_apply, without reloading the guild data.
    /// </summary>
    void SocietyApplyOnHandler(SocietyApplyMsg societyApplyMsg)
    {
        commonTip.gameObject.SetActive(true);
        commonTip.ChangeData(0);
        CFTools.SetButtonEnabled(Btn_Application, false, ClickStatus.Auto);
        lbl_Shenqing.text = Locallanguage.Get("Guild_083");


    }
}
