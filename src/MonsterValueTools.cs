/*
 * Converts monster table rows into HeroCore battle units. The int overload looks up the
 * MonsterModel and delegates to the model overload, which sets identity, level, star and quality.
 * It then builds the attribute dictionary through AddAttr and attaches skills. Experience is
 * zeroed, so monsters carry no level progress.
 */
using System;
using System.Collections.Generic;
public class MonsterValueTools : Singleton<MonsterValueTools>
{
	public MonsterValueTools()
	{
	}
	/// <summary>
	/// Fills a HeroCore from a monster row: base fields, an attribute dictionary, and skills.
	/// Attributes come straight from the row, and HpMax starts equal to Hp. The finished dictionary
	/// becomes attribute and is also passed through DictionaryHelper.Copy into original_attrribute.
	/// </summary>
	public void MonsterAtrribute(HeroCore heroCore, MonsterModel monsterModel)
	{
		heroCore.heroModel = CTable<int, HeroModel, HeroList>.Find(monsterModel.hero);
		Singleton<ImmunityManager>.Instance.InitMonster(heroCore, monsterModel);
		heroCore.mTemplate_id = monsterModel.hero;
		heroCore.mLevel = monsterModel.lv;
		heroCore.mExp = 0;
		heroCore.mExpMax = 0;
		heroCore.mStar = monsterModel.star;
		heroCore.mQuality = monsterModel.quality;
		// Priority adds the monster's position to the hero's priority; e.g. hero priority 10 and
		// position 2 give 12.
		heroCore.mPriority = heroCore.heroModel.priority + monsterModel.position;
		Dictionary<AttributeType, float> dictionary = new Dictionary<AttributeType, float>();
		MonsterValueTools.AddAttr(dictionary, AttributeType.Power, (float)monsterModel.power);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Intelligence, (float)monsterModel.intelligence);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Agile, (float)monsterModel.agile);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Hp, (float)monsterModel.hp);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Attack, (float)monsterModel.attack);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Magic, (float)monsterModel.magic);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Armor, (float)monsterModel.armor);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Resistance, (float)monsterModel.resistance);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Physicalcrit, (float)monsterModel.physicalcrit);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Magiccrit, (float)monsterModel.magiccrit);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Hp_recovery, (float)monsterModel.hp_recovery);
		MonsterValueTools.AddAttr(dictionary, AttributeType.En_recovery, (float)monsterModel.en_recovery);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Ar_penetration, (float)monsterModel.ar_penetration);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Re_penetration, (float)monsterModel.re_penetration);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Hit, (float)monsterModel.hit);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Dodge, (float)monsterModel.dodge);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Blood, (float)monsterModel.blood);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Treatment, (float)monsterModel.treatment);
		MonsterValueTools.AddAttr(dictionary, AttributeType.En_reduce, (float)monsterModel.en_reduce);
		// Reads Hp, which was added just above, so this line must stay after the Hp entry.
		MonsterValueTools.AddAttr(dictionary, AttributeType.HpMax, dictionary[AttributeType.Hp]);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Energy, 0f);
		MonsterValueTools.AddAttr(dictionary, AttributeType.AttackSpeed, (float)heroCore.heroModel.interval);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Additional_Hp, 0f);
		// Skills come from the monster row, written onto heroModel before the list is read from it
		// below.
		heroCore.heroModel.skilllist = monsterModel.skilllist;
		heroCore.monsterType = (MonsterType)monsterModel.type;
		List<string> list = CFTools.GetList(heroCore.heroModel.skilllist);
		List<int> list2 = CFTools.AddIntList(monsterModel.skilllv);
		// Skill ids and levels are paired by index; an id with no matching level is skipped, so
		// three ids with two levels give two skills.
		for (int i = 0; i < list.Count; i++)
		{
			if (i < list2.Count)
			{
				SkillInfo skillInfo = new SkillInfo(CTable<string, SkillDataBase, SkillObjectList>.Find(list[i]));
				skillInfo.level = list2[i];
				skillInfo.isLock = false;
				heroCore.skillList.Add(skillInfo);
				int type = 0;
				// Only numeric skill ids are added to mSkill; non-numeric ids still get a
				// SkillInfo in skillList.
				if (int.TryParse(list[i], out type))
				{
					heroCore.mSkill.Add(type, list2[i]);
				}
			}
		}
		MonsterValueTools.AddAttr(dictionary, AttributeType.Reduce_Physical, 0f);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Reduce_Magic, 0f);
		MonsterValueTools.AddAttr(dictionary, AttributeType.Reduce_Magic_Physical, 0f);
		// Every monster gets the same fixed speed, not a value from its row.
		MonsterValueTools.AddAttr(dictionary, AttributeType.Speed, 5.7f);
		heroCore.attribute = dictionary;
		heroCore.original_attrribute = DictionaryHelper.Copy(dictionary);
	}
	public void MonsterAtrribute(HeroCore heroCore, int monsterid)
	{
		MonsterModel monsterModel = CTable<int, MonsterModel, MonsterList>.Find(monsterid);
		this.MonsterAtrribute(heroCore, monsterModel);
	}
	/// <summary>
	/// Adds to an existing entry or creates it, so a second call for the same type adds to the
	/// value instead of failing on a duplicate key.
	/// </summary>
	private static void AddAttr(Dictionary<AttributeType, float> sum, AttributeType atype, float value)
	{
		if (sum.ContainsKey(atype))
		{
			sum[atype] += value;
		}
		else
		{
			sum.Add(atype, value);
		}
	}
}
