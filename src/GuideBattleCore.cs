/*
 * Starts a guide battle: it passes its two lists to BattleCore, resets the current hero number,
 * and creates the scene from a fixed id.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideBattleCore : Singleton<GuideBattleCore>
{

	List<HeroCore> playerlist;
	List<HeroCore> monsterList;
	string GuideScene = "Scene50";
	private string playerListStr = string.Empty;
	private string monsterListStr = string.Empty;
	
	public GuideBattleCore()
	{
		Debug.Log("Init GuideBattleCore");
	}
	
	public void Init()
	{
		Singleton<BattleCore>.Instance.SetMonster(playerlist);
		Singleton<BattleCore>.Instance.SetPlayer(monsterList);
		Singleton<BattleCore>.Instance.currentNumber = 0;
		Singleton<SceneManager>.Instance.Create(800001);
	}
}
