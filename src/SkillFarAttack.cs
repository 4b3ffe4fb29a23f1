/*
 * Starts a ranged attack by choosing an attack-flow object from the first dash-separated field of
 * the skill's sub_type and appending it to the caster's attackFlowList. The skill state itself
 * only watches the action animation and keeps turning the caster toward the target. Sub-type 1
 * with target_type 8, 10, 13 or 14 may first switch to the first searched target, and sub-type 9
 * passes a noRepel flag. A sub-type with no branch adds no flow. updateCasting ends the skill once
 * the action state has been played and then left, asking for PREPARE_ATTACK on the same target.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillFarAttack : HeroSkillBase {
	GameObject _myObj;
	OrcSkillModel _skillModel;
	float _attackCostTime;
	protected float _elapseTime;
	protected Transform bulletTransform;
	
	protected float castSkillTime = 0.2f;
	
	protected GameObject explosionGo;
	bool animatorPlaying;	
	
	public AttackFlowStatus mFlowStatus { get; set; }
	
	public SkillFarAttack(GameObject pMyObj, OrcSkillModel skillModel):base(pMyObj, skillModel) {
		_myObj = pMyObj;
		_skillModel = skillModel;
	}
	
	public override bool castCondition ()
	{
		return true;
	}
	
	public override bool castCondition (GameObject pTarget)
	{
		return true;
	}
	
	public override bool enter ()
	{
		base.enter ();

		_elapseTime = 0;
		animatorPlaying = false;
		// With a legacy "Attack01" clip the cost is length divided by speed, so 1.2 s at speed 2
		// gives 0.6 s. Otherwise the cost is the model's delay plus attack_cost.
		if(_myObj.animation!= null && _myObj.animation["Attack01"] != null)
			_attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
		else 
			_attackCostTime = skillModel.delay + skillModel.attack_cost;
		
		VoStatusControll myStatus = _myObj.GetComponent<VoStatusControll>();
		string subType = _skillModel.sub_type;
		// Only the part before the first '-' matters: "5-2" gives 5. A non-integer field makes
		// int.Parse throw.
		int cInSubType = int.Parse(subType.Split('-')[0]);
		if (cInSubType == 1) {
			// For these target types the flow is aimed at the first search result rather than the
			// original target.
			if(_skillModel.target_type.Equals("8") || _skillModel.target_type.Equals("10") 
				|| _skillModel.target_type.Equals("13") || _skillModel.target_type.Equals("14")) {
				List<GameObject> candidates = OrcFindTargetManager.searchTargets(_skillModel.target_type, _targetGo, _myObj, _targetGo.GetComponent<VoStatusControll>().raceType);
				if(candidates != null && candidates.Count > 0) {
					// The original target is kept when the search returns null or an empty list.
					_targetGo = candidates[0];
				}
			}
			myStatus.attackFlowList.Add(new FarAttackFlow(_myObj, _targetGo, _skillModel,_skillLevel));
		} 
		else if (cInSubType == 2) {
			myStatus.attackFlowList.Add(new FarAttackNoMove(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 3) {
			myStatus.attackFlowList.Add(new FarAttackSpitFire(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 4) {
			myStatus.attackFlowList.Add(new FarAttackNoMoveMulti(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 5) {
			// The bow flow is built with the CAST_SKILL status and a false final flag, unlike the
			// other flows.
			myStatus.attackFlowList.Add(new FarAttackFlowBow(_myObj, _targetGo, _skillModel, AttackFlowStatus.CAST_SKILL,_skillLevel, false));
		}
		else if (cInSubType == 7) {
			myStatus.attackFlowList.Add(new FarAttackLineMove(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 8) {
			myStatus.attackFlowList.Add(new FarAttackNoMoveSputter(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 9) {
			bool noRepel = false;
			// noRepel is only set for skill 20010, when the caster's hero quality is at least 3 or
			// its monster model has a positive id and a quality of at least 3.
			if (_skillModel.id == 20010 && _myObj != null) {
				VoStatusControll status = _myObj.GetComponent<VoStatusControll>();
				if ((status.heroCore != null && status.heroCore.mQuality >= 3) || 
						(status.monsterModel.id > 0 && status.monsterModel.quality >= 3)) {
					noRepel = true;
				}
			}
			
			myStatus.attackFlowList.Add(new FarAttackLeap(_myObj, _targetGo, _skillModel,_skillLevel, noRepel));
		}
		else if (cInSubType == 10) {
			myStatus.attackFlowList.Add(new FarAttackLineMoveAuto(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 11) {
			myStatus.attackFlowList.Add(new FarAttackXierfu3(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 12) {
			myStatus.attackFlowList.Add(new FarAttackEffect1(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 13) {
			myStatus.attackFlowList.Add(new FarAttackLineAutoMove(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 14) {
			myStatus.attackFlowList.Add(new FarAttack14(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 15) {
			myStatus.attackFlowList.Add(new FarAttack15(_myObj, _targetGo, _skillModel,_skillLevel));
		}
		else if (cInSubType == 17) {
            myStatus.attackFlowList.Add(new FarAttackHurtAndHeal(_myObj, _targetGo, _skillModel, _skillLevel));
        }

		return true;
	}

	public override void updateCasting ()
	{
		_elapseTime += Time.deltaTime;
		
		Animator _animator = _myObj.GetComponent<Animator> ();
		AnimatorStateInfo st = _animator.GetCurrentAnimatorStateInfo (0);

		// Latch so the end test below fires only after the action state has been seen at least
		// once.
		if(!animatorPlaying) {
			if(st.IsName ("Base Layer." + ActionUtil.getActionById (skillModel.action_index))){
				animatorPlaying = true;
			}
		}
		if (!st.IsName ("Base Layer." + ActionUtil.getActionById (skillModel.action_index))
		    && animatorPlaying) {			
			isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
		} else if(_targetGo) {
			Quaternion rotation = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
			_myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, rotation, Time.deltaTime * 5);
		}
	}

	/// <summary>
	/// Nothing is undone here: the flow added in enter is not removed by this method.
	/// </summary>
	public override void exit ()
	{
	}

}
