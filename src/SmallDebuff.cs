/*
 * Shrinks the holder to half unit scale and exposes an attack rate. exit restores unit scale
 * before the base removes the effects.
 */
using UnityEngine;

public class SmallDebuff : OrcBuffBase
{

    public float _normalAttackRate { get; set; }
    public SmallDebuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {
        _normalAttackRate = 1 - (100 - (skillModel.buff_value +
			_skillModel.level_buff * (_skillLevel - 1))) * buff_rate / 100f;
         // Only construction sets this scale; addEffect does not shrink the holder again.
         myObj.transform.localScale = Vector3.one /2f;
    }

    public void addEffect()
    {
        enter();
    }

    public override void update()
    {
        base.update();
    }

    public override void exit() {
        _myObj.transform.localScale = Vector3.one;
        base.exit();
    }
    
}
