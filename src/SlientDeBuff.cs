/*
 * Adds no behaviour of its own: timing and effects come from the base, and reapplying runs enter
 * again.
 */
using UnityEngine;

public class SlientDeBuff : OrcBuffBase
{

    public SlientDeBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {

    }

    public void addEffect()
    {
        enter();
    }

    public override void update()
    {
        base.update();
    }

    
}
