/*
 * Blocks hits for a number of charges taken from buff_value and strikes back at each attacker.
 */
using UnityEngine;

public class ImmunityDamageAndHurtBuff : OrcBuffBase
{

    private int immunityCount;
    public ImmunityDamageAndHurtBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {
        immunityCount = skillModel.buff_value;
    }

    public override void update()
    {
        base.update();
    }

    /// <summary>
    /// Always returns 0. A positive hit uses a charge and ends the buff when the charges run out.
    /// The counterattack runs for any hit that has an attacker, even a zero one: BattleFormula
    /// computes the damage, which is applied with its crit flag.
    /// </summary>
    public float doAction(float damageVal,GameObject attacker)
    {
        if (damageVal >0)
        {
            immunityCount--;
            if (immunityCount <= 0)
            {
                isFinish = true;
            }
        }
        if (attacker != null && _myObj!=null)
        {

            VoStatusControll myControll = _myObj.GetComponent<VoStatusControll>();
            VoStatusControll attackerControill = attacker.GetComponent<VoStatusControll>();
            OrcHurtRet ret = BattleFormula.attack(myControll, attackerControill,_skillModel, _skillLevel);
            attackerControill.decreaseHp((int)ret.damage,_myObj,ret.crit);
            // An attacker in wind-up or idle is moved into the hurt state, which interrupts its
            // attack.
            if (attackerControill.voState is LiveStatePrepareAttack
				||attackerControill.voState is LiveStateIdle)
            {
				attackerControill.voState.transferState(new LiveStateHurt(attacker,_myObj)); // 如果在攻击前摇的时候
			}
        }
        return 0;
    }

    public void addEffect()
    {
        // Adds another buff_value charges on each reapply.
        immunityCount += _skillModel.buff_value;
    }

    public override  void exit()
    {
        base.exit();
    }
}
