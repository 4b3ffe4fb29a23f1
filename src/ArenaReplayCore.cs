/*
 * Sets up a replay battle. Init empties both hero lists and passes them to CRepalyManager.SetHero.
 * It then gives the same list instances to BattleCore, the resource loader and scene creation, so
 * whatever SetHero puts in them is what the replay runs with.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;
using game.module.battle;

public class ArenaReplayCore  : Singleton<ArenaReplayCore> 
{
	public List<HeroCore> playerlist = new List<HeroCore>();
	public List<HeroCore> monsterList = new List<HeroCore>();
	
	string GuideScene = "Scene50";
	public int place;
	public int rank;
	public int robot_id;
	
	int[] playerListInt = new int[]{400001,400002,400003,400004,400005};
	int[] monsterListInt = new int[]{400001,400002,400003,400004,400005};
	
	public ArenaReplayCore()
	{
		Debug.Log ("Init BattleGuideCore");
	}
	
	public void Init()
	{
		// Clearing first keeps heroes from a previous replay out of the new one.
		playerlist.Clear ();
		monsterList.Clear ();
		Singleton<CRepalyManager>.Instance.SetHero(playerlist,monsterList);
		Singleton<BattleCore>.Instance.SetMonster(monsterList);
		Singleton<BattleCore>.Instance.SetPlayer(playerlist);
		Singleton<BattleCore>.Instance.currentNumber = 0;
		//加载战斗英雄资源
		Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(playerlist);
		Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(monsterList);
		Singleton<SceneManager>.Instance.Create(500000);
	}

}
