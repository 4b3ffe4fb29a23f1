/*
 * Fills one row of the battle-force ranking from an IORankPlayer: rank number and top-three badge,
 * level, name, guild, VIP, rank-change arrow, head icon and battle force. Init also binds the
 * row's background click. That click requests the player's detail under the battle-force rank type
 * and records the player's guild name in RankCore.
 */
using UnityEngine;
using game.module.question;
using System;

public class InfoBattleRank : MonoBehaviour
{
    //编号
    public int id;
    /// <summary>
    /// Main rank label. Lbl_RankingDi receives the same number.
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
    /// 战斗力
    /// </summary>
    public UILabel Lbl_BattleForce;

    /// <summary>
    /// 点击背景
    /// </summary>
    public GameObject levelBgBtn;

    /// <summary>
    /// The message for this row, kept so the click handler can read the guild name.
    /// </summary>
    public IORankPlayer _msg;


    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(IORankPlayer msg, int number, int page)
    {
        _msg = msg;
        // Copied so the click handler can send it as player_id.
        this.id = msg.id;
        int i = number;
        //名次背景
        switch (i)
        {
            // Indexes 0 to 2 within the page get the NO1 to NO3 badges. Other indexes hide the
            // badge object.
            case 0:
                Spr_RankingBg.spriteName = "NO1";
                break;
            case 1:
                Spr_RankingBg.spriteName = "NO2";
                break;
            case 2:
                Spr_RankingBg.spriteName = "NO3";
                break;
            default:
                Spr_RankingBg.gameObject.SetActive(false);
                break;
        }
        //名次
        Lbl_Ranking.text = (page * 100 + number + 1).ToString();

        //名次底数
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();

        //玩家等级
        Lbl_TeamLv.text = msg.level.ToString();

        //玩家名称
        Lbl_PlayerName.text = msg.name;

        //家族名称
        if (msg.guild_name != string.Empty)
        {
            // Bracketed only when non-empty. An empty guild name leaves the label's existing text.
            Lbl_UnionName.text = "[" + msg.guild_name + "]";
        }

        //vip
        if (msg.vip_level == 0)
        {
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
            // Zero change shows the no-change sprite and positive shows the up arrow. Negative
            // shows the down arrow with the absolute value, so -2 displays 2.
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
            // Icons from 101 to 199 use the head-circle table and others the hero table, with no
            // prefix.
            BaseHeadCircleModel bhead = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(msg.icon);
            Sp_Head.spriteName = bhead.iconName;
        }
        else
        {
            HeroModel head = CTable<int, HeroModel, HeroList>.Find(msg.icon);
            Sp_Head.spriteName = head.icon;
        }

        //战斗力
        Lbl_BattleForce.text = msg.battle_force.ToString();

        //按钮背景
        UIEventListener.Get(levelBgBtn).onClick = MenuBattle_OnClickHandler;
    }

    /// <summary>
    /// Sends a C2SPlayerDetail request for the battle-force ranking with this row's id through
    /// Messenger, and stores the row's guild name in RankCore.unionName.
    /// </summary>
    public void MenuBattle_OnClickHandler(GameObject go)
    {
        C2SPlayerDetail c2sDetail = new C2SPlayerDetail();
        c2sDetail.rank_type = IORankType.RANK_BATTLE_FORCE;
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
