/*
 * Scales incoming damage by a fixed rate while active.
 */
using UnityEngine;

public class ReduceDamageBuff : OrcBuffBase {
    private float _reduceRate;
    public ReduceDamageBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {
        // Higher levels lower the rate. Example: buff_value 80, level_buff 5 and level 3 give 0.7,
        // so a 100 hit becomes 70.
        _reduceRate = (skillModel.buff_value-skillModel.level_buff *(pSkillLevel-1)) / 100f;

    }

    public override void update()
    {
        base.update();
    }

    public int doReduceHurt(int damageVal)
    {
        float outVal = damageVal * _reduceRate;

        // The cast truncates toward zero.
        return (int)outVal;
    }

    //重置伤害减免计时器
    public void resetTime()
    {
        _elapseTime = 0;
    }        
}
