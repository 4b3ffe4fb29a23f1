/*
 * Deals periodic damage, credited to the caster, until the base timer ends.
 */
using UnityEngine;

public class HurtDeBuff : OrcBuffBase
{
    private int hurtCount;
    public HurtDeBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel,int pSkillLevel)
        : base(myObj, skillCaster, skillModel,pSkillLevel)
    {
        hurtCount = 0;
    }

    public override void update()
    {
        // Stops ticking once finished, even though elapsed time would still pass later thresholds.
        if (isFinish)
        {
            return;
        }
        base.update();
        // Ticks fall at 0.4 s, 1.4 s, 2.4 s and so on, at most one per frame. Example per tick:
        // buff_value 50, level_buff 5, level 3 and buff_rate 0.8 give 48.
        if (_elapseTime > 0.4f + hurtCount*1)
        {
            doHurt((int)(_skillModel.buff_value * buff_rate+_skillModel.level_buff*(_skillLevel-1)*buff_rate));
            hurtCount++;
        }
    }

    public void doHurt(int damageVal)
    {

        VoStatusControll _statusControll = _myObj.GetComponent<VoStatusControll>();
        if (_statusControll !=null && _statusControll.myHp>0)
        {
            _statusControll.decreaseHp(damageVal,buffCaster,false);
        }
    }

    /// <summary>
    /// Restarting the timer also clears hurtCount so ticks follow the new schedule
    /// from the start.
    /// </summary>
    public void addEffect() {
        _elapseTime = 0;
        hurtCount = 0;
    }
}
