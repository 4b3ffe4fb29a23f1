/*
 * Holds a knockback rate as a fraction, which other code reads through getBeatBackRate.
 */
using UnityEngine;

public class BeatBackBuff : OrcBuffBase {
    private float _beatBackRate;
	public BeatBackBuff(GameObject myObj,GameObject skillCaster,OrcSkillModel skillModel, int pSkillLevel) : base(myObj,skillCaster,skillModel, pSkillLevel) {
        // Example: buff_value 30, level_buff 5 and level 3 give 0.4.
        _beatBackRate = (skillModel.buff_value + _skillModel.level_buff*(_skillLevel-1))/100f;
	}

	/// <summary>
	/// Reapplying restarts the timer and spawns the buff effects again.
	/// </summary>
	public void addEffect() {
        enter();
	}

    public override void update () {
        base.update();
	}
    public float getBeatBackRate() {
        return _beatBackRate;
    }


} 
