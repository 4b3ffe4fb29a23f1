/*
 * A scroll-list row that shows one entry of a ranking board: player level, arena position, arena
 * wins, battle force, hero count or hero stars. InitView sets the caption of the extra value
 * column from the panel's static RANKTYPE. UpdateView_Index takes the entry at an index from
 * RankLevelPanel._ioRankPlayerList, and UpdateView hands it to a filler for the rank type. Each
 * filler writes the rank number, level, name, guild, VIP badge, rank-change arrow, head icon and
 * frame, and sets the row button's click handler. The fillers store id and sometimes _rankPlayer,
 * and the click handlers read them later to publish a C2SPlayerDetail request or, for arena
 * robots, to pass the entry to RankCore.
 */
using System;
using UnityEngine;
using game.module.question;

public class ItemRankCommon : BaseScrollItem
{
    /// <summary>
    /// Id of the entry last shown. Every filler and Init set it, and the detail-request click
    /// handlers send it as player_id.
    /// </summary>
    public int id;

    /// <summary>
    /// 1-based row position within the page, with no page offset. Only UpdateView_ArenaPosition
    /// sets it, and its robot branch uses it as the key into the CompetitiveList table; for
    /// example, row index 4 gives rankid 5.
    /// </summary>
    private int rankid;

    /// <summary>
    /// Lbl_Ranking and Lbl_RankingDi always receive the same rank-number text.
    /// </summary>
    public UILabel Lbl_Ranking;
    public UILabel Lbl_RankingDi;
    /// <summary>
    /// Medal background: the first three rows get a sprite name, and every later row hides it.
    /// UpdateView_Index turns it back on for the first three rows.
    /// </summary>
    public UISprite Spr_RankingBg;
    public UILabel Lbl_TeamLv;
    public UILabel Lbl_PlayerName;
    public UILabel Lbl_UnionName;
    public UISprite Sp_Head;
    public UISprite Spr_HeadFrame;
    public UILabel Lbl_VipLv;
    public UISprite Spr_VipLv;
    /// <summary>
    /// Lbl_RankingUp, Spr_RankingUp, Spr_RankingUp0, Spr_RankingDown and Lbl_RankingDown form the
    /// rank-change indicator. The fillers keep one of the three sprites active, chosen by the sign
    /// of rank_change.
    /// </summary>
    public UILabel Lbl_RankingUp;
    public UISprite Spr_RankingUp;
    public UISprite Spr_RankingUp0;
    public UISprite Spr_RankingDown;
    public UILabel Lbl_RankingDown;
    /// <summary>
    /// Shows the value for the rank type: hero count, arena win count, battle force or hero stars.
    /// The level and arena-position fillers leave it untouched.
    /// </summary>
    public UILabel Lbl_HeroCount;
    /// <summary>
    /// Row button. Every filler replaces its onClick with the handler for its rank type.
    /// </summary>
    public GameObject HeroCountBgBtn;

    /// <summary>
    /// Entry last shown. Init and the arena-position, hero-count and hero-stars fillers set it. The
    /// robot, hero-count and hero-stars click handlers read it.
    /// </summary>
    private IORankPlayer _rankPlayer;
    private S2CChatPush s2CChatPush;

    /// <summary>
    /// Value-column sprite. InitView shows it only for rank types that have a value column.
    /// </summary>
    public UISprite SprHeroCount;
    public UILabel Lbl_CountName;
    /// <summary>
    /// Only arena wins, battle force, hero count and hero stars get a caption. Player level and
    /// arena position leave Lbl_CountName as it was, and SprHeroCount hides the column for them.
    /// </summary>
    public override void  InitView()
    {
        switch (RankLevelPanel.RANKTYPE)
        {
            case IORankType.RANK_PLAYER_LEVEL:

                break;
            case IORankType.RANK_ARENA_POSITION:

                break;
            case IORankType.RANK_ARENA_WIN:
                Lbl_CountName.text = Locallanguage.Get("sy_rank_17");
                break;
            case IORankType.RANK_BATTLE_FORCE:
                Lbl_CountName.text = Locallanguage.Get("sy_jjc_39");
                break;
            case IORankType.RANK_HERO_COUNT:
                Lbl_CountName.text = Locallanguage.Get("sy_rank_22");
                break;
            case IORankType.RANK_HERO_STARS:
                Lbl_CountName.text = Locallanguage.Get("sy_rank_23");
                break;
        }
        // The visibility test lists the same four rank types that get a caption in the switch
        // above. A new rank type that needs the column must be added in both places.
        SprHeroCount.gameObject.SetActive(RankLevelPanel.RANKTYPE == IORankType.RANK_HERO_COUNT || RankLevelPanel.RANKTYPE == IORankType.RANK_BATTLE_FORCE || RankLevelPanel.RANKTYPE == IORankType.RANK_HERO_STARS ||RankLevelPanel.RANKTYPE == IORankType.RANK_ARENA_WIN);
    }

    /// <summary>
    /// Picks the filler by rank type. A type with no case here leaves the row as it was last drawn.
    /// number is the row index and page the page number, and the fillers combine them into the
    /// displayed rank.
    /// </summary>
    public void UpdateView(IORankType InType, IORankPlayer msg, int number, int page)
    {
        switch (InType)
        {
            case IORankType.RANK_PLAYER_LEVEL:
                UpdateView_Level(msg, number, page);
                break;

            case IORankType.RANK_ARENA_POSITION:
                UpdateView_ArenaPosition(msg, number, page);
                break;

            case IORankType.RANK_ARENA_WIN:
                UpdateView_ArenaWin(msg, number, page);
                break;

            case IORankType.RANK_BATTLE_FORCE:
                UpdateView_Battle_Force(msg, number, page);
                break;
            case IORankType.RANK_HERO_COUNT:
                UpdateView_Hero_Count(msg, number, page);
                break;

            case IORankType.RANK_HERO_STARS:
                UpdateView_Hero_Stars(msg, number, page);
                break;
        }
    }

    /// <summary>
    /// Fills the row from the shared panel list for the row's index. The first guard lets number
    /// equal to the list count through, and the second count check returns on that case before
    /// indexing. The medal is re-enabled for indices 0 to 2 before the filler runs, because a
    /// filler hides it for later rows, and a reused row would otherwise keep it hidden.
    /// </summary>
    public override void UpdateView_Index(int number)
    {
        if (number < 0 || number > RankLevelPanel._ioRankPlayerList.Count)
        {
            return;
        }
        if (number >= 0 && number < 3)
        {
            Spr_RankingBg.gameObject.SetActive(true);
        }
        if (RankLevelPanel._ioRankPlayerList.Count <= number)
        {
            return;
        }
        // Page is always passed as 0 here, so the displayed rank is simply index plus one.
        UpdateView(RankLevelPanel.RANKTYPE, RankLevelPanel._ioRankPlayerList[number], number, 0);
    }

    /// <summary>
    /// Public filler that does the same work as UpdateView_Hero_Count. It shows hero_count in the
    /// value column and attaches the hero-count click handler.
    /// </summary>
    public void Init(IORankPlayer msg, int number, int page)
    {
        _rankPlayer = msg;
        id = msg.id;
        // Indices 0, 1 and 2 get the NO1, NO2 and NO3 sprites, and any other index hides the
        // medal. Nothing here turns the medal back on, so the caller must re-enable it for top
        // rows.
        switch (number)
        {
            case 0:
                Spr_RankingBg.spriteName="NO1";
                break;
            case 1:
                Spr_RankingBg.spriteName="NO2";
                break;
            case 2:
                Spr_RankingBg.spriteName="NO3";
                break;
            default:
                Spr_RankingBg.gameObject.SetActive(false);
                break;
        }
        // The displayed rank assumes 100 entries per page, computed as page * 100 + number + 1.
        // For example, page 2 and index 4 give 205, and page 0 and index 0 give 1.
        Lbl_Ranking.text = (page * 100 + number + 1).ToString();
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
        Lbl_TeamLv.text = msg.level.ToString();
        Lbl_PlayerName.text = msg.name;

        Lbl_UnionName.text = msg.guild_name;
        // A VIP level of 0 hides the VIP badge entirely. Any other value shows the badge with the
        // number on it.
        if (msg.vip_level == 0)
        {
            Spr_VipLv.gameObject.SetActive(false);
        }
        else
        {
            Spr_VipLv.gameObject.SetActive(true);
            Lbl_VipLv.text = msg.vip_level.ToString();
        }

        // The three sign tests cannot overlap, so exactly one indicator stays on. For example,
        // rank_change -3 shows the down arrow with "3", 5 shows the up arrow with "5", and 0 shows
        // the neutral sprite with no number.
        if (msg.rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        if (msg.rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = msg.rank_change.ToString();
        }
        if (msg.rank_change < 0)
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = (Math.Abs(msg.rank_change)).ToString();
        }
        
        // An icon id from 101 to 199 is looked up in the BaseHeadCircle table, and any other id is
        // looked up as a hero in the Hero table. In both cases the result's icon name, prefixed
        // with "C", becomes the head sprite.
        if (msg.icon > 100 && msg.icon < 200)
        {
            BaseHeadCircleModel baseHeadCircleModel = CTable<int, BaseHeadCircleModel,BaseHeadCircleList>.Find(msg.icon);
            Sp_Head.spriteName = "C" + baseHeadCircleModel.iconName;
        }
        else
        {
            HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(msg.icon);
            Sp_Head.spriteName = "C" + heroModel.icon;
        }
        // Frame sprite name comes from the HeadFrame table entry for head_frame_id. The result is
        // used directly, without a check.
        Spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(msg.head_frame_id).icon_name;
        Lbl_HeroCount.text = msg.hero_count.ToString();
        // NGUI's onClick is assigned with =, not +=, so a reused row keeps only the handler set by
        // its latest fill.
        UIEventListener.Get(HeroCountBgBtn).onClick = MenuHeroCountBgBtn_OnClickHandler;
    }

    /// <summary>
    /// Filler for the player-level board. It writes the same fields as Init, except that it writes
    /// no value-column text and does not store _rankPlayer. Clicking the row requests details under
    /// RANK_PLAYER_LEVEL.
    /// </summary>
    private void UpdateView_Level(IORankPlayer msg, int number, int page)
    {
        id = msg.id;
        switch (number)
        {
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
        Lbl_Ranking.text = (page * 100 + number + 1).ToString();
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
        Lbl_TeamLv.text = msg.level.ToString();
        Lbl_PlayerName.text = msg.name;

        Lbl_UnionName.text = msg.guild_name;
        if (msg.vip_level == 0)
        {
            Spr_VipLv.gameObject.SetActive(false);
        }
        else
        {
            Spr_VipLv.gameObject.SetActive(true);
            Lbl_VipLv.text = msg.vip_level.ToString();
        }

        if (msg.rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        if (msg.rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = msg.rank_change.ToString();
        }
        if (msg.rank_change < 0)
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = (Math.Abs(msg.rank_change)).ToString();
        }
        
        if (msg.icon > 100 && msg.icon < 200)
        {
            BaseHeadCircleModel baseHeadCircleModel = CTable<int, BaseHeadCircleModel,BaseHeadCircleList>.Find(msg.icon);
            Sp_Head.spriteName = "C" + baseHeadCircleModel.iconName;
        }
        else
        {
            HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(msg.icon);
            Sp_Head.spriteName = "C" + heroModel.icon;
        }
        Spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(msg.head_frame_id).icon_name;
        UIEventListener.Get(HeroCountBgBtn).onClick = MenuLevel_OnClickHandler;
    }

    /// <summary>
    /// Filler for the arena-position board. It stores both id and _rankPlayer, because the robot
    /// click handler needs the whole entry. A robot_id of 0 or less marks a real player, whose
    /// display data comes from the message. A positive robot_id marks a robot, whose level, VIP and
    /// head come from the CompetitiveList table instead.
    /// </summary>
    private void UpdateView_ArenaPosition(IORankPlayer msg, int i, int page)
    {
        id = msg.id;
        _rankPlayer = msg;
        int number = i;
        // rankid ignores page. On page 0, the only page UpdateView_Index passes, it equals the
        // displayed rank.
        rankid = number + 1;
        if (_rankPlayer.robot_id <= 0)
        {
            // The arena boards use cup1 to cup3 sprites instead of NO1 to NO3. All other indices
            // hide the medal, as in the other fillers.
            switch (number)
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
            Lbl_Ranking.text = (page * 100 + number + 1).ToString();
            Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
            Lbl_TeamLv.text = msg.level.ToString();
            Lbl_PlayerName.text = msg.name;

            Lbl_UnionName.text = msg.guild_name;
            if (msg.vip_level == 0)
            {
                Spr_VipLv.gameObject.SetActive(false);
            }
            else
            {
                Spr_VipLv.gameObject.SetActive(true);
                Lbl_VipLv.text = msg.vip_level.ToString();
            }

            if (msg.rank_change == 0)
            {
                Spr_RankingDown.gameObject.SetActive(false);
                Spr_RankingUp.gameObject.SetActive(false);
                Spr_RankingUp0.gameObject.SetActive(true);
            }
            if (msg.rank_change > 0)
            {
                Spr_RankingDown.gameObject.SetActive(false);
                Spr_RankingUp0.gameObject.SetActive(false);
                Spr_RankingUp.gameObject.SetActive(true);
                Lbl_RankingUp.text = msg.rank_change.ToString();
            }
            if (msg.rank_change < 0)
            {
                Spr_RankingDown.gameObject.SetActive(true);
                Spr_RankingUp0.gameObject.SetActive(false);
                Spr_RankingUp.gameObject.SetActive(false);
                Lbl_RankingDown.text = (Math.Abs(msg.rank_change)).ToString();
            }

            if (msg.icon > 100 && msg.icon < 200)
            {
                BaseHeadCircleModel baseHeadCircleModel = CTable<int, BaseHeadCircleModel,BaseHeadCircleList>.Find(msg.icon);
                Sp_Head.spriteName = "C" + baseHeadCircleModel.iconName;
            }
            else
            {
                HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(msg.icon);
                Sp_Head.spriteName = "C" + heroModel.icon;
            }
            Spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(msg.head_frame_id).icon_name;
            // Real arena players get the handler that requests details from the server side with
            // RANK_ARENA_POSITION.
            UIEventListener.Get(HeroCountBgBtn).onClick = MenuArenaPlayer_OnClickHandler;
        }
        else
        {
            // Robot branch. The name and rank change still come from the message, but the guild
            // label is not written on this path.
            switch (number)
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
            Lbl_Ranking.text = (page * 100 + number + 1).ToString();
            Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
            Lbl_PlayerName.text = msg.name;
            if (msg.rank_change == 0)
            {
                Spr_RankingDown.gameObject.SetActive(false);
                Spr_RankingUp.gameObject.SetActive(false);
                Spr_RankingUp0.gameObject.SetActive(true);
            }
            if (msg.rank_change > 0)
            {
                Spr_RankingDown.gameObject.SetActive(false);
                Spr_RankingUp0.gameObject.SetActive(false);
                Spr_RankingUp.gameObject.SetActive(true);
                Lbl_RankingUp.text = msg.rank_change.ToString();
            }
            if (msg.rank_change < 0)
            {
                Spr_RankingDown.gameObject.SetActive(true);
                Spr_RankingUp0.gameObject.SetActive(false);
                Spr_RankingUp.gameObject.SetActive(false);
                Lbl_RankingDown.text = (Math.Abs(msg.rank_change)).ToString();
            }
            // The robot's display row is keyed by its 1-based position. For example, the third row
            // (index 2) reads CompetitiveList entry 3 for head icon, VIP level and team level.
            CompetitiveListModel competitiveList = CTable<int, CompetitiveListModel, CompetitiveListList>.Find(rankid);
            Sp_Head.spriteName = "C" + competitiveList.headicon;
            // Robots always get this fixed frame sprite rather than a HeadFrame table lookup.
            Spr_HeadFrame.spriteName = "sy_headicon_1";
            // The robot's VIP badge follows the same zero-hides rule as players, but it uses the
            // table's viplv.
            if (competitiveList.viplv == 0)
            {
                Spr_VipLv.gameObject.SetActive(false);
            }
            else
            {
                Spr_VipLv.gameObject.SetActive(true);
                Lbl_VipLv.text = competitiveList.viplv.ToString();
            }
            Lbl_TeamLv.text = competitiveList.teamlevel.ToString();

            // Robot rows do not publish a detail request. Their handler passes the stored entry to
            // RankCore.
            UIEventListener.Get(HeroCountBgBtn).onClick = MenuArenaRobot_OnClickHandler;
        }
        
    }

     /// <summary>
     /// Filler for the arena-wins board. It uses cup sprites for the top three and shows win_count
     /// in the value column. It sets id but not _rankPlayer.
     /// </summary>
     private void UpdateView_ArenaWin(IORankPlayer msg, int i, int page)
    {
        id = msg.id;
        
        int number = i;
        switch (number)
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
        Lbl_Ranking.text = (page * 100 + number + 1).ToString();
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
        Lbl_TeamLv.text = msg.level.ToString();
        Lbl_PlayerName.text = msg.name;

        Lbl_UnionName.text = msg.guild_name;
        if (msg.vip_level == 0)
        {
            Spr_VipLv.gameObject.SetActive(false);
        }
        else
        {
            Spr_VipLv.gameObject.SetActive(true);
            Lbl_VipLv.text = msg.vip_level.ToString();
        }

        if (msg.rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        if (msg.rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = msg.rank_change.ToString();
        }
        if (msg.rank_change < 0)
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = (Math.Abs(msg.rank_change)).ToString();
        }

        if (msg.icon > 100 && msg.icon < 200)
        {
            BaseHeadCircleModel baseHeadCircleModel = CTable<int, BaseHeadCircleModel,BaseHeadCircleList>.Find(msg.icon);
            Sp_Head.spriteName = "C" + baseHeadCircleModel.iconName;
        }
        else
        {
            HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(msg.icon);
            Sp_Head.spriteName = "C" + heroModel.icon;
        }
        Spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(msg.head_frame_id).icon_name;
        // The value column reuses Lbl_HeroCount for the win count.
        Lbl_HeroCount.text = msg.win_count.ToString();
        UIEventListener.Get(HeroCountBgBtn).onClick = MenuArenaWins_OnClickHandler;
    }

    /// <summary>
    /// Filler for the battle-force board. It uses NO1 to NO3 medals and shows battle_force in the
    /// value column. It sets id but not _rankPlayer.
    /// </summary>
    private void UpdateView_Battle_Force(IORankPlayer msg, int number, int page)
    {
        id = msg.id;
        switch (number)
        {
            case 0:
                Spr_RankingBg.spriteName="NO1";
                break;
            case 1:
                Spr_RankingBg.spriteName="NO2";
                break;
            case 2:
                Spr_RankingBg.spriteName="NO3";
                break;
            default:
                Spr_RankingBg.gameObject.SetActive(false);
                break;
        }
        Lbl_Ranking.text = (page * 100 + number + 1).ToString();
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
        Lbl_TeamLv.text = msg.level.ToString();
        Lbl_PlayerName.text = msg.name;

        Lbl_UnionName.text = msg.guild_name;
        if (msg.vip_level == 0)
        {
            Spr_VipLv.gameObject.SetActive(false);
        }
        else
        {
            Spr_VipLv.gameObject.SetActive(true);
            Lbl_VipLv.text = msg.vip_level.ToString();
        }

        if (msg.rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        if (msg.rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = msg.rank_change.ToString();
        }
        if (msg.rank_change < 0)
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = (Math.Abs(msg.rank_change)).ToString();
        }
        
        if (msg.icon > 100 && msg.icon < 200)
        {
            BaseHeadCircleModel baseHeadCircleModel = CTable<int,BaseHeadCircleModel,BaseHeadCircleList>.Find(msg.icon);
            Sp_Head.spriteName ="C" + baseHeadCircleModel.iconName;
        }
        else
        {
            HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(msg.icon);
            Sp_Head.spriteName ="C" + heroModel.icon;
        }
        Spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(msg.head_frame_id).icon_name;
        // The battle_force value goes into the shared value label.
        Lbl_HeroCount.text = msg.battle_force.ToString();
        UIEventListener.Get(HeroCountBgBtn).onClick = MenuBattle_OnClickHandler;
    }

    /// <summary>
    /// Filler for the hero-count board. It stores _rankPlayer because
    /// MenuHeroCountBgBtn_OnClickHandler copies it into RankCore when the row is clicked.
    /// </summary>
    private void UpdateView_Hero_Count(IORankPlayer msg, int number, int page)
    {
        _rankPlayer = msg;
        id = msg.id;
        switch (number)
        {
            case 0:
                Spr_RankingBg.spriteName="NO1";
                break;
            case 1:
                Spr_RankingBg.spriteName="NO2";
                break;
            case 2:
                Spr_RankingBg.spriteName="NO3";
                break;
            default:
                Spr_RankingBg.gameObject.SetActive(false);
                break;
        }
        Lbl_Ranking.text = (page * 100 + number + 1).ToString();
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
        Lbl_TeamLv.text = msg.level.ToString();
        Lbl_PlayerName.text = msg.name;

        Lbl_UnionName.text = msg.guild_name;
        if (msg.vip_level == 0)
        {
            Spr_VipLv.gameObject.SetActive(false);
        }
        else
        {
            Spr_VipLv.gameObject.SetActive(true);
            Lbl_VipLv.text = msg.vip_level.ToString();
        }

        if (msg.rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        if (msg.rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = msg.rank_change.ToString();
        }
        if (msg.rank_change < 0)
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = (Math.Abs(msg.rank_change)).ToString();
        }
        
        if (msg.icon > 100 && msg.icon < 200)
        {
            BaseHeadCircleModel baseHeadCircleModel = CTable<int, BaseHeadCircleModel,BaseHeadCircleList>.Find(msg.icon);
            Sp_Head.spriteName ="C" + baseHeadCircleModel.iconName;
        }
        else
        {
            HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(msg.icon);
            Sp_Head.spriteName ="C" + heroModel.icon;
        }
        Spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(msg.head_frame_id).icon_name;
        // The hero_count value goes into the shared value label.
        Lbl_HeroCount.text = msg.hero_count.ToString();
        UIEventListener.Get(HeroCountBgBtn).onClick = MenuHeroCountBgBtn_OnClickHandler;
    }

    /// <summary>
    /// Filler for the hero-stars board. It mirrors the hero-count filler, but shows hero_stars and
    /// attaches the hero-stars handler. It stores _rankPlayer for the same reason.
    /// </summary>
    private void UpdateView_Hero_Stars(IORankPlayer msg, int number, int page)
    {
        _rankPlayer = msg;
        id = msg.id;
        switch (number)
        {
            case 0:
                Spr_RankingBg.spriteName="NO1";
                break;
            case 1:
                Spr_RankingBg.spriteName="NO2";
                break;
            case 2:
                Spr_RankingBg.spriteName="NO3";
                break;
            default:
                Spr_RankingBg.gameObject.SetActive(false);
                break;
        }
        Lbl_Ranking.text = (page * 100 + number + 1).ToString();
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
        Lbl_TeamLv.text = msg.level.ToString();
        Lbl_PlayerName.text = msg.name;

        Lbl_UnionName.text = msg.guild_name;
        if (msg.vip_level == 0)
        {
            Spr_VipLv.gameObject.SetActive(false);
        }
        else
        {
            Spr_VipLv.gameObject.SetActive(true);
            Lbl_VipLv.text = msg.vip_level.ToString();
        }

        if (msg.rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        if (msg.rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = msg.rank_change.ToString();
        }
        if (msg.rank_change < 0)
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = (Math.Abs(msg.rank_change)).ToString();
        }
        
        if (msg.icon > 100 && msg.icon < 200)
        {
            BaseHeadCircleModel baseHeadCircleModel = CTable<int, BaseHeadCircleModel,BaseHeadCircleList>.Find(msg.icon);
            Sp_Head.spriteName ="C" + baseHeadCircleModel.iconName;
        }
        else
        {
            HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(msg.icon);
            Sp_Head.spriteName = "C" + heroModel.icon;
        }
        Spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(msg.head_frame_id).icon_name;
        // The hero_stars value goes into the shared value label.
        Lbl_HeroCount.text = msg.hero_stars.ToString();
        UIEventListener.Get(HeroCountBgBtn).onClick = MenuHeroStarBgBtn_OnClickHandler;
    }

    /// <summary>
    /// Builds a C2SPlayerDetail for the level board with the stored id. It publishes the request
    /// through Messenger under the string name of ClientNetEvent.C2SPlayerDetail, so listeners
    /// registered for that name receive it.
    /// </summary>
    public void MenuLevel_OnClickHandler(GameObject go)
    {
        C2SPlayerDetail cd = new C2SPlayerDetail();
        cd.rank_type = IORankType.RANK_PLAYER_LEVEL;
        cd.player_id = id;
        Messenger<C2SPlayerDetail>.Invoke(ClientNetEvent.C2SPlayerDetail.ToString(), cd);
    }

    /// <summary>
    /// Same request as the level handler, but tagged RANK_ARENA_POSITION. Only real arena players
    /// get this handler.
    /// </summary>
    public void MenuArenaPlayer_OnClickHandler(GameObject go)
    {
        C2SPlayerDetail cd = new C2SPlayerDetail();
        cd.rank_type = IORankType.RANK_ARENA_POSITION;
        cd.player_id = id;
        Messenger<C2SPlayerDetail>.Invoke(ClientNetEvent.C2SPlayerDetail.ToString(), cd);
    }

    /// <summary>
    /// Sends nothing. It hands the stored entry to RankCore.SetRobotDetail. _rankPlayer was set by
    /// UpdateView_ArenaPosition in the same fill that attached this handler.
    /// </summary>
    public void MenuArenaRobot_OnClickHandler(GameObject go)
    {
        Singleton<RankCore>.Instance.SetRobotDetail(_rankPlayer);
    }

    /// <summary>
    /// Detail request tagged RANK_ARENA_WIN, using the id stored by UpdateView_ArenaWin.
    /// </summary>
    public void MenuArenaWins_OnClickHandler(GameObject go)
    {
        C2SPlayerDetail cd = new C2SPlayerDetail();
        cd.rank_type = IORankType.RANK_ARENA_WIN;
        cd.player_id = id;
        Messenger<C2SPlayerDetail>.Invoke(ClientNetEvent.C2SPlayerDetail.ToString(), cd);
    }

    /// <summary>
    /// Detail request tagged RANK_BATTLE_FORCE, using the id stored by UpdateView_Battle_Force.
    /// </summary>
    public void MenuBattle_OnClickHandler(GameObject go)
    {
        C2SPlayerDetail cd = new C2SPlayerDetail();
        cd.rank_type = IORankType.RANK_BATTLE_FORCE;
        cd.player_id = id;
        Messenger<C2SPlayerDetail>.Invoke(ClientNetEvent.C2SPlayerDetail.ToString(), cd);
    }

    /// <summary>
    /// Copies the stored entry into RankCore.currentRankCountInfo before publishing the
    /// RANK_HERO_COUNT request. Both Init and UpdateView_Hero_Count set _rankPlayer before
    /// attaching this handler.
    /// </summary>
    public void MenuHeroCountBgBtn_OnClickHandler(GameObject go)
    {
        Singleton<RankCore>.Instance.currentRankCountInfo = _rankPlayer;
        C2SPlayerDetail cd = new C2SPlayerDetail();
        cd.rank_type = IORankType.RANK_HERO_COUNT;
        cd.player_id = id;
        Messenger<C2SPlayerDetail>.Invoke(ClientNetEvent.C2SPlayerDetail.ToString(), cd);
    }

    /// <summary>
    /// Same as the hero-count handler, but tagged RANK_HERO_STARS. It relies on
    /// UpdateView_Hero_Stars having stored _rankPlayer.
    /// </summary>
    public void MenuHeroStarBgBtn_OnClickHandler(GameObject go)
    {
        Singleton<RankCore>.Instance.currentRankCountInfo = _rankPlayer;
        C2SPlayerDetail cd = new C2SPlayerDetail();
        cd.rank_type = IORankType.RANK_HERO_STARS;
        cd.player_id = id;
        Messenger<C2SPlayerDetail>.Invoke(ClientNetEvent.C2SPlayerDetail.ToString(), cd);
    }
}
