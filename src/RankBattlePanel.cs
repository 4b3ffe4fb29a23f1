/*
 * Shows the battle-force leaderboard and wires no buttons of its own. Each enable calls Init,
 * which reads rankBattleForceList and the shared rank response from RankCore. Init sets the
 * player's name, level, rank and change indicator, then builds one row per entry in the grid. Rows
 * are kept in _GridList so ClearGridList can destroy them before a rebuild. Init also logs the
 * real time before and after building the rows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RankBattlePanel : MonoBehaviour 
{
    public UIPanel fightingScroll;
    public UILabel Lbl_RankingUp;
    public UISprite Spr_RankingUp;
    public UISprite Spr_RankingUp0;
    public UISprite Spr_RankingDown;
    public UILabel Lbl_RankingDown;
    public UILabel Lbl_MyselfRanking;
    public UILabel Lbl_MyselfName;
    public UILabel Lbl_MyselfLevel;
    public UIGrid grid;

    public GameObject RankBattleInfo;

    private List<GameObject> _GridList = new List<GameObject>();

    void Start () 
    {
		
	}
	
	void OnEnable()
    {
        // Rebuilds on each enable from the data RankCore holds at that time.
        Init();
    }

    public void Init() 
    {
        // Resets the position and clip offset together so the scroll starts at the top.
        fightingScroll.transform.localPosition = new Vector3(-22f, 138f, 0f); 
        fightingScroll.clipOffset = new Vector2(0, 0);

        ClearGridList();
        List<game.module.question.IORankPlayer> ranklist = Singleton<RankCore>.Instance.rankBattleForceList;
        game.module.question.S2CRank s2c = Singleton<RankCore>.Instance.s2cRank;

        // 自己的信息
        Lbl_MyselfName.text     = NetData.mPlayerData.mName;
        Lbl_MyselfLevel.text    = NetData.mPlayerData.mLevel.ToString();
        Lbl_MyselfRanking.text  = s2c.my_rank.ToString();

        // Zero shows only the neutral sprite; for example, 6 shows the up sprite with "6", and -6
        // shows the down sprite with "6" via Math.Abs.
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

        // The time spent building rows is the difference between this log and the "End:" log
        // below.
        Debug.Log(Time.realtimeSinceStartup);
        // Every entry gets a row; an empty list builds none but still repositions the grid.
        for (int i = 0; i < ranklist.Count; i++)
        {
            
            GameObject info = Instantiate(RankBattleInfo) as GameObject;

            info.transform.parent = grid.transform;
            info.SetActive(true);
            // Because parent was set with the world scale kept, the local scale is reset to one.
            info.transform.localScale = Vector3.one;

            game.module.question.IORankPlayer rank = ranklist[i];
            int page = s2c.page;
                
            InfoBattleRank playerInfo = info.GetComponent<InfoBattleRank>();
            // Passes the list index and the response page to the row.
            playerInfo.Init(rank, i, page);

            _GridList.Add(info);
        }

        Debug.Log("End:" + Time.realtimeSinceStartup);
        grid.Reposition();
    }

    // 清除
    public void ClearGridList()
    {
        // Destroys only the rows tracked in _GridList, then empties the list so a later clear
        // doesn't touch destroyed objects.
        for (int i = 0; i < _GridList.Count; i++)
        {
            NGUITools.Destroy(_GridList[i]);
        }

        _GridList.Clear();
    }

	void Update () 
	{
	    
	}
}
