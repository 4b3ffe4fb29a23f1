/*
 * Skill base created with a null owner whose own setTargetObject discards the target.
 */
using UnityEngine;

public abstract class HeroSkillNative : HeroSkillBase {
	public HeroSkillNative(OrcSkillModel pSkillModel) : base(null, pSkillModel) {

	}
	virtual public void setTargetObject(GameObject pTarget) {

	}
}
