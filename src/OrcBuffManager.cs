/*
 * Applies the effect a skill carries to the unit it hit. afterSkillFx is the entry point: it drops
 * dead targets, then rolls resistance and hit chance for effects that isBadEffect marks as
 * harmful. In the two multiplayer scenes it then sends the effect over the network. Otherwise it
 * applies the effect locally, through addActionBuff for effects that change the target's state and
 * addBuff for effects kept in its buffList. addBuff stacks onto an existing buff of the matching
 * kind before creating a new one, and removeBadBuff and removeBuff take entries back out of that
 * same list.
 */
using UnityEngine;
using System.Collections.Generic;
using HurtBean = OrcHurtRet;
using System;


public class OrcBuffManager {

	/**
	 * 技能效果施加，每个技能有一个效果
	 */
	public static void afterSkillFx(GameObject attackee, GameObject attacter, OrcSkillModel pSkillModel, int pSkillLevel) {
		// A null target ends processing before any controller is read.
		if (attackee == null) {
			return;
		}
		//被攻击对象已经死亡
		VoStatusControll npcCtl = attackee.GetComponent<VoStatusControll>();
		// A target already in the death state, or with HP at zero or below, gets nothing.
		if (npcCtl.voState is LiveStateDie || npcCtl.myHp <= 0) {
			return;
		}
		//技能效果是减益效果,判断技能命中减益效果的概率
		if (isBadEffect(pSkillModel, pSkillLevel)) {
			if (antiDebuff(attackee, pSkillModel, pSkillLevel)) {
				return;
			}
			
			// The level used for the hit chance is read from the target's controller: its monster
			// level when monsterModel.id is positive, otherwise its hero level.
			int attacker_lv = 1;
			if (npcCtl.monsterModel.id > 0) {
				attacker_lv = npcCtl.monsterModel.lv;
			} else {
				attacker_lv = npcCtl.heroBean.level;
			}
			float rate_special = BattleFormula.yunHitRate(pSkillLevel, attacker_lv);
			float random_rate = UnityEngine.Random.Range(0f, 1f);
			// With a rate of 0.6, a roll of 0.4 lets the effect through and a roll of 0.7 cancels
			// it.
			if (random_rate >= rate_special) {//技能的挂载减益效果概率计算,不满足则返回
				return;
			}
		}
		//开始上BUFF
		//pvp 跳过上
		if(SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID && attackee != null && attacter != null)
		{
			int attackeeId = attackee.GetComponent<PlayerStatusController>().PlayerId;
			int attackerId = attacter.GetComponent<PlayerStatusController>().PlayerId;
			if(attackerId == NetData.mPlayerData.mID)
			{	
				int skillId = pSkillModel.id;
				int hurtVal = 0;
				// Type 20 scales the computed damage by extra_param, parsed with the invariant
				// culture so a dot is the decimal separator; 0.5 on 400 damage sends 200, and a
				// non-numeric extra_param makes float.Parse throw. Types 16 and 7 send the damage
				// unchanged.
				if(pSkillModel.buff_type == 20)//吸收型减益
				{
					HurtBean beanHurt = BattleFormula.attack(attacter.GetComponent<VoStatusControll>(), attackee.GetComponent<VoStatusControll>(), pSkillModel, pSkillLevel);
					hurtVal = (int)(beanHurt.damage * float.Parse(pSkillModel.extra_param, System.Globalization.CultureInfo.InvariantCulture));
				}
				else if(pSkillModel.buff_type == 16)
				{
					HurtBean hurtBean = BattleFormula.attack(attacter.GetComponent<VoStatusControll>(), attackee.GetComponent<VoStatusControll>(), pSkillModel, pSkillLevel);
					hurtVal = (int)(hurtBean.damage * 1);			
				}
				else if(pSkillModel.buff_type == 7)//吸收型减益(分身天火油)
				{
					HurtBean beanHurt = BattleFormula.attack(attacter.GetComponent<VoStatusControll>(), attackee.GetComponent<VoStatusControll>(), pSkillModel, pSkillLevel);
					hurtVal = (int)(beanHurt.damage * 1);
				}

				Singleton<PvpNet>.Instance.sendAfterSkillEffect(attackerId, attackeeId, skillId, pSkillLevel, hurtVal);
			}
		}
		//craft pvp 跳过上
		else if(SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID && attackee != null && attacter != null)
		{
			CraftStatusController attacterCraftCtl = attacter.GetComponent<CraftStatusController>();
			CraftStatusController attackeeCraftCtl = attackee.GetComponent<CraftStatusController>();

			int attackeeId = attackeeCraftCtl.PlayerId;
			int attackerId = attacterCraftCtl.PlayerId;
			if(attackerId == NetData.mPlayerData.mID)
			{	
				int skillId = pSkillModel.id;
				int hurtVal = 0;
				if(pSkillModel.buff_type == 20)//吸收型减益
				{
					HurtBean beanHurt = BattleFormula.attack(attacter.GetComponent<VoStatusControll>(), attackee.GetComponent<VoStatusControll>(), pSkillModel, pSkillLevel);
					hurtVal = (int)(beanHurt.damage * float.Parse(pSkillModel.extra_param, System.Globalization.CultureInfo.InvariantCulture));
				}
				else if(pSkillModel.buff_type == 16)
				{
					HurtBean hurtBean = BattleFormula.attack(attacter.GetComponent<VoStatusControll>(), attackee.GetComponent<VoStatusControll>(), pSkillModel, pSkillLevel);
					hurtVal = (int)(hurtBean.damage * 1);			
				}
				else if(pSkillModel.buff_type == 7)//吸收型减益(分身天火油)
				{
					HurtBean beanHurt = BattleFormula.attack(
						attacter.GetComponent<VoStatusControll>(),
						attackee.GetComponent<VoStatusControll>(),
						pSkillModel,
						pSkillLevel);
					hurtVal = (int)(beanHurt.damage * 1);
				} 

				Singleton<CraftNet>.Instance.sendAfterSkillEffect(attackerId, attackeeId, attacterCraftCtl.uuid, attackeeCraftCtl.uuid,
					skillId, pSkillLevel, hurtVal);
			}
		}
		//pve 上BUFF
		else if (pSkillModel.buff_type == 1
		    || pSkillModel.buff_type == 2
		    || pSkillModel.buff_type == 7 
		    || pSkillModel.buff_type == 10
		    || pSkillModel.buff_type == 11
		    || pSkillModel.buff_type == 14
		    || pSkillModel.buff_type == 16) {
			//攻击的表现类buff
			if (attackee.GetComponent<VoStatusControll>().monsterModel.type == 2) {
				return; //boss免疫表现类buff
			}
			//判断技能是否被其它技能禁止暗改buff,如果是被禁止则跳出不处理
			bool immunityBuff = false;
			// A skill with ui_show 0 is blocked while the target is mid-skill and that skill has
			// immunity_buff 1; skills with any other ui_show value are never blocked here.
			if (pSkillModel.ui_show == 0 && npcCtl.voState is LiveStateSkilling) {
				int immunity_buff = ((LiveStateSkilling)npcCtl.voState).getSkillInfo().skillModel.immunity_buff;
				if (immunity_buff == 1) {
				   immunityBuff = true;
				}
			}
			if (!immunityBuff) {
			    // The final 0 means no precomputed damage, so addActionBuff computes damage itself
			    // where a type needs it.
			    addActionBuff(attackee,attacter,pSkillModel ,pSkillLevel,0);
			}
		} else {
			//添加属性状态类Buff
			addBuff(attackee,attacter,pSkillModel,pSkillLevel,0);
		}
	}

	/**
	 * 抗减益看看能否被击中概率判断
	 */
	public static bool antiDebuff(GameObject attackee, OrcSkillModel pSkillModel, int pSkillLevel) {
		// Returns true when the target resists. anti_debuff is read as parts per thousand: 250
		// gives a 25 percent chance, 1000 or more always resists, and a unit without a heroBean
		// never resists.
		VoStatusControll attackeeNpcCtl = attackee.GetComponent<VoStatusControll>();
		if (attackeeNpcCtl.heroBean == null) 
			return false;

		int anti_debuff = attackeeNpcCtl.heroBean.anti_debuff;
		if (anti_debuff > 0 && UnityEngine.Random.Range(0f, 1f) < (anti_debuff / 1000f)) { //有被击中概率
			return true;
		}
		return false;
	}

	/// <summary>
	/// Decides whether a buff type is harmful and so must pass the resistance and hit rolls: types
	/// 1, 2, 7, 8, 10, 11, 14, 15, 16 and 17 always are; types 6, 9, 13, 18 and 19 are only when
	/// their level-scaled value is below 100; every other type is not.
	/// </summary>
	public static bool isBadEffect(OrcSkillModel pSkillModel, int pSkillLevel) {
		bool result = false;
		switch (pSkillModel.buff_type ) {
		case 1:
			//眩晕type=1
			result = true;
			break;
		case 2:
			//冰冻type=2
			result = true;
			break;
		case 6:
			//属性减少判断技能挂载概率
			float value = pSkillModel.buff_value + pSkillModel.level_buff * (pSkillLevel - 1f);
			if (value < 100) {
				result = true;
			}
			break;
		case 7:
			//灼烧type=7
			result = true;
			break;
		case 8:
			//伤害减少
			result = true;
			break;
		case 9:
			//减少移动速度
			value = pSkillModel.buff_value + pSkillModel.level_buff * (pSkillLevel - 1f);
			if (value < 100) {
				result = true;
			}
			break;
		case 10:
			//击退
			result = true;
			break;
		case 11:
			//击退下落眩晕
			result = true;
			break;
		case 13:
			value = pSkillModel.buff_value + pSkillModel.level_buff * (pSkillLevel - 1f);
			if (value < 100) {
				result = true;
			}
			break;
		case 14:
			result = true;
			break;
		case 15:
			result = true;
			break;
		case 16:
			result = true;
			break;
		case 17:
			result = true;
			break;
		case 18:
			value = pSkillModel.buff_value + pSkillModel.level_buff * (pSkillLevel - 1f);
			if (value < 100) {
				result = true;
			}
			break;
		case 19:
			value = pSkillModel.buff_value + pSkillModel.level_buff * (pSkillLevel - 1f);
			if (value < 100) {
				result = true;
			}
			break;
		}
		return result;
	}
	
	/// <summary>
	/// Searches the target's buffList for a buff matching the skill's type and, on the first match,
	/// calls its addEffect (addOnEffect for skill 20053) instead of adding a second buff. Types 5
	/// and 22 have no matching case, so each call adds another buff of that kind.
	/// </summary>
	public static void addBuff(GameObject attackee, GameObject attacter, OrcSkillModel pSkillModel, int pSkillLevel, int pHurtVal) {
		VoStatusControll attackeeNpcCtl = attackee.GetComponent<VoStatusControll>();
		
		bool exit = false;
		foreach (OrcBuffBase buffBase in attackee.GetComponent<VoStatusControll>().buffList) {
			if (buffBase is ImmunityDamageBuff && pSkillModel.buff_type == 4 ) {
				((ImmunityDamageBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			
			else if (buffBase is AbsorbDamageBuff && pSkillModel.buff_type == 3 ) {
				((AbsorbDamageBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			
			else if (buffBase is ChangePropertyBuff && pSkillModel.buff_type == 6 ) {
				if (pSkillModel.id == 20053) {
					((ChangePropertyBuff)buffBase).addOnEffect();
				} else {
					((ChangePropertyBuff)buffBase).addEffect();
				}
				exit = true;
				break;
			}
			
			else if (buffBase is HurtDeBuff && pSkillModel.buff_type == 8 ) {
				((HurtDeBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			
			else if (buffBase is ChangeSpeedDeBuff && pSkillModel.buff_type == 9 ) {
				((ChangeSpeedDeBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			
			else if (buffBase is BeatBackBuff && pSkillModel.buff_type == 12 ) {
				((BeatBackBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			
			else if (buffBase is PropertyBuff && pSkillModel.buff_type == 13 ) {
				((PropertyBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			
			else if (buffBase is SmallDebuff && pSkillModel.buff_type == 15 ) {
				((SmallDebuff)buffBase).addEffect();
				exit = true;
				break;
			}

			else if (buffBase is SlientDeBuff && pSkillModel.buff_type == 17 ) {
				((SlientDeBuff)buffBase).addEffect();
				exit = true;
				break;
			}

			else if (buffBase is ChangeSpeedAttackBuff && pSkillModel.buff_type == 18 ) {
				((ChangeSpeedAttackBuff)buffBase).addEffect();
				exit = true;
				break;
			}

			else if (buffBase is ChangeAttackCountBuff && pSkillModel.buff_type == 19 ) {
				((ChangeAttackCountBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			else if (buffBase is AbsorbDamageAndHurtBuff && pSkillModel.buff_type == 20 ) {
				((AbsorbDamageAndHurtBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			else if (buffBase is AbsorbDamageAndHealBuff && pSkillModel.buff_type == 21 ) {
				((AbsorbDamageAndHealBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			else if (buffBase is ImmunityDamageTimeBuff && pSkillModel.buff_type == 23 ) {
				((ImmunityDamageTimeBuff)buffBase).addEffect();
				exit = true;
				break;
			}
			else if (buffBase is ImmunityDamageAndHurtBuff && pSkillModel.buff_type == 24 ) {
				((ImmunityDamageAndHurtBuff)buffBase).addEffect();
				exit = true;
				break;
			}
		}
		
		// With no existing buff to extend, a new one is built from the skill and level and
		// appended; types with no case here, including the state-changing types, add nothing.
		if (!exit) {
			switch (pSkillModel.buff_type) {
			case 3:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new AbsorbDamageBuff (attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 4:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new ImmunityDamageBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 5:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new ReduceDamageBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 6:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new ChangePropertyBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 8:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new HurtDeBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 9:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new ChangeSpeedDeBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 12:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new BeatBackBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 13:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new PropertyBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 15:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new SmallDebuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 17:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new SlientDeBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 18:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new ChangeSpeedAttackBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 19:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new ChangeAttackCountBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 20:
				// A pHurtVal of 0 means no precomputed damage, so it is computed here and scaled
				// by extra_param, as in the network path of afterSkillFx.
				int hurtVal = pHurtVal;
				if (hurtVal == 0) {
					HurtBean hurtBean = BattleFormula.attack(attacter.GetComponent<VoStatusControll>(), attackeeNpcCtl, pSkillModel, pSkillLevel);
					hurtVal = (int)(hurtBean.damage * float.Parse(pSkillModel.extra_param, System.Globalization.CultureInfo.InvariantCulture));
				}
				attackee.GetComponent<VoStatusControll>().buffList.Add(new AbsorbDamageAndHurtBuff(attackee, attacter, pSkillModel, pSkillLevel, hurtVal));
				break;
			case 21:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new AbsorbDamageAndHealBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 22:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new StealEnergyBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 23:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new ImmunityDamageTimeBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			case 24:
				attackee.GetComponent<VoStatusControll>().buffList.Add(new ImmunityDamageAndHurtBuff(attackee, attacter, pSkillModel, pSkillLevel));
				break;
			default:
				break;
			}
			
		}
		
	}
	
	/// <summary>
	/// Moves the target into a new state for types 1, 2, 7, 10, 11, 14 and 16; any other type does
	/// nothing. Types 1, 2 and 7 first call interruptFarAttack.
	/// </summary>
	public static void addActionBuff(GameObject attackee, GameObject attacter, OrcSkillModel pSkillModel, int skillLevel, int pHurtVal) {
		VoStatusControll attackeeNpcCtl = attackee.GetComponent<VoStatusControll>();
		
		float reduce_rate = 1;	//免疫负面效果的比率
		// reduce_debuff is parts per thousand taken off duration and damage: 300 gives (1000 -
		// 300) / 1000 = 0.7, so a buff_time of 2 lasts 1.4; units without a heroBean keep the full
		// rate of 1.
		if (attackeeNpcCtl.heroBean != null && attackeeNpcCtl.heroBean.reduce_debuff > 0) {
			reduce_rate = (1000 - attackeeNpcCtl.heroBean.reduce_debuff) / 1000f;
		}
		
		switch (pSkillModel.buff_type) {
		case 1:
			attackeeNpcCtl.interruptFarAttack();
			// Types 1 and 2 both use LiveStateYun; type 2 also passes buff_fx and true.
			attackeeNpcCtl.voState.transferState(new LiveStateYun(attackee, attacter, pSkillModel.buff_time * reduce_rate, null, false));
			break;
		case 2:
			attackeeNpcCtl.interruptFarAttack();
			attackeeNpcCtl.voState.transferState(new LiveStateYun(attackee, attacter, pSkillModel.buff_time * reduce_rate, pSkillModel.buff_fx, true));
			break;
		case 7:
			attackeeNpcCtl.interruptFarAttack();
			int hurtVal = pHurtVal;
			if (hurtVal == 0) {
				HurtBean hurtBean = BattleFormula.attack(attacter.GetComponent<VoStatusControll>(), attackeeNpcCtl, pSkillModel, skillLevel);
				hurtVal = (int)(hurtBean.damage);
			}
			attackeeNpcCtl.voState.transferState(new LiveStateYunHurt(attackee, attacter, pSkillModel.buff_time * reduce_rate, pSkillModel.buff_fx, (int)(hurtVal * reduce_rate)));
			break;
		case 10:
			// Types 10, 11 and 14 ignore reduce_rate; type 10 passes buff_value as is.
			attackeeNpcCtl.voState.transferState(new LiveStateBeatBack(attackee, attacter, pSkillModel.buff_value));
			break;
		case 11:
			// The vector passed runs from attacker to target and is not normalized.
			attackeeNpcCtl.voState.transferState(new LiveStateHurtJump(attackee, attacter, attackee.transform.position- attacter.transform.position));
			break;
		case 14:
			attackeeNpcCtl.voState.transferState(new LiveStateHurt(attackee, attacter));
			break;
		case 16:
			List<GameObject> targetGos = OrcFindTargetManager.searchTargets("4", attackee, attacter, attackeeNpcCtl.raceType);
			// The start point is the average x and z of the targets found, with y set to 0.
			float x_all = 0, z_all = 0;
			int size = 0;
			foreach (GameObject targetGo in targetGos) {
				x_all += targetGo.transform.position.x;
				z_all += targetGo.transform.position.z;
				
				size += 1;
			}
			Vector3 startPos = new Vector3(x_all/size, 0, z_all/size);
			hurtVal = pHurtVal;
			if (hurtVal == 0) {
				HurtBean hurtBean = BattleFormula.attack(attacter.GetComponent<VoStatusControll>(), attackeeNpcCtl, pSkillModel, skillLevel);
				hurtVal = (int)(hurtBean.damage );
			}
			// Only the damage is scaled by reduce_rate here; no duration is passed.
			attackeeNpcCtl.voState.transferState(new LiveStateHurtPao(attackee, attacter, startPos,(int)(hurtVal * reduce_rate), pSkillModel.buff_fx));
			break;
		}
	}
	
	/// <summary>
	/// Walks the list backwards so RemoveAt does not shift entries not yet visited. HurtDeBuff,
	/// SmallDebuff and SlientDeBuff are always removed; speed and property buffs are removed only
	/// when they lower a value.
	/// </summary>
	public static void removeBadBuff(VoStatusControll attackeeNpcCtl) {
		for (int i = attackeeNpcCtl.buffList.Count-1; i >= 0; i--) 
		{
			OrcBuffBase buffBase = attackeeNpcCtl.buffList[i];
			if (buffBase is HurtDeBuff) {
				((HurtDeBuff)buffBase).exit();
				attackeeNpcCtl.buffList.RemoveAt(i);
			} else if (buffBase is ChangeSpeedDeBuff) {
				//移动类BUFF
				float rate = ((ChangeSpeedDeBuff)buffBase).speedRate();
				
				//动态光效处理，但是由于部分buff影响0.2的速度，这类型的buff不会消除
				if (rate < 1) {
					buffBase.exit();
					attackeeNpcCtl.buffList.RemoveAt(i);
				}
			} else if (buffBase is PropertyBuff) {
				//属性BUFF
				List<AttributeBuffBean> beans = ((PropertyBuff)buffBase).getBuff();
				foreach (AttributeBuffBean bean in beans) {
					// A PropertyBuff goes as soon as any one of its entries is below 1; the break
					// stops a second RemoveAt at the same index.
					if (bean.value < 1) {
						buffBase.exit();
						attackeeNpcCtl.buffList.RemoveAt(i);
						break;
					}
				}
			} else if (buffBase is SmallDebuff) {
				//绕开技能
				buffBase.exit();
				attackeeNpcCtl.buffList.RemoveAt(i);
			} else if (buffBase is SlientDeBuff) {
				//沉默debuff
				buffBase.exit();
				attackeeNpcCtl.buffList.RemoveAt(i);
			}
		}
	}
	/// <summary>
	/// Only clears ImmunityDamageTimeBuff entries, and only for a type 23 skill; any other skill
	/// type leaves the list unchanged, and null or dead controllers are skipped.
	/// </summary>
	public static void removeBuff(VoStatusControll attackeeNpcCtl, OrcSkillModel pSkillModel) {
		if (attackeeNpcCtl == null || attackeeNpcCtl.voState is LiveStateDie) return;
		for (int i = attackeeNpcCtl.buffList.Count-1; i >= 0; i--) 
		{
			OrcBuffBase buffBase = attackeeNpcCtl.buffList[i];
			if (pSkillModel.buff_type == 23 && buffBase is ImmunityDamageTimeBuff) {
				((ImmunityDamageTimeBuff)buffBase).exit();
				attackeeNpcCtl.buffList.RemoveAt(i);
			}
		}
	}
}
