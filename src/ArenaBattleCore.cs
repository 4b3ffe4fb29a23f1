/*
 * Prepares an arena fight. StartBattle clones the selected heroes into playerlist and sends the
 * start request. InitMonster builds the enemy side from server hero data and sums the rune
 * bonuses. Init then hands both lists to the battle, resource, replay and scene singletons. Init
 * uses whatever the two lists hold when it runs, so they must be filled first. The place, rank,
 * robot_id, isRevence and target_playerId fields must hold the chosen target before StartBattle,
 * which copies them into the request.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;
using game.module.battle;

public class ArenaBattleCore:Singleton<ArenaBattleCore>
{
	public List<HeroCore> playerlist = new List<HeroCore>();
	public List<HeroCore> monsterList = new List<HeroCore>();
	
	string GuideScene = "Scene50";
	
	int[] monsterListInt = new int[]{400001,400002,400003,400004,400005};
	
	public int place;
	
	public int rank;
	
	public int robot_id;
	
	public bool isRevence;
	
	public int target_playerId;

	
	public ArenaBattleCore()
	{
		Debug.Log ("Init BattleGuideCore");
	}
	
	public void Init()
	{
		
		Singleton<BattleCore>.Instance.SetMonster(monsterList);
		Singleton<BattleCore>.Instance.SetPlayer(playerlist);
		// Restarts BattleCore's currentNumber at zero for this fight.
		Singleton<BattleCore>.Instance.currentNumber = 0;
		//加载战斗英雄资源
		Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(playerlist);
		Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(monsterList);
		Singleton<CRepalyManager>.Instance.Record(playerlist,monsterList );
		Singleton<SceneManager>.Instance.Create(500000);
	}
	
	public void StartBattle()
	{
		// Both lists are cleared first, so a repeated call starts from the current selection only.
		playerlist.Clear();
		Singleton<ArenaCore>.instance.AttackHeroListId.Clear();
		for(int i=0;i<Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count;i++)
		{

			HeroCore helpHero = Singleton<PlayerCore>.Instance.CloneHero(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i]);	
			playerlist.Add(helpHero);
			Singleton<ArenaCore>.instance.AttackHeroListId.Add(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i]);
		}
		// With no heroes selected, a tip is shown and no request is sent.
		if(playerlist.Count == 0){
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_17"));
			return;
		}
		C2SArenaStartBattle req = new C2SArenaStartBattle();
		for(int j=0;j<Singleton<ArenaCore>.Instance.AttackHeroListId.Count;j++)
		{
			req.selected_hero.Add(Singleton<ArenaCore>.Instance.AttackHeroListId[j]);
		}
		// A normal challenge identifies the target by rank, robot id and slot; a revenge names the
		// player id instead.
		if(!isRevence)
		{
			req.is_revenge=false;
			req.target_rank = rank;
			req.robot_id = robot_id;
			req.enemy_index = place;
		}
		else
		{
			req.is_revenge=true;
			req.target_playerId = target_playerId;
		}
		
		Messenger<game.module.battle.C2SArenaStartBattle>.Invoke(ClientNetEvent.C2SArenaStartBattle.ToString(),req);
	}
	
	public void InitMonster(List<IOHeroSimpleInfo> objmonsterInfo)
	{
		monsterList.Clear();
		for(int i=0;i<objmonsterInfo.Count;i++)
		{
			HeroCore mCore = new HeroCore(objmonsterInfo[i].template_id,objmonsterInfo[i].level,objmonsterInfo[i].star_count,objmonsterInfo[i].advance_grade,-1,-1,objmonsterInfo[i].equip_info, objmonsterInfo[i].skill_level, false, false);
			mCore.mRuneAttributes.Clear();
			// Rune bonuses are summed per attribute key: two runes that each yield key 3 with
			// value 10 leave mRuneAttributes[3] at 20. An item's function string is split on '-',
			// and GetAttributeAddition turns each part into one key/value pair.
			if(objmonsterInfo[i].rune_info.Count > 0)//符文
			{
				ItemsModel itemM;
				int _value = 0;int _key = 0;
				for(int j=0;j<objmonsterInfo[i].rune_info.Count;j++)
				{
					itemM = CTable<int, ItemsModel, ItemsList>.Find(objmonsterInfo[i].rune_info[j]);
					string _str = itemM.function;
					string[] _strsArr = _str.Split(new char[] { '-' });		
					for (int m = 0; m < _strsArr.Length; m++) 
					{
						mCore.GetAttributeAddition(itemM,_strsArr[m],out _value,out _key);
						if(mCore.mRuneAttributes.ContainsKey(_key))
						{
							mCore.mRuneAttributes[_key] += _value;
						}else{
							mCore.mRuneAttributes.Add(_key,_value);
						}
					}
				}
			}
			monsterList.Add(mCore);
		}
	}
	
	public void SendEndBattle(bool isWin)
	{
		BattleResultPanel.Instance.Show(BattleType.Arena, 
            BattleResultType.Win, playerlist, null,new Callback(Singleton<GameStatus>.Instance.OnExit));
		
	}
}
