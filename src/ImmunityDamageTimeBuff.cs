/*
 * Cancels every hit of the covered kinds until the base timer ends, while uncovered kinds pass
 * through.
 */
using UnityEngine;

public class ImmunityDamageTimeBuff : OrcBuffBase
{
    private bool doPhysical;
    private bool doMagic;

    public ImmunityDamageTimeBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {

        // Ids are separated by '-': 1 covers physical, 2 covers magic, other ids are ignored and a
        // non-numeric id throws.
        string[] idArrStr = skillModel.buff_prop_type.Split('-');
        foreach (string idStr in idArrStr)
        {
            int id = int.Parse(idStr);
            if (id == 1)
            {
                doPhysical = true;
            }
            else if (id == 2)
            {
                doMagic = true;
            }
        }
    }

    public override void update()
    {
        base.update();
    }

    public float doAction(float damageVal,bool isPhysicalAttack)
    {
        if ((isPhysicalAttack && !doPhysical) || (!isPhysicalAttack && !doMagic))
        {
            return damageVal;
        }
        return 0;

    }

    public void addEffect()
    {
        // Reapplying restarts the duration without spawning the effects again.
        _elapseTime = 0;
    }
}
