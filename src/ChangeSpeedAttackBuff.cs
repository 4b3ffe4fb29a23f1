/*
 * Enlarges the holder to 1.6 times unit scale and exposes a speed rate. On its first update it
 * sets the animator speed from the holder's skill cooldown rate. exit restores speed 1 and unit
 * scale.
 */
using UnityEngine;

public class ChangeSpeedAttackBuff : OrcBuffBase
{

    public float _newRate { get; set; }
    private bool isSpeedInit;
    public ChangeSpeedAttackBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {
		 
        _newRate = 1-(100-(skillModel.buff_value + 
			_skillModel.level_buff*(_skillLevel-1)))*buff_rate/100f;
        myObj.transform.localScale = Vector3.one * 1.6f;
        isSpeedInit = false;
    }

    public void addEffect()
    {
        enter();
    }

    public override void update()
    {
        base.update();
        if (!isSpeedInit)
        {
            float skillCdRate = _myObj.GetComponent<VoStatusControll>().getSkillCdRate();
            // Example: a cooldown rate of 0.8 gives animator speed 1.25.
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
        // Resets to unit scale, not to whatever scale the holder had before the buff.
        _myObj.transform.localScale = Vector3.one;
    }

}
