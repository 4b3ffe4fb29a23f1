/*
 * Blocks whole hits for a number of charges taken from buff_value.
 */
using UnityEngine;

public class ImmunityDamageBuff : OrcBuffBase
{

    private int immunityCount;
    public ImmunityDamageBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {
        immunityCount = skillModel.buff_value;
    }

    public override void update()
    {
        base.update();
    }

    /// <summary>
    /// Always returns 0. Only positive hits use a charge, and the buff finishes when the count
    /// reaches zero.
    /// </summary>
    public int doAction(int damageVal)
    {
        if (damageVal > 0)
        {
            immunityCount--;
            if (immunityCount == 0)
            {
                isFinish = true;
            }
        }
        return 0;

    }

    public void addEffect()
    {
        // Adds one charge per reapply.
        immunityCount++ ;
    }
}
