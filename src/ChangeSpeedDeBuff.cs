/*
 * Exposes a speed rate for other code and, on the first update, sets the animator speed to the
 * inverse of the holder's skill cooldown rate; exit puts the speed back to 1.
 */
using UnityEngine;

public class ChangeSpeedDeBuff : OrcBuffBase
{

    public float _newRate { get; set; }
    private bool isSpeedInit;
    public ChangeSpeedDeBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {

        // Example: buff_value 70, level_buff 5 and level 1 give 1 - 30 × buff_rate / 100. That is
        // 0.7 at buff_rate 1 and 0.76 at 0.8.
        _newRate = 1 - (100 - (skillModel.buff_value +
            _skillModel.level_buff * (_skillLevel - 1)))*buff_rate /100f;
        isSpeedInit = false;
    }

    public void addEffect()
    {
        enter();
    }

    public override void update()
    {
        base.update();
        // Runs once, so a later change in cooldown rate is not picked up.
        if (!isSpeedInit)
        {
            float skillCdRate = _myObj.GetComponent<VoStatusControll>().getSkillCdRate();
            _myObj.GetComponent<Animator>().speed = 1 / skillCdRate;
            isSpeedInit = true;
        }
    }

    public float speedRate()
    {
        return _newRate;
    }

    public override void exit() 
    {
        base.exit();
       Animator myAnimator = _myObj.GetComponent<Animator>();
       if (myAnimator != null)
       {
           myAnimator.speed = 1f;
       }
    }

}
