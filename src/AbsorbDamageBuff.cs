/*
 * Shields the holder against the damage kinds listed in buff_prop_type. Each covered hit is
 * subtracted from the remaining amount, and the buff finishes when that runs out; uncovered kinds
 * pass through untouched.
 */
using UnityEngine;

public class AbsorbDamageBuff : OrcBuffBase {

    private float absorbDamage;
    private bool doPhysical;
    private bool doMagic;
    public AbsorbDamageBuff(GameObject myObj,GameObject skillCaster,OrcSkillModel skillModel, int pSkillLevel) : base(myObj,skillCaster,skillModel, pSkillLevel) {
        // Self-cast shields multiply their level bonus by six. Example: buff_value 100, level_buff
        // 10 and level 3 give 220 when self-cast and 120 otherwise.
        int type = myObj==skillCaster ? 6 :1;
        absorbDamage = skillModel.buff_value + skillModel.level_buff*(_skillLevel-1)*type;
        // Ids are separated by '-': 3 enables physical, 4 enables magic, other ids are ignored and
        // a non-numeric id throws.
        string[] idArrStr = skillModel.buff_prop_type.Split('-');
        foreach (string idStr in idArrStr)
        {
            int id = int.Parse(idStr);
            if (id == 3)
            {
                doPhysical = true;
            }else if (id == 4){
                doMagic = true;
            }
        }
    }

	public override void update () {
		base.update ();
	}

    public float doAbsorb(float damageVal,bool isPhysicalAttack)
    {
        if ((isPhysicalAttack && !doPhysical) || (!isPhysicalAttack && !doMagic))
        {
            return damageVal;
        }
        float outVal = damageVal;
        // A hit equal to or above the remainder returns the excess and ends the buff.
        if (absorbDamage > damageVal)
        {
            absorbDamage -= damageVal;
            outVal = 0;
        }
        else
        {
            outVal = damageVal - absorbDamage;
            absorbDamage= 0;
			isFinish = true;
        }
        return outVal;
    }

    /// <summary>
    /// Stacks onto the remaining shield rather than replacing it, and restarts the duration.
    /// </summary>
    public void addEffect() {
        absorbDamage += _skillModel.buff_value + _skillModel.level_buff*(_skillLevel-1);
        _elapseTime = 0;
    }


}
