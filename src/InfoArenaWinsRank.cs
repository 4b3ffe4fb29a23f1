/*
 * Fills one row of the arena-wins ranking from an IORankPlayer: rank number and top-three cup,
 * level, name, guild, VIP, rank-change arrow, head icon and win count. Init also binds the row's
 * background click. That click asks for the player's detail under the arena-wins ranking type and
 * records the player's guild name in RankCore.
 */
using UnityEngine;
using game.module.question;
using System;

public class InfoArenaWinsRank : MonoBehaviour
{
    /// <summary>
    /// 编号
    /// </summary>
    public int id;
    /// <summary>
    /// 名次
    /// </summary>
    public UILabel Lbl_Ranking;

    /// <summary>
    /// 名次底数
    /// </summary>
    public UILabel Lbl_RankingDi;

    /// <summary>
    /// 名次背景
    /// </summary>
    public UISprite Spr_RankingBg;

    /// <summary>
    /// 玩家等级
    /// </summary>
    public UILabel Lbl_TeamLv;

    /// <summary>
    /// 玩家名称
    /// </summary>
    public UILabel Lbl_PlayerName;

    /// <summary>
    /// 家族名称
    /// </summary>
    public UILabel Lbl_UnionName;

    /// <summary>
    /// 头像
    /// </summary>
    public UISprite Sp_Head;

    /// <summary>
    /// vip
    /// </summary>
    public UILabel Lbl_VipLv;

    /// <summary>
    /// vip_icon
    /// </summary>
    public UISprite Spr_VipLv;

    /// <summary>
    /// 名次上升
    /// </summary>
    public UILabel Lbl_RankingUp;

    /// <summary>
    /// 名次上升图标
    /// </summary>
    public UISprite Spr_RankingUp;

    /// <summary>
    /// 名次上升图标0
    /// </summary>
    public UISprite Spr_RankingUp0;

    /// <summary>
    /// 名次下降
    /// </summary>
    public UISprite Spr_RankingDown;

    /// <summary>
    /// 名次下降
    /// </summary>
    public UILabel Lbl_RankingDown;

    /// <summary>
    /// 胜场数
    /// </summary>
    public UILabel Lbl_Wins;

    /// <summary>
    /// 点击背景
    /// </summary>
    public GameObject ArenaBgBtn;

    /// <summary>
    /// The message for this row, kept so the click handler can read the guild name.
    /// </summary>
    public IORankPlayer _msg;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(IORankPlayer msg, int i,int page)
    {
        _msg = msg;
        // Copied so the click handler can send it as player_id.
        this.id = msg.id;
        int iid = i;
        //名次背景
        switch (iid)
        {
            // Indexes 0 to 2 within the page get the cup1 to cup3 backgrounds. Other indexes hide
            // the background object.
            case 0:
                Spr_RankingBg.spriteName = "cup1";
                break;
            case 1:
                Spr_RankingBg.spriteName = "cup2";
                break;
            case 2:
                Spr_RankingBg.spriteName = "cup3";
                break;
            default:
                Spr_RankingBg.gameObject.SetActive(false);
                break;
        }
        //名次
        Lbl_Ranking.text = (page * 100 + iid + 1).ToString();

        //名次底数
        Lbl_RankingDi.text = (page * 100 + iid + 1).ToString();

        //玩家等级
        Lbl_TeamLv.text = msg.level.ToString();

        //玩家名称
        Lbl_PlayerName.text = msg.name;

        //家族名称
        if (msg.guild_name != string.Empty)
        {
            // An empty guild name leaves the label as it was. A non-empty one is shown in
            // brackets.
            Lbl_UnionName.text = "[" + msg.guild_name + "]";
        }

        //vip
        if (msg.vip_level == 0)
        {
            // A VIP level of 0 hides the icon, and any other level is written to the label.
            Spr_VipLv.gameObject.SetActive(false);
        }
        else
        {
            Spr_VipLv.gameObject.SetActive(true);
            Lbl_VipLv.text = msg.vip_level.ToString();
        }

        //名次上升
        if (msg.rank_change == 0)
        {
            // Zero change shows the no-change sprite and positive shows the up arrow with the
            // value. Negative shows the down arrow with the absolute value, so -5 displays 5.
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        else if (msg.rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = msg.rank_change.ToString();
        }
        else
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = System.Math.Abs(msg.rank_change).ToString();
        }

        //头像
        if (msg.icon > 100 && msg.icon < 200)
        {
            // Icons from 101 to 199 come from the head-circle table and others from the hero
            // table, used without a prefix.
            BaseHeadCircleModel bhead = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(msg.icon);
            Sp_Head.spriteName = bhead.iconName;
        }
        else
        {
            HeroModel head = CTable<int, HeroModel, HeroList>.Find(msg.icon);
            Sp_Head.spriteName = head.icon;
        }

        //胜场数
        Lbl_Wins.text = msg.win_count.ToString();

        //按钮背景
        UIEventListener.Get(ArenaBgBtn).onClick = MenuArenaWins_OnClickHandler;
    }

    /// <summary>
    /// Sends a C2SPlayerDetail request with the arena-win rank type and this row's id through
    /// Messenger, and stores the row's guild name in RankCore.unionName.
    /// </summary>
    public void MenuArenaWins_OnClickHandler(GameObject go)
    {
        C2SPlayerDetail c2sDetail = new C2SPlayerDetail();
        c2sDetail.rank_type = IORankType.RANK_ARENA_WIN;
        c2sDetail.player_id = id;
        Messenger<C2SPlayerDetail>.Invoke(ClientNetEvent.C2SPlayerDetail.ToString(), c2sDetail);
        Singleton<RankCore>.Instance.unionName = _msg.guild_name;
    }
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
    }
}
