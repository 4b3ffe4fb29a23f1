/*
 * Builds a fixed guide battle with five player heroes and one monster, each created from a
 * hard-coded id through InitMonsterData. Init hands both lists to BattleCore, which sorts them in
 * place, and resets the current hero number. It then creates the scene and camera setting from the
 * same id and queues resource loading for both rosters.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleGuideCore : Singleton<BattleGuideCore>
{

	List<HeroCore> playerlist;
	List<HeroCore> monsterList;
	string GuideScene = "Scene50";
	private int[] playerListInt = { 400001,400002,400003,400004,400005 }; //玩家列表
	private int[] monsterListInt = {400006};	//怪物列表
	public BattleGuideCore()
	{
		Debug.Log("Init BattleGuideCore");
	}
	
	public void Init()
	{
		// Every call builds fresh lists, so calling Init again replaces the rosters BattleCore
		// holds.
		playerlist = new List<HeroCore>();
		for (int i = 0; i < playerListInt.Length; i++)
		{
			HeroCore monsterhero = new HeroCore();
			monsterhero.InitMonsterData(playerListInt[i]);
			playerlist.Add(monsterhero);
		}
		monsterList = new List<HeroCore>();
		for (int i = 0; i < monsterListInt.Length; i++)
		{
			HeroCore monsterhero = new HeroCore();
			monsterhero.InitMonsterData(monsterListInt[i]);
			monsterList.Add(monsterhero);
		}
		
		Singleton<BattleCore>.Instance.SetMonster(monsterList);
		Singleton<BattleCore>.Instance.SetPlayer(playerlist);
		Singleton<BattleCore>.Instance.currentNumber = 0;
		Singleton<SceneManager>.Instance.Create(800001);
		SingletonUnity<CameraBossSetting>.Instance.Set (800001);
		Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(playerlist);
		Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(monsterList);
		
	}

}
