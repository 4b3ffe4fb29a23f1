/*
 * Shows the arena attack (wins) leaderboard whenever the panel is enabled. OnEnable calls Init,
 * which reads rankArenaWinList and the shared rank response from RankCore. Init fills in the
 * player's name, level, rank and change indicator, then clones one row per entry into the grid.
 * Created rows are tracked in _GridList, and ClearGridList destroys them before each refill. Two
 * buttons broadcast first-page requests for the defence or attack ranking through Messenger.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RankArenaWinsPanel : MonoBehaviour 
{
	public UIPanel 		arenaWinScroll;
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

	public GameObject	rankArenaWinsInfo;

	private List<GameObject> _GridList = new List<GameObject>();
	
	void Start () 
	{
		UIEventListener.Get(Btn_ArenaPosition).onClick = ArenaPosition_OnClickHandler;
		UIEventListener.Get(Btn_ArenaWin).onClick      = ArenaWin_OnClickHandler;
	}
	
	void OnEnable()
	{
		// Refills on every enable, so the panel shows whatever RankCore holds at that moment.
		Init();
	}
	
	public void Init()  								
	{

        // Panel position and clip offset are reset as a pair to scroll the list back to the top.
        arenaWinScroll.transform.localPosition = new Vector3(-22f, 138f, 0f); 
        arenaWinScroll.clipOffset = new Vector2(0, 0);

		ClearGridList();
		List<game.module.question.IORankPlayer> ranklist = Singleton<RankCore>.Instance.rankArenaWinList;
		game.module.question.S2CRank s2c = Singleton<RankCore>.Instance.s2cRank;

		// 自己的信息
		Lbl_MyselfName.text		= NetData.mPlayerData.mName;
		Lbl_MyselfLevel.text	= NetData.mPlayerData.mLevel.ToString();
		Lbl_MyselfRanking.text	= s2c.my_rank.ToString();

		// For example, a change of 2 shows the up sprite with "2", -5 shows the down sprite with
		// "5", and 0 shows only the neutral sprite.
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

		// No cap on the rows here: every entry gets one, and an empty list leaves the grid empty.
		for (int i = 0; i < ranklist.Count; i++)
		{
			GameObject info = Instantiate(rankArenaWinsInfo) as GameObject;
			info.transform.parent = grid.transform;
			info.SetActive(true);
			// Reparenting keeps the world scale, so the local scale is reset to one.
			info.transform.localScale = Vector3.one;

			game.module.question.IORankPlayer rank = ranklist[i];
			int page = s2c.page;

			InfoArenaWinsRank arenaWinInfo = info.GetComponent<InfoArenaWinsRank>();
			// The row gets its list index and the page of the shared response.
			arenaWinInfo.Init(rank, i, page);
			_GridList.Add(info);
		}

		grid.Reposition();
	}

	public void ClearGridList()
	{
		for (int i = 0; i < _GridList.Count; i++)
		{
			NGUITools.Destroy(_GridList[i]);
		}
		
		_GridList.Clear();
	}

	// 竞技场防守请求
	public void ArenaPosition_OnClickHandler(GameObject Go) 
	{
		game.module.question.C2SRank c2c = new game.module.question.C2SRank();
		// Page 0 asks for the first page of the defence ranking; the result shows only when Init
		// runs again.
		c2c.rank_type = game.module.question.IORankType.RANK_ARENA_POSITION;
		c2c.page	  = 0;
		
		Messenger<game.module.question.C2SRank>.Invoke(ClientNetEvent.C2SRank.ToString(), c2c);    	
	}

	// 竞技场进攻请求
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
