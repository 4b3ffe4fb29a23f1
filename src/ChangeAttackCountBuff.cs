/*
 * Exposes an attack rate and lasts until doAction spends its charges or the base timer ends.
 */
using UnityEngine;

public class ChangeAttackCountBuff : OrcBuffBase
{

    public float _normalAttackRate { get; set; }
    private int immunityCount;
    public ChangeAttackCountBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {
        // Example: buff_value 80, level_buff 5 and level 3 give 90, so the rate is 1 - 10 ×
        // buff_rate / 100, which is 0.9 at buff_rate 1.
        _normalAttackRate = 1-(100-(skillModel.buff_value +
			_skillModel.level_buff*(_skillLevel-1)))*buff_rate /100f;
        immunityCount = 1;
    }

    public void addEffect()
    {
        // Each reapply adds one charge and runs enter again.
        immunityCount++;
		enter ();
    }

    public void doAction()
    {
        immunityCount--;
        if (immunityCount == 0)
        {
            isFinish = true;
        }
    }
    public override void update()
    {
        base.update();
    }
}
