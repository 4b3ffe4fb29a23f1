/*
 * Fills one hero-count leaderboard row from a ranked player record and lets a click on its
 * background request that player's details. Init must run first: it keeps the record and id the
 * click handler reads, fills every label, badge and icon, then wires the click. The handler stores
 * the record and guild name in the shared RankCore singleton and sends a C2SPlayerDetail request.
 */
using System;
using UnityEngine;
using game.module.question;

public class InfoHeroCountRank : MonoBehaviour {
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
    public UILabel Lbl_HeroCount;
    public GameObject HeroCountBgBtn;

    /// <summary>
    /// Holds the same record as _msg; handed to RankCore as the current entry on click.
    /// </summary>
    private IORankPlayer _rankPlayer;
    public IORankPlayer _msg;

    public InfoHeroCountRank()
    {

    }

    public void Init(IORankPlayer msg, int number, int page)
    {
        _msg = msg;
        _rankPlayer = msg;
        id = msg.id;

        // number is the zero-based slot on the page: slots 0 to 2 get the NO1 to NO3 medal sprite,
        // any other slot hides the medal.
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
        // Assumes 100 rows per page, e.g. page 2, slot 4 shows 205.
        Lbl_Ranking.text = (page * 100 + number + 1).ToString();
        Lbl_RankingDi.text = (page * 100 + number + 1).ToString();
        Lbl_TeamLv.text = msg.level.ToString();
        Lbl_PlayerName.text = msg.name;
        // An empty guild name leaves the label's text as it was.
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

        // Only one change marker stays active; a negative change shows its magnitude, so -3
        // displays as 3.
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

        // Ids 101 to 199 come from the head-circle table; anything else, including 100 and 200, is
        // looked up as a hero id.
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
        Lbl_HeroCount.text = msg.hero_count.ToString();

        // Assignment replaces any earlier handler, so a repeated Init does not stack clicks.
        UIEventListener.Get(HeroCountBgBtn).onClick = MenuHeroCountBgBtn_OnClickHandler;
    }

    public void MenuHeroCountBgBtn_OnClickHandler(GameObject go)
    {
        Singleton<RankCore>.Instance.currentRankCountInfo = _rankPlayer;
        C2SPlayerDetail msg = new C2SPlayerDetail();
        msg.rank_type = IORankType.RANK_HERO_COUNT;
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
