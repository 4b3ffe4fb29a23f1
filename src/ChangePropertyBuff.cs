/*
 * Holds an attack multiplier that addOnEffect raises in stacks.
 */
using UnityEngine;

public class ChangePropertyBuff : OrcBuffBase
{

    public float _normalAttackRate { get; set; }
    private float baseAddon;

    public ChangePropertyBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {
        // Example: buff_value 150 at level 1 gives 1.5.
        baseAddon = (skillModel.buff_value + _skillModel.level_buff*(_skillLevel-1))/100f;
        _normalAttackRate = baseAddon;
    }
    
    public void addEffect()
    {
       // Reapplying only restarts timing and effects; the rate stays unchanged.
       enter();
    }

	public void addOnEffect()
	{
		int sceneId  =SingletonUnity<LongExistManager>.Instance.getSceneId();
		// Each stack adds baseAddon - 1. With 1.5 that is +0.5 per stack, or +0.125 in scenes 102
		// and 103.
		if (sceneId ==102 || sceneId ==103) {
			_normalAttackRate +=(baseAddon -1)/4;
 		} else{
			_normalAttackRate +=(baseAddon -1);
		}
	}

    public override void update()
    {
        base.update();

    }
}
