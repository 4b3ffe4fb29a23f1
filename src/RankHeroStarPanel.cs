/*
 * Shows the hero-star leaderboard. Each enable calls Init, which reads rankHeroStarList and the
 * shared rank response from RankCore. Init fills in the player's name, level, rank and change
 * indicator, then clones one row per entry into the grid. Rows are tracked in _GridList so
 * ClearGridList can destroy them first on every rebuild. Its two buttons send first-page
 * hero-count or hero-star requests through Messenger.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RankHeroStarPanel : MonoBehaviour 
{
	public UIPanel      heroStarScroll;
	public UILabel      Lbl_RankingUp;
	public UISprite     Spr_RankingUp;
	public UISprite     Spr_RankingUp0;
	public UISprite     Spr_RankingDown;
	public UILabel      Lbl_RankingDown;
	public UILabel      Lbl_MyselfRanking;
	public UILabel      Lbl_MyselfName;
	public UILabel      Lbl_MyselfLevel;
	public GameObject   Btn_HeroCount;
	public GameObject   Btn_HeroStar;
	public UIGrid       grid;
	
	public GameObject   rankHeroStarInfo;
	
	private List<GameObject> _GridList = new List<GameObject>();
	
	void Start () 
	{
		UIEventListener.Get(Btn_HeroCount).onClick = HeroCount_OnClickHandler;
		UIEventListener.Get(Btn_HeroStar).onClick  = HeroStar_OnClickHandler;
	}
	
	void OnEnable()
	{
		// Rebuilds on every enable from the data RankCore holds at that time.
		Init();
	}
	
	public void Init() 
	{
		// Resets position and clip offset together so the scroll view starts at the top.
		heroStarScroll.transform.localPosition = new Vector3(-22f, 138f, 0f); 
		heroStarScroll.clipOffset = new Vector2(0, 0);
		
		// Old rows are removed before the new ones are built.
		ClearGridList();
		List<game.module.question.IORankPlayer> ranklist    = Singleton<RankCore>.Instance.rankHeroStarList;
		game.module.question.S2CRank s2c                    = Singleton<RankCore>.Instance.s2cRank;
		
		// 自己的信息
		Lbl_MyselfName.text     = NetData.mPlayerData.mName;
		Lbl_MyselfLevel.text    = NetData.mPlayerData.mLevel.ToString();
		Lbl_MyselfRanking.text  = s2c.my_rank.ToString();
		
		// For example, 1 shows the up sprite with "1", -4 shows the down sprite with "4", and 0
		// shows only the neutral sprite.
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
		
		// Every entry gets a row; no limit is applied.
		for (int i = 0; i < ranklist.Count; i++)
		{
			GameObject info = Instantiate(rankHeroStarInfo) as GameObject;
			info.transform.parent = grid.transform;
			info.SetActive(true);
			// The clone keeps its world scale when reparented, so the local scale is reset to one.
			info.transform.localScale = Vector3.one;
			
			game.module.question.IORankPlayer rank = ranklist[i];
			int page = s2c.page;
			
			InfoHeroStarRank heroStarInfo = info.GetComponent<InfoHeroStarRank>();
			// Row index i and the response page go to the row.
			heroStarInfo.Init(rank, i, page);
			_GridList.Add(info);
		}
		
		grid.Reposition();
	}
	
	// 清除
	public void ClearGridList()
	{
		// Destroys every tracked row, then empties the list so the next Init starts from zero.
		for (int i = 0; i < _GridList.Count; i++)
		{
			NGUITools.Destroy(_GridList[i]);
		}
		
		_GridList.Clear();
	}
	
	// 英雄个数按钮点击
	public void HeroCount_OnClickHandler(GameObject Go) 
	{
		game.module.question. C2SRank c2c = new game.module.question. C2SRank();
		c2c.rank_type = game.module.question.IORankType.RANK_HERO_COUNT;
		// Page 0 requests the first page of the hero-count ranking.
		c2c.page = 0;
		
		Messenger<game.module.question. C2SRank>.Invoke(ClientNetEvent.C2SRank.ToString(), c2c);    
		
	}
	
	// 英雄星级按钮点击
	public void HeroStar_OnClickHandler(GameObject Go)               
	{
		game.module.question. C2SRank c2c = new game.module.question. C2SRank();
		c2c.rank_type = game.module.question.IORankType.RANK_HERO_STARS;
		// Page 0 requests the first page of the star ranking.
		c2c.page = 0;
		
		Messenger<game.module.question. C2SRank>.Invoke(ClientNetEvent.C2SRank.ToString(), c2c);    
		
	}
	
	void OnDisable()
	{
		
	}
	
	void Update () 
	{
		
	}
}
