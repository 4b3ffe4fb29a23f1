/*
 * Works out and applies the numeric side of combat: skill damage, heals, shields, buff trigger
 * rolls, energy gain, attribute buffs and debuffs, and hero fight value. HpDamage sends each hit
 * to Magic or Physic. Those two build the raw number from the attacker's stats in DamageData and
 * scale it by skill level and the target's defences. They then pass it through reduction buffs,
 * extra damage, shields and arena modifiers, and report it to StatisticsManager and DamageColor.
 * Most ratios are a stat divided by the BattleRatio table row for a level, capped by an OtherCore
 * limit. Buff effects are looked up per hero id from the shared BuffManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageTools
{
	public DamageTools()
	{
	}

	/// <summary>
	/// Scales value by the target's resistance after the attacker's penetration. Resistance 300
	/// minus penetration 100 is 200; with a table value of 1000 that is 0.2, if the limit is
	/// higher, so 500 becomes 400. Penetration above resistance floors the ratio at 0, which leaves
	/// value unchanged.
	/// </summary>
	public static float Magic_Penetration(float value, Dictionary<AttributeType, float> heroAttr, Dictionary<AttributeType, float> SendHeroAttr, int level)
	{
		float num = (float)heroAttr[AttributeType.Resistance] - (float)SendHeroAttr[AttributeType.Re_penetration];
		// Penetration may exceed the defence stat; without this floor the ratio would turn
		// negative and increase the damage.
		if (num < 0f)
		{
			num = 0f;
		}
		float value2 = num / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(level).value;
		if (value2 > (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.resistance_limit))
		{
			value2 = (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.resistance_limit);
		}
		return value * (1f - value2);
	}

	public static float Physical_Penetration(float value, Dictionary<AttributeType, float> heroAttr, Dictionary<AttributeType, float> SendHeroAttr, int level)
	{
		float num = (float)heroAttr[AttributeType.Armor] - (float)SendHeroAttr[AttributeType.Ar_penetration];
		if (num < 0f)
		{
			num = 0f;
		}
		float value2 = num / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(level).value;
		if (value2 > (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.resistance_limit))
		{
			value2 = (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.resistance_limit);
		}
		return value * (1f - value2);
	}

	/// <summary>
	/// Damage is (Attack + Magic) times the assisted_parameter ratio. It is applied only when that
	/// product is above zero and the target has a living avatar; otherwise the raw product is
	/// returned and nothing changes.
	/// </summary>
	public static float FireDamage(HeroCore hero, DamageData damageData)
	{
		float num = ((float)damageData.attribute[AttributeType.Attack] + (float)damageData.attribute[AttributeType.Magic]) * Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.assisted_parameter);
		if (num > 0f && hero.avatar != null && !hero.avatar.isDead)
		{
			AddEnergy(hero, damageData.heroID, num);
			// Add records the value before shields and attached damage; RealAdd below records the
			// value after them, together with the target's current Hp.
			Singleton<StatisticsManager>.Instance.Add(damageData, num);
			num = DamageTools.ShieldDamage(hero, DetectType.Magic, num);
			num += DamageTools.AttachDamage(damageData.heroID, hero);
			Singleton<StatisticsManager>.Instance.RealAdd(damageData, num, (float)hero.attribute[AttributeType.Hp]);
			hero.ChangeAttribute(AttributeType.Hp, num);
			Singleton<DamageColor>.Instance.Set(AttributeType.Hp, num, hero, false);
		}
		return num;
	}

	/// <summary>
	/// Entry point for a damaging hit. It picks the magic or physical path from
	/// detectModel.detectType and returns 0 for any other type.
	/// </summary>
	public static float HpDamage(HeroCore hero, DamageData damageData)
	{
		// Runs before the immunity checks, so the attacker pays its Hp cost even when the target
		// is immune or the type yields no damage.
		DamageTools.LoseAttackerHp(damageData);
		if (damageData.detectModel.detectType == DetectType.Magic)
		{
			if (Singleton<ImmunityManager>.Instance.IsImmunity(hero.id, AttributeType.Magic, -1))
			{
				return 0f;
			}
			return DamageTools.Magic(hero, damageData);
		}
		else
		{
			if (damageData.detectModel.detectType != DetectType.Physic)
			{
				return 0f;
			}
			if (Singleton<ImmunityManager>.Instance.IsImmunity(hero.id, AttributeType.Attack, -1))
			{
				return 0f;
			}
			return DamageTools.Physic(hero, damageData);
		}
	}

	/// <summary>
	/// Magic path. Base stat is Magic, or Attack when CrossPhysicAndMagic is Physic. Example: Magic
	/// 200, powerRatio 1.5, upgradeRatio 10 with skill_all_value 30, additionalRatio 50 gives 300 +
	/// 300 + 50 = 650. Two enemies at enemycountpercent 0.1 then multiply it by 1.2, giving 780. No
	/// ChangeAttribute on the target's Hp appears here; the final value is returned.
	/// </summary>
	private static float Magic(HeroCore hero, DamageData damageData)
	{
		float num = (float)damageData.attribute[AttributeType.Magic];
		if (damageData.detectModel.CrossPhysicAndMagic == DetectType.Physic)
		{
			num = (float)damageData.attribute[AttributeType.Attack];
		}
		BattleRatioModel battleRatioModel = CTable<int, BattleRatioModel, BattleRatioList>.Find(damageData.detectModel.skillLevel);
		float num2 = (float)damageData.detectModel.skillLevel;
		// An id of 0 is treated as no table row for that skill level, so the raw skill level
		// becomes the scale instead.
		if (battleRatioModel.id != 0)
		{
			num2 = battleRatioModel.skill_all_value;
		}
		float num3 = num * damageData.detectModel.powerRatio + damageData.detectModel.upgradeRatio * num2 + damageData.detectModel.additionalRatio;
		num3 *= 1f + (float)damageData.enemyCount * damageData.detectModel.enemycountpercent;
		if (damageData.detectModel.losehppercent > 0f)
		{
			// Fraction of Hp already lost. HpMax 1000 with Hp 400 gives 0.6, and losehppercent 0.5
			// then multiplies damage by 1.3.
			float num4 = (hero.attribute[AttributeType.HpMax] - hero.attribute[AttributeType.Hp]) / hero.attribute[AttributeType.HpMax];
			num3 *= 1f + num4 * damageData.detectModel.losehppercent;
		}
		float num5 = hero.attribute[AttributeType.Resistance] - damageData.attribute[AttributeType.Re_penetration];
		if (num5 < 0f)
		{
			num5 = 0f;
		}
		float value = num5 / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(damageData.level).value;
		if (value > (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.resistance_limit))
		{
			value = (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.resistance_limit);
		}
		num3 = num3 * (1f - value) * (float)damageData.detectModel.value;
		// Random.Range with int arguments excludes the maximum, so the +1 makes mult_random_max
		// reachable. A min of 2 and max of 3 rolls 2 or 3. The multiplier is also shown above the
		// target's head.
		if (damageData.detectModel.mult_random_max > 1)
		{
			int num6 = UnityEngine.Random.Range(damageData.detectModel.mult_random_min, damageData.detectModel.mult_random_max + 1);
			num3 *= (float)num6;
			string text = Locallanguage.Get("ui_030") + " X " + num6;
			TipManagerFont.Instance.Dequeue(hero.avatar.HeaderPos(), text, Color.red);
		}
		bool flag = false;
		// Crit chance comes from the attacker's Magiccrit divided by the table value for the
		// target's level. A crit doubles damage before the reduction factors.
		if (DamageTools.IsCritMagic(damageData.attribute, hero))
		{
			num3 *= 2f;
			if (damageData.attribute.ContainsKey(AttributeType.Reduce_Magic))
			{
				num3 *= 1f - damageData.attribute[AttributeType.Reduce_Magic];
				num3 *= 1f - damageData.attribute[AttributeType.Reduce_Magic_Physical];
			}
			flag = true;
		}
		else if (damageData.attribute.ContainsKey(AttributeType.Reduce_Magic))
		{
			num3 *= 1f - damageData.attribute[AttributeType.Reduce_Magic];
			num3 *= 1f - damageData.attribute[AttributeType.Reduce_Magic_Physical];
		}
		// Order matters from here. Reduction buffs shrink the number before energy and absorb use
		// it. The statistics Add sees the value before shields, while RealAdd sees it after
		// shields and arena modifiers.
		num3 = DamageTools.ReductAttack(hero, num3, damageData.detectModel.detectType);
		DamageTools.HitFly(hero, damageData);
		DamageTools.AddEnergy(hero, damageData.heroID, num3);
		DamageTools.Absorb(damageData, num3);
		// Attached damage is skipped for priority 10 hits.
		if (damageData.priority != 10)
		{
			num3 += DamageTools.AttachDamage(damageData.heroID, hero);
		}
		damageData.SetHitValue(num3);
		Singleton<StatisticsManager>.Instance.Add(damageData, num3);
		num3 = DamageTools.ShieldDamage(hero, DetectType.Magic, num3);
		num3 = Singleton<ArenaBuffCore>.Instance.Damage(num3);
		// A hit reduced to exactly 0 shows no number. It still reaches RealAdd and the
		// counter-attack check.
		if (num3 != 0f)
		{
			if (flag)
			{
				Singleton<DamageColor>.Instance.Set(AttributeType.Magiccrit, num3, hero, false);
			}
			else
			{
				Singleton<DamageColor>.Instance.Set(AttributeType.Hp, num3, hero, false);
			}
		}
		Singleton<StatisticsManager>.Instance.RealAdd(damageData, num3, (float)hero.attribute[AttributeType.Hp]);
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(damageData.heroID);
		if (heroCore != null)
		{
			DamageTools.CounterDamage(hero, damageData, heroCore);
		}
		return num3;
	}

	/// <summary>
	/// Physical path. First a dodge roll (IsHit); a dodged hit shows a Dodge marker and returns 0
	/// with no other effect. The damage formula matches Magic but uses Attack (or Magic when
	/// crossed), Armor, and the armor_limit cap. It also adds lifesteal for the attacker.
	/// </summary>
	private static float Physic(HeroCore hero, DamageData damageData)
	{
		if (DamageTools.IsHit(hero, damageData))
		{
			// On this path the skill's buff is applied only after the hit lands. HitFly skips the
			// buff for physical hits, so it is not applied twice.
			if (damageData.buffModel.buffId != 0)
			{
				BuffMediator buffMediator = (BuffMediator)Singleton<SkillMediator>.Instance.GetMediator(SkillEventType.SBuff);
				buffMediator.DoAction(damageData, hero);
			}
			float num = (float)damageData.attribute[AttributeType.Attack];
			if (damageData.detectModel.CrossPhysicAndMagic == DetectType.Magic)
			{
				num = (float)damageData.attribute[AttributeType.Magic];
			}
			BattleRatioModel battleRatioModel = CTable<int, BattleRatioModel, BattleRatioList>.Find(damageData.detectModel.skillLevel);
			float num2 = (float)damageData.detectModel.skillLevel;
			if (battleRatioModel.id != 0)
			{
				num2 = battleRatioModel.skill_all_value;
			}
			float num3 = num * damageData.detectModel.powerRatio + damageData.detectModel.upgradeRatio * num2 + damageData.detectModel.additionalRatio;
			num3 *= 1f + (float)damageData.enemyCount * damageData.detectModel.enemycountpercent;
			if (damageData.detectModel.losehppercent > 0f)
			{
				num3 *= 1f + (hero.attribute[AttributeType.HpMax] - hero.attribute[AttributeType.Hp]) / hero.attribute[AttributeType.HpMax] * damageData.detectModel.losehppercent;
			}
			float num4 = hero.attribute[AttributeType.Armor] - damageData.attribute[AttributeType.Ar_penetration];
			if (num4 < 0f)
			{
				num4 = 0f;
			}
			float value = num4 / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(damageData.level).value;
			if (value > (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.armor_limit))
			{
				value = (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.armor_limit);
			}
			num3 = num3 * (1f - value) * (float)damageData.detectModel.value;
			if (damageData.detectModel.mult_random_max > 1)
			{
				int num5 = UnityEngine.Random.Range(damageData.detectModel.mult_random_min, damageData.detectModel.mult_random_max + 1);
				num3 *= (float)num5;
				string text = Locallanguage.Get("ui_030") + " X " + num5;
				TipManagerFont.Instance.Dequeue(hero.avatar.HeaderPos(), text, Color.red);
			}
			bool flag = false;
			if (DamageTools.IsCrit(damageData.attribute, hero))
			{
				num3 *= 2f;
				if (damageData.attribute.ContainsKey(AttributeType.Reduce_Magic))
				{
					num3 *= 1f - damageData.attribute[AttributeType.Reduce_Physical];
					num3 *= 1f - damageData.attribute[AttributeType.Reduce_Magic_Physical];
				}
				flag = true;
			}
			else if (damageData.attribute.ContainsKey(AttributeType.Reduce_Magic))
			{
				num3 *= 1f - damageData.attribute[AttributeType.Reduce_Physical];
				num3 *= 1f - damageData.attribute[AttributeType.Reduce_Magic_Physical];
			}
			HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(damageData.heroID);
			if (heroCore != null)
			{
				// Lifesteal ratio is the attacker's Blood divided by the table value for the
				// attacker's level, capped at blood_limit. It is applied to the absolute damage
				// before reduction buffs and shields. Any positive heal below 1 is raised to 1.
				float num6 = damageData.attribute[AttributeType.Blood] / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(heroCore.mLevel).value;
				if (num6 > (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.blood_limit))
				{
					num6 = (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.blood_limit);
				}
				float num7 = Mathf.Abs(num6 * num3);
				if (num7 > 0f)
				{
					if (num7 < 1f)
					{
						num7 = 1f;
					}
					heroCore.ChangeAttribute(AttributeType.Hp, num7);
					Singleton<DamageColor>.Instance.Set(AttributeType.UseTreatment, num7, heroCore, false);
				}
			}
			// Unlike Magic, SetHitValue here records the value before attached damage is added,
			// and the statistics Add includes it.
			num3 = DamageTools.ReductAttack(hero, num3, damageData.detectModel.detectType);
			DamageTools.HitFly(hero, damageData);
			DamageTools.AddEnergy(hero, damageData.heroID, num3);
			damageData.SetHitValue(num3);
			DamageTools.Absorb(damageData, num3);
			num3 += DamageTools.AttachDamage(damageData.heroID, hero);
			Singleton<StatisticsManager>.Instance.Add(damageData, num3);
			num3 = DamageTools.ShieldDamage(hero, DetectType.Physic, num3);
			num3 = Singleton<ArenaBuffCore>.Instance.Damage(num3);
			if (num3 != 0f)
			{
				if (flag)
				{
					Singleton<DamageColor>.Instance.Set(AttributeType.Physicalcrit, num3, hero, false);
				}
				else
				{
					Singleton<DamageColor>.Instance.Set(AttributeType.Hp, num3, hero, false);
				}
			}
			Singleton<StatisticsManager>.Instance.RealAdd(damageData, num3, (float)hero.attribute[AttributeType.Hp]);
			DamageTools.CounterDamage(hero, damageData, heroCore);
			return num3;
		}
		Singleton<DamageColor>.Instance.Set(AttributeType.Dodge, 0f, hero, false);
		return 0f;
	}

	/// <summary>
	/// Returns false when the target dodges. The dodge chance is Dodge minus the attacker's Hit
	/// over the table value, capped at dodge_limit. Dodge 300 and Hit 100 at a table value of 1000
	/// give 0.2, so about one hit in five misses. Hit at or above Dodge gives a chance of 0 and
	/// every hit lands.
	/// </summary>
	public static bool IsHit(HeroCore heroCore, DamageData damageData)
	{
		float num = (float)heroCore.attribute[AttributeType.Dodge];
		float num2 = num - (float)damageData.attribute[AttributeType.Hit];
		if (num2 < 0f)
		{
			num2 = 0f;
		}
		float value = num2 / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(damageData.level).value;
		if (value > (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.dodge_limit))
		{
			value = (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.dodge_limit);
		}
		float num3 = UnityEngine.Random.Range(0f, 1f);
		return !(num3 < value);
	}

	/// <summary>
	/// Chance is Physicalcrit over the table value for heroCore's level, capped at
	/// physicalcrit_limit. With a chance of 0 this never crits, since the roll is compared with a
	/// strict less-than.
	/// </summary>
	public static bool IsCrit(Dictionary<AttributeType, float> attribute, HeroCore heroCore)
	{
		float num = 0f;
		float num2 = (float)attribute[AttributeType.Physicalcrit];
		num = num2 / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(heroCore.mLevel).value;
		float @float = (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.physicalcrit_limit);
		if (num > @float)
		{
			num = @float;
		}
		return UnityEngine.Random.Range(0f, 1f) < num;
	}

	/// <summary>
	/// Same roll as IsCrit, but uses Magiccrit and magiccrit_limit.
	/// </summary>
	public static bool IsCritMagic(Dictionary<AttributeType, float> attribute, HeroCore heroCore)
	{
		float num = 0f;
		float num2 = (float)attribute[AttributeType.Magiccrit];
		num = num2 / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(heroCore.mLevel).value;
		float @float = (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.magiccrit_limit);
		if (num > @float)
		{
			num = @float;
		}
		Debug.LogWarning("Crit Magic : " + num);
		bool flag = UnityEngine.Random.Range(0f, 1f) < num;
		Debug.LogWarning("isCrit:" + flag);
		return flag;
	}

	/// <summary>
	/// Heals the opponent by blood times heroCore's Blood ratio, which is Blood over the table
	/// value for heroCore's level, capped at blood_limit.
	/// </summary>
	public static void BloodJudge(HeroCore heroCore, HeroCore opponentHeroCore, float blood)
	{
		float num = heroCore.attribute[AttributeType.Blood] / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(heroCore.mLevel).value;
		float @float = Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.blood_limit);
		if (num > @float)
		{
			num = @float;
		}
		blood *= num;
		opponentHeroCore.ChangeAttribute(AttributeType.Hp, blood);
	}

	/// <summary>
	/// Heal amount uses the same skill formula as damage, times 1 plus the caster's Treatment
	/// attribute. The base stat is 0 when CrossPhysicAndMagic is neither Magic nor Physic, which
	/// leaves only the skill-level terms. The crit check uses the healed hero's own Magiccrit.
	/// </summary>
	public static void UseTreatment(HeroCore hero, DamageData damageData)
	{
		BattleRatioModel battleRatioModel = CTable<int, BattleRatioModel, BattleRatioList>.Find(damageData.detectModel.skillLevel);
		float num = (float)damageData.detectModel.skillLevel;
		if (battleRatioModel.id != 0)
		{
			num = battleRatioModel.skill_all_value;
		}
		float num2 = 0f;
		if (damageData.detectModel.CrossPhysicAndMagic == DetectType.Magic)
		{
			num2 = (float)damageData.attribute[AttributeType.Magic];
		}
		else if (damageData.detectModel.CrossPhysicAndMagic == DetectType.Physic)
		{
			num2 = (float)damageData.attribute[AttributeType.Attack];
		}
		float num3 = (num2 * damageData.detectModel.powerRatio + damageData.detectModel.upgradeRatio * num + damageData.detectModel.additionalRatio) * (1f + (float)damageData.attribute[AttributeType.Treatment]);
		bool flag = false;
		if (DamageTools.IsTreatmentCritMagic(hero))
		{
			num3 *= 2f;
			flag = true;
		}
		float num4 = hero.attribute[AttributeType.Hp];
		// Heal-reduction buffs and arena modifiers apply after the crit doubling. The displayed
		// and applied amount is the final value.
		num3 = DamageTools.ReduceTreatment(hero, num3);
		num3 = Singleton<ArenaBuffCore>.Instance.Treatment(num3);
		Singleton<DamageColor>.Instance.Set(AttributeType.UseTreatment, num3, hero, flag);
		hero.ChangeAttribute(AttributeType.Hp, num3);
	}

	/// <summary>
	/// Like IsCritMagic, but reads Magiccrit from the hero itself rather than from a DamageData
	/// snapshot.
	/// </summary>
	public static bool IsTreatmentCritMagic(HeroCore heroCore)
	{
		float num = 0f;
		float num2 = (float)heroCore.attribute[AttributeType.Magiccrit];
		num = num2 / (float)CTable<int, BattleRatioModel, BattleRatioList>.Find(heroCore.mLevel).value;
		float @float = (float)Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.magiccrit_limit);
		if (num > @float)
		{
			num = @float;
		}
		Debug.LogWarning("Crit Magic : " + num);
		bool flag = UnityEngine.Random.Range(0f, 1f) < num;
		Debug.LogWarning("isCrit:" + flag);
		return flag;
	}

	/// <summary>
	/// Applies an already computed heal with no crit, reduction or arena scaling.
	/// </summary>
	public static void UseTreatment(HeroCore hero, float value)
	{
		Singleton<DamageColor>.Instance.Set(AttributeType.UseTreatment, value, hero, false);
		hero.ChangeAttribute(AttributeType.Hp, value);
	}

	/// <summary>
	/// Shield strength is detectModel.value times the skill formula. A value of 0 is rewritten to 1
	/// on the shared detectModel, so the change persists for later uses of the same model. Every
	/// non-Physic cross type reads the Magic stat.
	/// </summary>
	public static float AddShield(HeroCore hero, DamageData damageData)
	{
		if (damageData.detectModel.value == 0f)
		{
			damageData.detectModel.value = 1f;
		}
		float num = 1f;
		if (damageData.detectModel.CrossPhysicAndMagic == DetectType.Physic)
		{
			num = (float)damageData.attribute[AttributeType.Attack];
		}
		else
		{
			num = (float)damageData.attribute[AttributeType.Magic];
		}
		BattleRatioModel battleRatioModel = CTable<int, BattleRatioModel, BattleRatioList>.Find(damageData.detectModel.skillLevel);
		float num2 = (float)damageData.detectModel.skillLevel;
		if (battleRatioModel.id != 0)
		{
			num2 = battleRatioModel.skill_all_value;
		}
		return damageData.detectModel.value * (num * damageData.detectModel.powerRatio + damageData.detectModel.upgradeRatio * num2 + damageData.detectModel.additionalRatio);
	}

	/// <summary>
	/// Returns null when the hero has no ChangeAttack buff, so callers must handle null.
	/// </summary>
	public static DamageData ChangeDamageData(HeroCore hero, int _priority)
	{
		BuffChangeAttack buffChangeAttack = (BuffChangeAttack)Singleton<BuffManager>.Instance.GetBuff(hero.id, BuffType.ChangeAttack);
		if (buffChangeAttack != null)
		{
			return buffChangeAttack.NewDamage(_priority);
		}
		return null;
	}

	public static bool IsHitBuff(SBuffModel buffModel, int heroid, int addheroid, int skilllv)
	{
		BuffTriggerType buffTriggerType = buffModel.buffTriggerType;
		float fixprobability = (float)buffModel.fixprobability;
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(heroid);
		HeroCore heroCore2 = Singleton<PlayerCore>.Instance.FindHero(addheroid);
		if (heroCore == null)
		{
			return false;
		}
		if (heroCore.avatar == null)
		{
			return false;
		}
		// Buffs with no trigger type (None) always land once the receiving hero and its avatar exist. The other trigger
		// types roll against Random.value in [0,1).
		if (buffTriggerType == BuffTriggerType.None)
		{
			return true;
		}
		if (buffTriggerType == BuffTriggerType.Probability)
		{
			if (heroCore2 == null)
			{
				return false;
			}
			int mLevel = heroCore2.mLevel;
			// Chance falls by 0.05 for each level the hero at addheroid has above skilllv. Level
			// 10 against skill 8 gives 0.8, and the +0.1 makes it 0.9. Level 28 against 8 gives
			// -0.1, which becomes -1 and can never pass, because Random.value is never negative.
			float num = 0.9f - (float)(mLevel - skilllv) * 0.05f;
			if (num < 0f)
			{
				num = -1f;
			}
			else
			{
				num += 0.1f;
			}
			if (UnityEngine.Random.value < num)
			{
				return true;
			}
			Singleton<DamageColor>.Instance.ShowMiss(heroCore2.avatar.HeaderPos());
			return false;
		}
		else
		{
			if (buffTriggerType == BuffTriggerType.FixedProboby)
			{
				if (UnityEngine.Random.value < fixprobability)
				{
					return true;
				}
				if (heroCore2 != null)
				{
					Singleton<DamageColor>.Instance.ShowMiss(heroCore2.avatar.HeaderPos());
				}
				return false;
			}
			else
			{
				if (buffTriggerType == BuffTriggerType.UpdateFixedProbability)
				{
					// Fixed chance grows linearly with skill level. For example, 0.05 times level
					// 4 plus 0.1 gives 0.3.
					float num2 = fixprobability * (float)skilllv + buffModel.additionalRatio;
					if (UnityEngine.Random.value < num2)
					{
						return true;
					}
					if (heroCore2 != null)
					{
						Singleton<DamageColor>.Instance.ShowMiss(heroCore2.avatar.HeaderPos());
					}
					return false;
				}
				else if (buffTriggerType == BuffTriggerType.FixedProbablityAndProbablity)
				{
					// Two rolls are both needed: the fixed chance first, then the same level-based
					// roll as Probability. Failing the first roll shows no miss.
					if (UnityEngine.Random.value < fixprobability)
					{
						if (heroCore2 == null)
						{
							return false;
						}
						int mLevel2 = heroCore2.mLevel;
						float num3 = 0.9f - (float)(mLevel2 - skilllv) * 0.05f;
						if (num3 < 0f)
						{
							num3 = -1f;
						}
						else
						{
							num3 += 0.1f;
						}
						if (UnityEngine.Random.value < num3)
						{
							return true;
						}
						Singleton<DamageColor>.Instance.ShowMiss(heroCore2.avatar.HeaderPos());
					}
					return false;
				}
				Singleton<DamageColor>.Instance.ShowMiss(heroCore2.avatar.HeaderPos());
				return false;
			}
		}
	}

	/// <summary>
	/// Extra damage comes from the attacker's AttachDamage buff while its avatar has a current
	/// sequence step. Magic or Physic buffs are scaled by the target's defences using the
	/// attacker's level; any other type is returned unscaled. With no attacker, avatar, buff or
	/// current step, it returns 0.
	/// </summary>
	public static float AttachDamage(int damageId, HeroCore hit_hero)
	{
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(damageId);
		if (heroCore == null || heroCore.avatar == null)
		{
			return 0f;
		}
		BuffAttachDamage buffAttachDamage = (BuffAttachDamage)Singleton<BuffManager>.Instance.GetBuff(heroCore.id, BuffType.AttachDamage);
		if (buffAttachDamage != null && heroCore.avatar.squence.Current != null)
		{
			float value = buffAttachDamage.OnHit(heroCore.id, heroCore.avatar.squence.Current.Priority);
			if (buffAttachDamage.detectType == DetectType.Magic)
			{
				return DamageTools.Magic_Penetration(value, hit_hero.attribute, heroCore.attribute, heroCore.mLevel);
			}
			if (buffAttachDamage.detectType == DetectType.Physic)
			{
				return DamageTools.Physical_Penetration(value, hit_hero.attribute, heroCore.attribute, heroCore.mLevel);
			}
			return value;
		}
		else
		{
			return 0f;
		}
	}

	/// <summary>
	/// Fires the BeHitRecoverProperty buff only for negative Hp changes.
	/// </summary>
	public static void BeHitRecoverProperty(HeroCore hero, float hpvalue)
	{
		if (hpvalue < 0f)
		{
			BuffBeHitRecoverProperty buffBeHitRecoverProperty = (BuffBeHitRecoverProperty)Singleton<BuffManager>.Instance.GetBuff(hero.id, BuffType.BeHitRecoverProperty);
			if (buffBeHitRecoverProperty != null)
			{
				buffBeHitRecoverProperty.OnHit();
			}
		}
	}

	/// <summary>
	/// intruderId of -1 skips everything. The buff held by the intruder fires only when it and the
	/// dead hero are on opposite sides, with exactly one of the two being PLAYER.
	/// </summary>
	public static void OpponentDeadAddProperty(HeroCore hero)
	{
		if (hero.intruderId != -1)
		{
			BuffDeadAddProperty buffDeadAddProperty = (BuffDeadAddProperty)Singleton<BuffManager>.Instance.GetBuff(hero.intruderId, BuffType.DeadAddProperty);
			if (buffDeadAddProperty != null && ((buffDeadAddProperty.avatarType == AvatarType.PLAYER && hero.avatarType != AvatarType.PLAYER) || (hero.avatarType == AvatarType.PLAYER && buffDeadAddProperty.avatarType != AvatarType.PLAYER)))
			{
				buffDeadAddProperty.OnHit();
			}
		}
	}

	/// <summary>
	/// Same lookup as OpponentDeadAddProperty, but it fires regardless of side.
	/// </summary>
	public static void KilledAddProperty(HeroCore hero)
	{
		if (hero.intruderId != -1)
		{
			BuffKilledAddProperty buffKilledAddProperty = (BuffKilledAddProperty)Singleton<BuffManager>.Instance.GetBuff(hero.intruderId, BuffType.KilledAddProperty);
			if (buffKilledAddProperty != null)
			{
				buffKilledAddProperty.OnHit();
			}
		}
	}

	public static float ReduceTreatment(HeroCore hero, float treatment)
	{
		BuffReduceTreatment buffReduceTreatment = (BuffReduceTreatment)Singleton<BuffManager>.Instance.GetBuff(hero.id, BuffType.ReduceTreatment);
		if (buffReduceTreatment != null)
		{
			return buffReduceTreatment.ReduceTreatment(treatment);
		}
		return treatment;
	}

	/// <summary>
	/// Each ReduceAttack buff adds its reduction to a total. The highest percent among them,
	/// counted once the total is positive, caps that total at value times percent. The value then
	/// moves toward zero by the capped amount. Example: value -1000, total 300, best percent 0.2
	/// gives a cap of 200, so the result is -800. A result at or above zero becomes 0 and shows an
	/// immunity marker.
	/// </summary>
	public static float ReductAttack(HeroCore hero, float value, DetectType _detect)
	{
		List<BuffBase> allBuff = Singleton<BuffManager>.Instance.GetAllBuff(hero.id, BuffType.ReduceAttack);
		if (allBuff.Count == 0)
		{
			return value;
		}
		float num = 0f;
		float num2 = 0f;
		for (int i = 0; i < allBuff.Count; i++)
		{
			BuffReduceAttack buffReduceAttack = (BuffReduceAttack)allBuff[i];
			num += buffReduceAttack.Reduce(_detect, value);
			if (num > 0f && num2 < buffReduceAttack.percent)
			{
				num2 = buffReduceAttack.percent;
			}
		}
		float num3 = value * num2;
		if (Mathf.Abs(num3) < num)
		{
			num = num3;
		}
		value += Mathf.Abs(num);
		if (value >= 0f)
		{
			value = 0f;
			Singleton<DamageColor>.Instance.ShowImmunity(hero.avatar.HeaderPos(), string.Empty);
		}
		return value;
	}

	public static void CounterDamage(HeroCore hero, DamageData damageData, HeroCore opponentHero)
	{
		BuffCounterAttack buffCounterAttack = (BuffCounterAttack)Singleton<BuffManager>.Instance.GetBuff(hero.id, BuffType.CounterAttack);
		if (buffCounterAttack != null)
		{
			buffCounterAttack.Counter(opponentHero, damageData.priority);
		}
	}

	/// <summary>
	/// Shields are tried in list order, and only those matching the hit type, or typed None,
	/// absorb. The tip call runs for every shield, matching or not. Once a shield brings the value
	/// to 0 or below, later shields are not touched and 0 is returned.
	/// </summary>
	public static float ShieldDamage(HeroCore hero, DetectType detectType, float value)
	{
		List<BuffBase> allBuff = Singleton<BuffManager>.Instance.GetAllBuff(hero.id, BuffType.Shield);
		for (int i = 0; i < allBuff.Count; i++)
		{
			BuffShield buffShield = (BuffShield)allBuff[i];
			TipManagerShield.Instance.Dequeue(hero);
			if (buffShield.detectType == detectType || buffShield.detectType == DetectType.None)
			{
				value = buffShield.OnHit(value, hero);
				if (value <= 0f)
				{
					return 0f;
				}
			}
		}
		return value;
	}

	/// <summary>
	/// Returns the rebound buff's result and changes the opponent's Hp by the incoming value.
	/// Without the buff, value is returned unchanged.
	/// </summary>
	public static float ReoundDamage(HeroCore hero, HeroCore opponent, float value)
	{
		BuffReBound buffReBound = (BuffReBound)Singleton<BuffManager>.Instance.GetBuff(hero.id, BuffType.Rebound);
		float result = value;
		if (buffReBound != null)
		{
			result = buffReBound.OnHit(value);
			opponent.ChangeAttribute(AttributeType.Hp, value);
		}
		return result;
	}

	private static void HitFly(HeroCore hero, DamageData damageData)
	{
		if (damageData.buffModel.buffId != 0 && damageData.detectModel.detectType != DetectType.Physic)
		{
			BuffMediator buffMediator = (BuffMediator)Singleton<SkillMediator>.Instance.GetMediator(SkillEventType.SBuff);
			buffMediator.DoAction(damageData, hero);
		}
		if (damageData.detectModel.isHitFly > 0)
		{
			HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(damageData.heroID);
			if (heroCore != null)
			{
				// The knock-up chance rises with the attacker's current sequence level, or the level
				// the damage was cast at once the attacker's skill has ended. For example, 0.05 per
				// level at level 4 plus 0.1 gives 0.3. Heroes immune to control buffs are never
				// knocked up.
				int level = heroCore.avatar.squence.Current != null ? heroCore.avatar.squence.Current.level : damageData.detectModel.skillLevel;
				float num = damageData.detectModel.flyUpgradeRatio * (float)level + damageData.detectModel.flyAdditionalRatio;
				if (UnityEngine.Random.value < num && !Singleton<ImmunityManager>.Instance.IsImmunity(hero.id, BuffType.ControlBuff))
				{
					HitFly hitFly = hero.avatar.gameObject.AddComponent<HitFly>();
					hitFly.Init(damageData.detectModel.flylength, damageData.detectModel.flyheight, hero, heroCore);
				}
			}
		}
	}

	/// <summary>
	/// Applies helpValue directly to the detect model's attribute with no scaling, after recording
	/// it as the recover value.
	/// </summary>
	public static void HelpChangeAtrribute(HeroCore hero, DamageData damageData)
	{
		damageData.SetReconverValue(damageData.helpValue);
		Singleton<DamageColor>.Instance.Set(damageData.detectModel.attributeType, damageData.helpValue, hero, false);
		hero.ChangeAttribute(damageData.detectModel.attributeType, damageData.helpValue);
	}

	/// <summary>
	/// Sums finalSpeed from every attack-speed buff component except the one whose buffId equals
	/// filterid. With the default of -1, normally none is left out. A net +0.5 on a base speed of
	/// 1.0 gives 1.5, and a net -0.5 gives 1/1.5, about 0.667, so slows divide instead of
	/// subtracting and the result never reaches zero. Nothing changes when the hero has no such
	/// components.
	/// </summary>
	public static void SpeedBuff(HeroCore hero, int filterid = -1)
	{
		BuffAttackSpeed[] components = hero.avatar.GetComponents<BuffAttackSpeed>();
		if (components.Length > 0)
		{
			float num = 0f;
			for (int i = 0; i < components.Length; i++)
			{
				if (components[i].buffData.buffInfo.buffId != filterid)
				{
					num += components[i].finalSpeed;
				}
			}
			float num2 = hero.original_attrribute[AttributeType.AttackSpeed];
			if (num < 0f)
			{
				num = num2 / (1f + Mathf.Abs(num));
			}
			else if (num > 0f)
			{
				num = num2 * (1f + Mathf.Abs(num));
			}
			else
			{
				num = num2;
			}
			hero.attribute[AttributeType.AttackSpeed] = Mathf.Abs(num);
			hero.ChangeAttackSpeed();
		}
	}

	/// <summary>
	/// Energy goes to the hit target, and also to the attacker when the target still has Hp. The
	/// attacker gets a flat 300 energy when the hit is larger than the target's current Hp.
	/// </summary>
	public static void AddEnergy(HeroCore _hero, int getEnergyHeroId, float _damge)
	{
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(getEnergyHeroId);
		float num = _hero.attribute[AttributeType.Hp];
		if (num > 0f)
		{
			if (num < Mathf.Abs(_damge) && heroCore != null)
			{
				Singleton<DamageColor>.Instance.ShowEnergy(heroCore, "300");
				heroCore.ChangeAttribute(AttributeType.Energy, 300f);
			}
			DamageTools.BeHitGetEnergy(_hero, _damge);
		}
	}

	/// <summary>
	/// Energy from being hit grows with damage relative to HpMax. Damage 500 against HpMax 5000
	/// gives 1000 times (0.04 + 0.004), which is 44. A non-positive HpMax is treated as 1 to avoid
	/// dividing by zero, and the result is at least 1.
	/// </summary>
	public static void BeHitGetEnergy(HeroCore hero, float damage)
	{
		damage = Mathf.Abs(damage);
		float num = hero.attribute[AttributeType.HpMax];
		if (num <= 0f)
		{
			num = 1f;
		}
		float num2 = 1000f * (damage * 0.4f / num + damage * damage / (num * num * 2.5f));
		if (num2 <= 1f)
		{
			num2 = 1f;
		}
		hero.ChangeAttribute(AttributeType.Energy, num2);
	}

	/// <summary>
	/// Self-cost is the percentage applied to the Hp in damageData.attribute, not the attacker's
	/// live Hp, and it is always negative. Hp 2000 at 0.1 costs 200, shown as -200.
	/// </summary>
	private static void LoseAttackerHp(DamageData damageData)
	{
		if (damageData.detectModel.loseMyselfHpPercent > 0f)
		{
			HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(damageData.heroID);
			if (heroCore != null && heroCore.avatar != null)
			{
				float num = -Mathf.Abs(damageData.attribute[AttributeType.Hp] * damageData.detectModel.loseMyselfHpPercent);
				Singleton<DamageColor>.Instance.ShowBlood(heroCore.avatar.HeaderPos(), Mathf.FloorToInt(num).ToString());
				heroCore.ChangeAttribute(AttributeType.Hp, num);
			}
		}
	}

	/// <summary>
	/// Gain is the absolute value times absorbRatio plus the per-level and flat terms. For example,
	/// 1000 times 0.1 plus 2 times level 5 gives 110. Hp gains can crit and double, using the
	/// attacker's Magiccrit. The gain is always applied as a positive amount to absorbAttribute,
	/// which can be any attribute, not only Hp or Energy.
	/// </summary>
	public static void Absorb(DamageData damageData, float _value)
	{
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(damageData.heroID);
		if (heroCore != null)
		{
			_value = Mathf.Abs(_value) * damageData.detectModel.absorbRatio + damageData.detectModel.absorbupgradeRatio * (float)damageData.detectModel.skillLevel + damageData.detectModel.absorbadditionalRatio;
			if (damageData.detectModel.absorbAttribute == AttributeType.Hp)
			{
				bool flag = false;
				if (DamageTools.IsTreatmentCritMagic(heroCore))
				{
					flag = true;
					_value *= 2f;
				}
				Singleton<DamageColor>.Instance.Set(AttributeType.UseTreatment, Mathf.Abs(_value), heroCore, flag);
			}
			else if (damageData.detectModel.absorbAttribute == AttributeType.Energy)
			{
				Singleton<DamageColor>.Instance.Set(AttributeType.Energy, _value, heroCore, false);
			}
			heroCore.ChangeAttribute(damageData.detectModel.absorbAttribute, Mathf.Abs(_value));
		}
	}

	/// <summary>
	/// Fight value is the sum of skill values times a ratio, plus level times a star-indexed ratio
	/// and a quality-indexed ratio, plus the force of each equipped item and its enchant bonus
	/// (enchant level times force times enchantforce). The total is floored to an int.
	/// </summary>
	public static int GetFightValue(HeroCore heroCore)
	{
		float num = 0f;
		List<int> list = new List<int>(heroCore.mSkill.Values);
		for (int i = 0; i < list.Count; i++)
		{
			num += (float)list[i];
		}
		num *= Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.skill_combat_effectiveness_parameter);
		float num2 = (float)heroCore.mLevel * Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.star_combat_effectiveness_parameter, heroCore.mStar - 1) + Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.quality_combat_effectiveness_parameter, (int)heroCore.mQuality);
		float num3 = 0f;
		float num4 = 0f;
		for (int j = 0; j < heroCore.mEquip.Count; j++)
		{
			if (heroCore.mEquip[j].equipStatus == EquipStatus.Equiped)
			{
				ItemsModel itemsModel = CTable<int, ItemsModel, ItemsList>.Find(heroCore.mEquip[j].mID);
				num3 += itemsModel.force;
				num4 += (float)heroCore.mEquip[j].mEnchantingLevel * itemsModel.force * itemsModel.enchantforce;
			}
		}
		return Mathf.FloorToInt(num + num2 + num3 + num4);
	}

	/// <summary>
	/// Sums the already floored per-hero values, so the final floor has no effect.
	/// </summary>
	public static int GetFightValue(List<int> heroList)
	{
		float num = 0f;
		for (int i = 0; i < heroList.Count; i++)
		{
			HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroList[i]);
			num += (float)DamageTools.GetFightValue(heroCore);
		}
		return Mathf.FloorToInt(num);
	}

	/// <summary>
	/// Flat attribute change, value times (upgradeRatio times skill level plus additionalRatio). A
	/// value of 0 is stored back as 1 on the shared detectModel.
	/// </summary>
	public static float AddSubFun(HeroCore hero, DamageData damageData)
	{
		if (damageData.detectModel.value == 0f)
		{
			damageData.detectModel.value = 1f;
		}
		float num = damageData.detectModel.value * (damageData.detectModel.upgradeRatio * ((float)damageData.detectModel.skillLevel) + damageData.detectModel.additionalRatio);
		if (damageData.detectModel.value < 0f && hero.attribute[damageData.detectModel.attributeType] < num)
		{
			num -= hero.attribute[damageData.detectModel.attributeType];
		}
		// This relies on the enum's declaration order. Only attribute types declared up to
		// FireAdditionalHurt get the cap on decreases.
		if (damageData.detectModel.attributeType <= AttributeType.FireAdditionalHurt && damageData.detectModel.value < 0f)
		{
			if (damageData.detectModel.limitMaxPercent == 0f)
			{
				// A limit of 0 means no explicit limit and is rewritten to 1, which is the whole
				// base attribute.
				damageData.detectModel.limitMaxPercent = 1f;
			}
			// Caps a decrease at limitMaxPercent of the base attribute. With a base of 200 and a
			// limit of 0.5 the cap is 100, so -150 becomes -100.
			float num2 = damageData.detectModel.limitMaxPercent * hero.original_attrribute[damageData.detectModel.attributeType];
			if (num2 < Mathf.Abs(num))
			{
				num = -Mathf.Abs(num2);
			}
		}
		damageData.SetReconverValue(num);
		return num;
	}

	public static void AddSubChangeAtrribute(HeroCore hero, DamageData damageData)
	{
		float num = DamageTools.AddSubFun(hero, damageData);
		hero.ChangeAttribute(damageData.detectModel.attributeType, num);
		if (damageData.detectModel.attributeType == AttributeType.Energy)
		{
			// The energy popup shows 1 rather than 0 for a zero change. The applied change stays
			// 0, because ChangeAttribute already ran.
			if (num == 0f)
			{
				num = 1f;
			}
			Singleton<DamageColor>.Instance.ShowEnergy(hero.avatar.HeaderPos(), num.ToString(), 0f, false);
		}
		// The attribute change also feeds the attacker's absorb.
		DamageTools.Absorb(damageData, num);
	}

	/// <summary>
	/// Percentage version of AddSubFun. It returns 0 for a value of 0 or an attribute of None.
	/// Otherwise the base, or the current attribute when attributeValueType is Current, is
	/// multiplied by value and by the skill-level factor. It uses the same cap on decreases.
	/// </summary>
	public static float PlusMinusFun(HeroCore hero, DamageData damageData)
	{
		if (damageData.detectModel.value == 0f || damageData.detectModel.attributeType == AttributeType.None)
		{
			return 0f;
		}
		float num = hero.original_attrribute[damageData.detectModel.attributeType];
		if (damageData.detectModel.attributeValueType == AttributeValueType.Current)
		{
			num = hero.attribute[damageData.detectModel.attributeType];
		}
		float num2 = damageData.detectModel.value * num * (damageData.detectModel.upgradeRatio * ((float)damageData.detectModel.skillLevel) + damageData.detectModel.additionalRatio);
		if (damageData.detectModel.value < 0f && hero.attribute[damageData.detectModel.attributeType] < num2)
		{
			num2 -= hero.attribute[damageData.detectModel.attributeType];
		}
		if (damageData.detectModel.attributeType <= AttributeType.FireAdditionalHurt && damageData.detectModel.value < 0f)
		{
			if (damageData.detectModel.limitMaxPercent == 0f)
			{
				damageData.detectModel.limitMaxPercent = 1f;
			}
			float num3 = damageData.detectModel.limitMaxPercent * hero.original_attrribute[damageData.detectModel.attributeType];
			if (num3 < Mathf.Abs(num2))
			{
				num2 = -Mathf.Abs(num3);
			}
		}
		damageData.SetReconverValue(num2);
		return num2;
	}

	public static void PlusMinusChangeAtrribute(HeroCore hero, DamageData damageData)
	{
		float num = DamageTools.PlusMinusFun(hero, damageData);
		hero.ChangeAttribute(damageData.detectModel.attributeType, num);
		// Only positive energy changes show a popup here, unlike AddSubChangeAtrribute.
		if (damageData.detectModel.attributeType == AttributeType.Energy && num > 0f)
		{
			Singleton<DamageColor>.Instance.ShowEnergy(hero.avatar.HeaderPos(), num.ToString(), 0f, false);
		}
		DamageTools.Absorb(damageData, num);
	}

	/// <summary>
	/// Same value times skill-level formula as AddSubFun, with no caps and no rewrite of a zero
	/// value.
	/// </summary>
	public static float AttackSpeed(HeroCore hero, DamageData damageData)
	{
		return damageData.detectModel.value * (damageData.detectModel.upgradeRatio * ((float)damageData.detectModel.skillLevel) + damageData.detectModel.additionalRatio);
	}
}
