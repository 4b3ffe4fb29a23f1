/*
 * Turns an object's buff lists into combat figures: a damage rate, a move speed, a skill cooldown
 * rate and the SP granted on a death. Each scan of the general buff list stops at the first buff
 * of a recognised type, so list order decides which buff counts.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;

public class VoDamageManager {

	public VoDamageManager () {
	}
	//返回伤害系数
	public float getDamageRate(List<OrcBuffBase> buffList,List<Buff4Skill> buffSkillList){
		// An empty list or a list with no recognised buff gives 1.
		float rate = 1f;
		foreach(OrcBuffBase tmpBuff in buffList){
			if (tmpBuff is SmallDebuff) {
				rate = ((SmallDebuff)tmpBuff)._normalAttackRate;
				break;
			} else if (tmpBuff is ChangeSpeedAttackBuff) {
				rate = ((ChangeSpeedAttackBuff)tmpBuff)._newRate;
				break;
			} else if (tmpBuff is ChangeAttackCountBuff) {
				rate = ((ChangeAttackCountBuff)tmpBuff)._normalAttackRate;
				((ChangeAttackCountBuff)tmpBuff).doAction();
				break;
			} else if (tmpBuff is ChangePropertyBuff) {
				rate = ((ChangePropertyBuff)tmpBuff)._normalAttackRate;
				break;
			}
		}
		return rate;
	}

	public float getMoveSpeed(float baseMoveSpeed,List<OrcBuffBase> buffList){
		float rate = 1f;
		foreach(OrcBuffBase tmpBuff in buffList){
			if (tmpBuff is ChangeSpeedAttackBuff) {
				rate = ((ChangeSpeedAttackBuff)tmpBuff).speedRate();
				break;
			} else if (tmpBuff is ChangeSpeedDeBuff) {
				rate = ((ChangeSpeedDeBuff)tmpBuff).speedRate();
				break;
			} 
		}
		// For example, a base speed of 5 with a speedRate of 0.8 gives 4.
		return baseMoveSpeed*rate;
	}

	public float getSkillCdRate(List<OrcBuffBase> buffList,LongBuffSpeed longBuffSpeed,List<Buff4Skill> buffSkillList,OrcHeroBean heroBean){
		float rate = 1f;
		foreach(OrcBuffBase tmpBuff in buffList){
			if (tmpBuff is ChangeSpeedAttackBuff) {
				rate = ((ChangeSpeedAttackBuff)tmpBuff).speedRate();
				break;
			} else if (tmpBuff is ChangeSpeedDeBuff) {
				rate = ((ChangeSpeedDeBuff)tmpBuff).speedRate();
				break;
			} 
		}
		//是否有乘波者buff
		float longBuffSpeedRate = 1.0f;
		if(longBuffSpeed != null)
		{
			longBuffSpeedRate = longBuffSpeed.getSpeedUpRate();
		}

		//减小攻击间隔系数
		float finalSpeedRate = 1.0f;
				// Both above 1 takes the larger (1.3 and 1.2 give 1.3), both below 1 takes the
				// smaller (0.8 and 0.9 give 0.8), any other mix multiplies (1.3 and 0.8 give
				// 1.04).
				if (rate > 1.0f && longBuffSpeedRate > 1.0f)
				{
					finalSpeedRate = rate > longBuffSpeedRate ? rate : longBuffSpeedRate;
				}
				else if(rate < 1.0f &&  longBuffSpeedRate < 1.0f)
				{
					finalSpeedRate = rate > longBuffSpeedRate ? longBuffSpeedRate : rate;
				}
				else
				{
					finalSpeedRate = rate*longBuffSpeedRate;
				}

		//纳尔 三格子 百分比攻击速度
		float skillValueSumPercent = 0.0f;
		foreach(Buff4Skill tmpBuff4Skill in buffSkillList){
			if (tmpBuff4Skill.type == 1 && tmpBuff4Skill.is_percent) {
				skillValueSumPercent += tmpBuff4Skill.value;
			}
		}

		//单位装备攻击速度加成
		float heroEquitSpeedSum = 0.0f;
		if(heroBean != null && heroBean.attack_speed != 0)
		{
			// attack_speed is in thousandths: 150 adds 0.15.
			heroEquitSpeedSum = heroBean.attack_speed/1000.0f;
		}
		finalSpeedRate = finalSpeedRate*(1.0f+skillValueSumPercent+heroEquitSpeedSum);
		
		// The result is the inverse of the speed factor: 1.3 × (1 + 0.1 + 0.15) = 1.625 returns
		// about 0.615.
		return 1/finalSpeedRate;
	}

	public int  dieAddSp(List<Buff4Skill> buffSkillList){
		// The base of 300 is changed by each type 9 buff in list order and truncated at every
		// step: +20 then +10% gives 352, while +10% then +20 gives 350.
		int bonusSp = 300;
		foreach(Buff4Skill tmpBuff4Skill in buffSkillList){
			if (tmpBuff4Skill.type == 9 ) {
				if( tmpBuff4Skill.is_percent){
					bonusSp = (int)((float)bonusSp*(1.0f+tmpBuff4Skill.value));
				}else{
					bonusSp = (int)((float)bonusSp + tmpBuff4Skill.value);
				}
			}
		}
		return bonusSp;
	}
}
