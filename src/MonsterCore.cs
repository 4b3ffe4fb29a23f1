/*
 * Turns id strings from config into enemy and hero data for battles. A battles string is a list of
 * battle-monster ids; each one is looked up and expanded into its monster ids, giving one inner
 * list per wave. GetMonsters and GetRobotList create HeroCore objects through InitMonsterData,
 * while GetHeroList creates them from hero ids and caps the result at five.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MonsterCore : Singleton<MonsterCore>
{
	public MonsterCore()
	{
	}
	public List<List<int>> GetMonsterInfo(string battlesStr)
	{
		List<List<int>> list = new List<List<int>>();
		List<int> list2 = CFTools.AddIntList(battlesStr);
		if (list2 != null)
		{
			for (int i = 0; i < list2.Count; i++)
			{
				BattleMonsterModel battleMonsterModel = CTable<int, BattleMonsterModel, BattleMonsterList>.Find(list2[i]);
				List<int> item = CFTools.AddIntList(battleMonsterModel.monster);
				list.Add(item);
			}
		}
		return list;
	}
	public List<List<HeroCore>> GetMonsters(string battlesStr)
	{
		List<List<HeroCore>> list = new List<List<HeroCore>>();
		List<int> list2 = CFTools.AddIntList(battlesStr);
		if (list2 != null)
		{
			for (int i = 0; i < list2.Count; i++)
			{
				BattleMonsterModel battleMonsterModel = CTable<int, BattleMonsterModel, BattleMonsterList>.Find(list2[i]);
				List<int> list3 = CFTools.AddIntList(battleMonsterModel.monster);
				// A wave with no monsters is left out, so the outer list can have fewer entries
				// than the battles string has ids.
				if (list3.Count > 0)
				{
					List<HeroCore> list4 = new List<HeroCore>();
					for (int j = 0; j < list3.Count; j++)
					{
						HeroCore heroCore = new HeroCore();
						heroCore.InitMonsterData(list3[j]);
						list4.Add(heroCore);
					}
					list.Add(list4);
				}
			}
		}
		return list;
	}
	public List<HeroCore> GetRobotList(string RobotStr)
	{
		List<int> list = CFTools.AddIntList(RobotStr);
		List<HeroCore> list2 = new List<HeroCore>();
		if (list.Count > 0)
		{
			for (int i = 0; i < list.Count; i++)
			{
				HeroCore heroCore = new HeroCore();
				heroCore.InitMonsterData(list[i]);
				list2.Add(heroCore);
			}
		}
		return list2;
	}
	public List<HeroCore> GetHeroList(string heroStr)
	{
		List<HeroCore> list = new List<HeroCore>();
		List<int> list2 = CFTools.AddIntList(heroStr);
		// Surplus over five heroes; e.g. seven ids give num = 2, so two randomly chosen ids are
		// dropped and five remain.
		int num = list2.Count - 5;
		if (num > 0)
		{
			for (int i = 0; i < num; i++)
			{
				int index = UnityEngine.Random.Range(0, list2.Count);
				list2.RemoveAt(index);
			}
		}
		if (list2.Count > 0)
		{
			for (int j = 0; j < list2.Count; j++)
			{
				HeroCore heroCore = new HeroCore(list2[j]);
				list.Add(heroCore);
			}
		}
		return list;
	}
}
