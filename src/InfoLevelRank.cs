/*
 * Fills one player-level leaderboard row from a ranked player record and makes its background
 * clickable to request that player's details. Init stores the record and id, sets rank number,
 * medal, level, name, guild, VIP badge, rank-change marker and head icon, then wires the click.
 * Unlike the hero rows in this document it shows no extra stat and does not set RankCore's current
 * rank entry; its handler only sends a C2SPlayerDetail request tagged RANK_PLAYER_LEVEL and
 * records the guild name.
 */
using System;
using UnityEngine;
using game.module.question;

public class InfoLevelRank : MonoBehaviour {
    public int id; 
    public UILabel Lbl_Ranking;
    public UILabel Lbl_RankingDi;
    public UISprite Spr_RankingBg;
    public UILabel Lbl_TeamLv;
    public UILabel Lbl_PlayerName;
    public UILabel Lbl_UnionName;
    public UISprite Sp_Head;
    public UILabel Lbl_VipLv;
    public UISprite Spr_VipLv;
    public UILabel Lbl_RankingUp;
    public UISprite Spr_RankingUp;
    public UISprite Spr_RankingUp0;
    public UISprite Spr_RankingDown;
    public UILabel Lbl_RankingDown;
    public GameObject levelBgBtn;
    /// <summary>
    /// Set by Init and read by the click handler for the guild name, so Init must run before any
    /// click.
    /// </summary>
    public IORankPlayer _msg;

    public void Init(IORankPlayer msg, int number, int page)
    {
        _msg = msg;
        id = msg.id;

        // Medal sprite only for the top three slots on a page; others hide the medal.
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
        // Page size of 100 is built in: page 3, slot 0 shows 301.
        Lbl_Ranking.text = (page*100 + number + 1).ToString();
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
        Lbl_TeamLv.text = msg.level.ToString();
        Lbl_PlayerName.text = msg.name;
        if (msg.guild_name != string.Empty)
        {
            Lbl_UnionName.text = "[" + msg.guild_name + "]";
        }
        if (msg.vip_level == 0)
        {
            Spr_VipLv.gameObject.SetActive(false); 
        }
        else
        {
            Spr_VipLv.gameObject.SetActive(true);
            Lbl_VipLv.text = msg.vip_level.ToString();
        }

        // Zero change shows the neutral marker; otherwise the up or down arrow shows the size of
        // the move.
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
            Lbl_RankingDown.text = Math.Abs(msg.rank_change).ToString();
        }

        // Only ids strictly between 100 and 200 are head-circle icons; every other id is read as a
        // hero id.
        if (msg.icon > 100 && msg.icon < 200)
        {
            BaseHeadCircleModel baseHeadCircleModel = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(msg.icon);
            Sp_Head.spriteName = baseHeadCircleModel.iconName;
        }
        else
        {
            HeroModel heroCaptainModel = CTable<int, HeroModel, HeroList>.Find(msg.icon);
            Sp_Head.spriteName = heroCaptainModel.icon;
        }

        UIEventListener.Get(levelBgBtn).onClick = MenuLevel_OnClickHandler;
    }

    public void MenuLevel_OnClickHandler(GameObject go)
    {
        C2SPlayerDetail msg = new C2SPlayerDetail();
        msg.rank_type = IORankType.RANK_PLAYER_LEVEL;
        msg.player_id = id;
        Messenger<C2SPlayerDetail>.Invoke(ClientNetEvent.C2SPlayerDetail.ToString(), msg);

        Singleton<RankCore>.Instance.unionName = _msg.guild_name;
    }

    void Start()
    {
    }

    void Update()
    {

    }
}
