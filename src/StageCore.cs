/*
 * Runs one stage battle. Init must come first: it builds the scene, clones the selected defence
 * heroes, loads the monster waves and drop tables, and queues model resources. Each
 * LoadMonsterList call moves to the next wave, and InitDropMonster uses that wave's index to
 * choose its drop list, so it belongs after the matching LoadMonsterList. EndStage turns the
 * remaining hero count into a star value and reports it to WorldCore.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game.module.question;
public class StageCore : Singleton<StageCore>
{
	public int monstercount;
	public List<List<HeroCore>> StageMonsterList = new List<List<HeroCore>>();
	public StageModel CurrentStageModel;
	public string heroListStr = "1001";
	/// <summary>
	/// Index of the current wave; Init sets it to -1 so the first LoadMonsterList returns wave 0.
	/// </summary>
	private int currentNumber;
	/// <summary>
	/// Count of heroes at stage start, used by EndStage to compare against the count it is given.
	/// </summary>
	private int heroCount;
	private int TreasureCount;
	public Dictionary<int, List<ProtoItemInfoRaw>> stageItemsDic = new Dictionary<int, List<ProtoItemInfoRaw>>();
	public Dictionary<int, List<ProtoItemInfoRaw>> monsterItemsDic = new Dictionary<int, List<ProtoItemInfoRaw>>();
	public List<HeroCore> playerList = new List<HeroCore>();
	public StageCore()
	{
		Debug.Log("Init Stage core");
	}
	public void Init()
	{
		StageInfo stageInfo = Singleton<WorldCore>.Instance.GetStageInfo();
		StageModel stageModel = CTable<int, StageModel, StageList>.Find(stageInfo.id);
		// When the GMTools flag is set, its scene string replaces the stage's own scene.
		if (Singleton<GMTools>.Instance.isTrue)
		{
			Singleton<SceneManager>.Instance.Create(Singleton<GMTools>.Instance.SceneStr);
		}
		else
		{
			Singleton<SceneManager>.Instance.Create(stageModel.scene);
		}
		this.playerList.Clear();
		for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count; i++)
		{
			HeroCore item = Singleton<PlayerCore>.Instance.CloneHero(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i]);
			this.playerList.Add(item);
		}
		Singleton<BattleCore>.Instance.SetPlayer(this.playerList);
		this.heroCount = this.playerList.Count;
		this.SetHud();
		this.currentNumber = -1;
		this.StageMonsterList.Clear();
		this.StageMonsterList = Singleton<MonsterCore>.Instance.GetMonsters(stageModel.battles);
		this.stageItemsDic = Singleton<DropCore>.Instance.GetEachStageDrop(Singleton<WorldCore>.Instance.CurrentRewardItemList);
		SoundManager.Instance.PlayMusic(stageInfo.stageModel.music);
		this.LoadModelBuff();
	}
	/// <summary>
	/// Collects hero model ids from players and all waves, each listed once, and passes them to
	/// ResBuffLoader.LoadBattle.
	/// </summary>
	private void LoadModelBuff()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < this.playerList.Count; i++)
		{
			HeroCore heroCore = this.playerList[i];
			if (!list.Contains(heroCore.heroModel.id))
			{
				list.Add(heroCore.heroModel.id);
			}
		}
		for (int i = 0; i < this.StageMonsterList.Count; i++)
		{
			for (int j = 0; j < this.StageMonsterList[i].Count; j++)
			{
				HeroCore heroCore2 = this.StageMonsterList[i][j];
				ModelModel modelModel = CTable<int, ModelModel, ModelList>.Find(heroCore2.heroModel.prefab);
				if (!list.Contains(heroCore2.heroModel.id))
				{
					list.Add(heroCore2.heroModel.id);
				}
			}
		}
		Singleton<ResBuffLoader>.Instance.LoadBattle(list);
	}
	public void SetHud()
	{
		for (int i = 0; i < this.playerList.Count; i++)
		{
			RefreshSelectionMsg refreshSelectionMsg;
			refreshSelectionMsg.heroId = this.playerList[i].heroModel.id;
			refreshSelectionMsg.isSelect = true;
			Messenger<RefreshSelectionMsg>.Invoke(StageChannel.Get(StageMsg.select_hero), refreshSelectionMsg);
		}
	}
	/// <summary>
	/// Stars fall with the gap between heroCount and count: with five heroes, count 5 gives 3,
	/// count 4 gives 2, and a gap of 3 or more gives 1.
	/// </summary>
	public void EndStage(int count, bool isWin, int quitid = 0)
	{
		int num = this.heroCount - count;
		if (num >= 3)
		{
			num = 1;
		}
		else
		{
			num = 3 - num;
		}
		Debug.Log("Start count:" + num);
		Singleton<WorldCore>.Instance.SendEndBattle(num, isWin, quitid);
	}
	public void InitDropMonster(List<int> heroList)
	{
		if (this.stageItemsDic.ContainsKey(this.currentNumber))
		{
			this.monsterItemsDic = Singleton<DropCore>.Instance.GetMonsterDrop(this.stageItemsDic[this.currentNumber], heroList);
		}
		else
		{
			UnityEngine.Debug.LogError("Lose drop info");
		}
	}
	/// <summary>
	/// No bounds check: calling it more times than there are waves throws out of range.
	/// </summary>
	public List<HeroCore> LoadMonsterList()
	{
		this.currentNumber++;
		return this.StageMonsterList[this.currentNumber];
	}
	/// <summary>
	/// Drops only for a hero that has an avatar and an entry in the current wave's drop table, at
	/// the avatar's position.
	/// </summary>
	public void DropItem(int avatarid)
	{
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(avatarid);
		if (heroCore.avatar != null && this.monsterItemsDic.ContainsKey(heroCore.id))
		{
			Singleton<DropCore>.Instance.Drop(this.monsterItemsDic[heroCore.id], heroCore.avatar.tran.position);
		}
	}
}
