/*
 * Fills one row of the arena position ranking from an IORankPlayer and wires the row's click. Init
 * picks between a real player, whose fields all come from the message, and a robot, whose level,
 * VIP and head come from the CompetitiveList table keyed by the row's place on the page. Both
 * paths share the top-three cup sprite, the displayed rank number and the rank-change arrows.
 * Clicking a player row requests that player's detail with a C2SPlayerDetail message. Clicking a
 * robot row hands the row data straight to RankCore.
 */
using UnityEngine;
using game.module.question;

public class InfoArenaRank : MonoBehaviour
{
    /// <summary>
    /// One-based place of this row within its page, set by Init. Robot rows use it as the
    /// CompetitiveList key.
    /// </summary>
    private int rankid;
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
    /// 点击背景
    /// </summary>
    public GameObject ArenaBgBtn;

    /// <summary>
    /// 数据
    /// </summary>
    public IORankPlayer data;

    /// <summary>
    /// The same message as data, kept so the player click handler can read the guild name.
    /// </summary>
    public IORankPlayer _msg;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(IORankPlayer msg,int i,int page)
    {
        // The message is stored in both _msg and data. Its id goes into id, which the player click
        // handler sends as player_id.
        _msg = msg;
        this.id = msg.id;
        data = msg;
        int iid = i;
        // The page number does not enter this value: index 4 gives 5 on every page.
        rankid = iid + 1;
        // A robot_id of 0 or less marks a real player. Any positive value takes the robot branch.
        if (data.robot_id <= 0)
        {
            //名次背景
            switch (iid)
            {
                // Indexes 0, 1 and 2 within the page get the cup1 to cup3 backgrounds. Any other
                // index hides the background object.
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
                // An empty guild name leaves the label untouched. Otherwise the name is wrapped in
                // brackets, so Lions shows as [Lions].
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
                // table. Unlike the detail panels, no "C" prefix is added here.
                BaseHeadCircleModel bhead = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(msg.icon);
                Sp_Head.spriteName = bhead.iconName;
            }
            else
            {
                HeroModel head = CTable<int, HeroModel, HeroList>.Find(msg.icon);
                Sp_Head.spriteName = head.icon;
            }

            //按钮背景
            UIEventListener.Get(ArenaBgBtn).onClick = MenuArenaPlayer_OnClickHandler;

        }
        else
        {
            //名次背景
            switch (iid)
            {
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

            //用户名称
            Lbl_PlayerName.text = msg.name;

            //名次上升
            if (msg.rank_change == 0)
            {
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
            //排行

            var cl = CTable<int, CompetitiveListModel, CompetitiveListList>.Find(rankid);
            //头像
            Sp_Head.spriteName = cl.headicon;
            // A robot's VIP visibility follows the table row's viplv, with 0 hiding the icon.
            if (cl.viplv == 0)
            {
                Spr_VipLv.gameObject.SetActive(false);
            }
            else
            {
                Spr_VipLv.gameObject.SetActive(true);
                Lbl_VipLv.text = cl.viplv.ToString();
            }
            Lbl_TeamLv.text = cl.teamlevel.ToString();

            //按钮背景
            UIEventListener.Get(ArenaBgBtn).onClick = MenuArenaRobot_OnClickHandler;

        }

    }

    /// <summary>
    /// Sends a C2SPlayerDetail request for the arena-position ranking with this row's id through
    /// Messenger under the C2SPlayerDetail event name. It also records the row's guild name in
    /// RankCore.unionName.
    /// </summary>
    public void MenuArenaPlayer_OnClickHandler(GameObject go)
    {
        C2SPlayerDetail c2sDetail = new C2SPlayerDetail();
        c2sDetail.rank_type = IORankType.RANK_ARENA_POSITION;
        c2sDetail.player_id = id;
        Messenger<C2SPlayerDetail>.Invoke(ClientNetEvent.C2SPlayerDetail.ToString(), c2sDetail);
        Singleton<RankCore>.Instance.unionName = _msg.guild_name;
    }

    public void MenuArenaRobot_OnClickHandler(GameObject go)
    {
        // No request is sent for robots. RankCore receives this row's message directly.
        Singleton<RankCore>.Instance.SetRobotDetail(data);
    }
}
