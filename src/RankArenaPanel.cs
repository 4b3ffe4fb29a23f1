/*
 * Shows the arena defence leaderboard. Init reads rankArenaPositionList and the shared rank
 * response from the RankCore singleton, then fills in the player's own name, level, rank and
 * rank-change indicator. It then clones up to five rows into the grid. Rows it creates are kept in
 * _GridList so ClearGridList can destroy them before the next fill. Two buttons broadcast
 * first-page rank requests for the defence and attack lists through Messenger. OnEnable is empty,
 * so the list refreshes only when Init is called from outside.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RankArenaPanel : MonoBehaviour 
{
    public UIPanel 		arenaScroll;
    public UILabel 		Lbl_RankingUp;
    public UISprite 	Spr_RankingUp;
    public UISprite 	Spr_RankingUp0;
    public UISprite 	Spr_RankingDown;
    public UILabel 		Lbl_RankingDown;
    public UILabel 		Lbl_MyselfRanking;
    public UILabel 		Lbl_MyselfName;
    public UILabel 		Lbl_MyselfLevel;
    public GameObject 	Btn_ArenaPosition;
    public GameObject 	Btn_ArenaWin;
    public UIGrid 		grid;

    public GameObject	rankArenaInfo;

    /// <summary>
    /// Holds exactly the rows Init created, so ClearGridList can remove them; a row not added here
    /// would survive a refresh.
    /// </summary>
    private List<GameObject> _GridList = new List<GameObject>();

    void Start () 
    {
        // Assigning with = replaces any earlier handler on the listener, so a handler is never
        // attached twice.
        UIEventListener.Get(Btn_ArenaPosition).onClick = ArenaPosition_OnClickHandler;
        UIEventListener.Get(Btn_ArenaWin).onClick      = ArenaWin_OnClickHandler;
    }

    void OnEnable()
    {
    }

    // 竞技场防守排行
    public void Init()  								
    {
        // NGUI scrolling moves the panel and shifts its clip offset together, so both are reset so
        // that the list shows from the top without a misaligned clip area.
        arenaScroll.transform.localPosition = new Vector3(-22f, 138f, 0f); 
        arenaScroll.clipOffset = new Vector2(0, 0);

        // Old rows go first, so repeated calls to Init don't stack rows in the grid.
        ClearGridList();
        List<game.module.question.IORankPlayer> ranklist = Singleton<RankCore>.Instance.rankArenaPositionList;
        game.module.question.S2CRank s2c = Singleton<RankCore>.Instance.s2cRank;

        // 自己的信息
        Lbl_MyselfName.text		= NetData.mPlayerData.mName;
        Lbl_MyselfLevel.text	= NetData.mPlayerData.mLevel.ToString();
        Lbl_MyselfRanking.text	= s2c.my_rank.ToString();

        // The sign picks one of three indicators: a change of 4 shows the up sprite with "4", -3
        // shows the down sprite with "3", and 0 shows only Spr_RankingUp0.
        if (s2c.my_rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        else 
        {
            if (s2c.my_rank_change > 0)
            {
                Spr_RankingDown.gameObject.SetActive(false);
                Spr_RankingUp0.gameObject.SetActive(false);
                Spr_RankingUp.gameObject.SetActive(true);
                Lbl_RankingUp.text = s2c.my_rank_change.ToString();
            }             
            else
            {
                Spr_RankingDown.gameObject.SetActive(true);
                Spr_RankingUp0.gameObject.SetActive(false);
                Spr_RankingUp.gameObject.SetActive(false);
                Lbl_RankingDown.text = Math.Abs(s2c.my_rank_change).ToString();
            }
        }
        
        // Caps the rows at five: a list of 8 builds rows for indices 0 to 4, and an empty list
        // builds none.
        for (int i = 0; i < 5 && i < ranklist.Count; i++)
        {
            GameObject info = Instantiate(rankArenaInfo) as GameObject;
            // Setting parent keeps the world scale, so the local scale is forced back to one
            // afterwards.
            info.transform.parent = grid.transform;
            info.SetActive(true);
            info.transform.localScale = Vector3.one;

            game.module.question.IORankPlayer rank = ranklist[i];
            int page = s2c.page;
            int mRobotId = rank.robot_id;
           
            InfoArenaRank arenaInfo = info.GetComponent<InfoArenaRank>();
            // Each row receives its list index and the page of the shared response.
            arenaInfo.Init(rank, i, page);

            _GridList.Add(info);
        }

        // Lays out the grid once, after every row is added.
        grid.Reposition();
    }

    // 清除
    public void ClearGridList()
    {
        for (int i = 0; i < _GridList.Count; i++)
        {
            NGUITools.Destroy(_GridList[i]);
        }

        _GridList.Clear();
    }

    // 竞技场防守列表请求
    public void ArenaPosition_OnClickHandler(GameObject Go) 
    {
        // Requests page 0 of the defence ranking; this panel reads no reply itself, and new data
        // shows only after Init runs again.
        game.module.question.C2SRank c2c = new game.module.question.C2SRank();
        c2c.rank_type = game.module.question.IORankType.RANK_ARENA_POSITION;
        c2c.page	  = 0;

        Messenger<game.module.question.C2SRank>.Invoke(ClientNetEvent.C2SRank.ToString(), c2c);    

    }

    // 竞技场进攻列表请求
    public void ArenaWin_OnClickHandler(GameObject Go)               
    {
        game.module.question.C2SRank c2c = new game.module.question.C2SRank();
        c2c.rank_type = game.module.question.IORankType.RANK_ARENA_WIN;
        c2c.page	  = 0;

        Messenger<game.module.question.C2SRank>.Invoke(ClientNetEvent.C2SRank.ToString(), c2c);    

    }

	void OnDisable()
    {

    }

    void Update () 
    {

	}
}
