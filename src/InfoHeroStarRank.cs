/*
 * Fills one hero-stars leaderboard row from a ranked player record and turns its background into a
 * button that asks for that player's details. Init has to run before any click, since it stores
 * the record and id the handler uses; it then sets rank, medal, level, name, guild, VIP badge,
 * rank-change marker, head icon and star total. Clicking copies the record and guild name into the
 * shared RankCore singleton and sends a C2SPlayerDetail request tagged RANK_HERO_STARS.
 */
using System;
using UnityEngine;
using game.module.question;

public class InfoHeroStarRank : MonoBehaviour {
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
    public UILabel Lbl_HeroStar;
    public  GameObject HeroStarBgBtn;

    /// <summary>
    /// Kept for the click handler, which makes it RankCore's current rank entry; same reference as
    /// _msg.
    /// </summary>
    public IORankPlayer ioRankPlayerHeroStar;
    public IORankPlayer _msg;

    public void Init(IORankPlayer msg, int number, int page)
    {
        _msg = msg;
        ioRankPlayerHeroStar = msg;
        id = msg.id;

        // Slots 0 to 2 on the page get a medal sprite; later slots hide the medal object.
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
        // Global rank from 100 rows per page: page 0, slot 0 shows 1; page 1, slot 9 shows 110.
        Lbl_Ranking.text = (page * 100 + number + 1).ToString();
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
        Lbl_TeamLv.text = msg.level.ToString();
        Lbl_PlayerName.text = msg.name;
        if (msg.guild_name != string.Empty)
        {
            Lbl_UnionName.text = "[" + msg.guild_name + "]";
        }
        // VIP level 0 hides the badge; any other level shows it with the number.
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

        // Bounds are exclusive: 150 uses the head-circle table, 100 or 200 the hero table.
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
        Lbl_HeroStar.text = msg.hero_stars.ToString();

        UIEventListener.Get(HeroStarBgBtn).onClick = MenuHeroStarBgBtn_OnClickHandler;
    }

    public void MenuHeroStarBgBtn_OnClickHandler(GameObject go)
    {
        // The record is stored first, so RankCore already holds it when the request is sent.
        Singleton<RankCore>.Instance.currentRankCountInfo = ioRankPlayerHeroStar;

        C2SPlayerDetail msg = new C2SPlayerDetail();
        msg.rank_type = IORankType.RANK_HERO_STARS;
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
