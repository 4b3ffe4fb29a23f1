/*
 * Base flow with the opening stage replaced: enter does nothing, and the constructor starts at the
 * stage the caller chooses, after which the base switchStatus and update drive it.
 */
using UnityEngine;
public class FarAttackFlowFlatBow : FarAttackFlow
{
	AttackFlowStatus _initStatus;
	
	public FarAttackFlowFlatBow(GameObject pAttacker,
	                         GameObject pAttackee,
	                         OrcSkillModel skillModel,
	                         AttackFlowStatus pInitStatus, int pSkillLevel) 
	:base(pAttacker,pAttackee,skillModel,pSkillLevel)
	{
		_initStatus = pInitStatus;
		switchStatus (_initStatus);
	}
	
	
	public override void enter ()
	{
	}
}
