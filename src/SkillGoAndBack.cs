/*
 * Throws a large blade that flies out and back. castCondition allows the cast only while the
 * caster's NPCControl is preparing or attacking. enter takes the attackee from that previous
 * state, cross-fades the legacy "Attack02" animation and plays a sound. After 0.1 s the blade
 * spawns 1 unit above the caster and moves along the attack direction at 14 units per second until
 * it is 13 from the caster. It then turns in place and flies back, and the skill finishes when the
 * blade is within 0.5 of the caster. During both flight legs, living objects near the blade are
 * pushed sideways.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillGoAndBack : HeroSkillBase {
	GameObject _myObj;							// the castor
	GameObject _attackee;					
	float _elapseTime;
	float _attackCostTime;	
	bool isDoHurt;

	GameObject _bigBlade;	//大剑 
	
	Vector3 _moveToward;

	/// <summary>
	/// Moves one way through GO, ROTATE and BACK.
	/// </summary>
	BLADE_FLY_STATUS _fly_status;
	
	public SkillGoAndBack(GameObject pMyObj, OrcSkillModel skillModel): base(pMyObj, skillModel) {
		_myObj = pMyObj;		
		
	}
	

	public void setTargetObject(GameObject pTarget) {
		_attackee = pTarget;
	}
	
	public override bool castCondition() {
		NPCControl hsmControl = _myObj.GetComponent<NPCControl>();
		if (hsmControl.voState is LiveStatePrepareAttack || hsmControl.voState is LiveStateAttack)
			return true;
		else
			return false;
	}
	public override bool castCondition(GameObject pTarget) {
		return true;
	}
	
	public override bool enter () {
		base.enter();		
		NPCControl hsmControl = _myObj.GetComponent<NPCControl > ();
		// If the previous state is neither of these, _attackee keeps any value set earlier, for
		// example by setTargetObject.
		if(hsmControl.voStatePrev is LiveStatePrepareAttack) {
			_attackee = ((LiveStatePrepareAttack)hsmControl.voStatePrev).getAttackee ();
		} else if(hsmControl.voStatePrev is LiveStateAttack) {
			_attackee = ((LiveStateAttack)hsmControl.voStatePrev).getAttackee ();
		}
		
		if (_myObj.animation != null) {
			_myObj.animation.Stop ();
			_myObj.animation.CrossFade ("Attack02");
		}
		_elapseTime = 0;
		_attackCostTime = 0.5f;	
		isDoHurt = false;
		AudioMgr.Play (AudioMgr.AudioID.TB_ULT);
		
		return true;
	}
	
	public override void updateCasting () {
		_elapseTime += Time.deltaTime;
		if (_elapseTime >= .1f && !isDoHurt) {
			isDoHurt = true;
			
			GameObject bladeEffect = (GameObject)GameObject.Instantiate(AssetsBundleManager.mInstance.getBigBladeEffect(),
			                                                                 _myObj.transform.position + new Vector3(0, 1, 0),
			                                                                 Quaternion.identity);
			_bigBlade = bladeEffect;
	
			// The direction is captured once and not normalized. MoveTowards aims at position plus
			// this vector, so each step is deltaTime*14 (about 0.23 units per frame at 60 fps)
			// while that vector is longer than the step.
			_moveToward = _attackee.transform.position - _myObj.transform.position;
			bladeEffect.transform.forward = _moveToward;
			_fly_status = BLADE_FLY_STATUS.GO;
		}
		
		if(_bigBlade != null) {
			switch(_fly_status) {
			case BLADE_FLY_STATUS.GO:
				_bigBlade.transform.position = Vector3.MoveTowards(_bigBlade.transform.position, 
				                                                   _bigBlade.transform.position + _moveToward,
				                                                   Time.deltaTime * 14f);
				pushGameObjectCheck();
				// 此处固定的13
				if(Vector3.Distance(_bigBlade.transform.position, _myObj.transform.position) >= 13) {
					_fly_status = BLADE_FLY_STATUS.ROTATE;
					// 设定为回返路程
					_moveToward = _myObj.transform.position - _bigBlade.transform.position;
				}
				break;
			case BLADE_FLY_STATUS.ROTATE:
				Quaternion rotation = Quaternion.LookRotation(_moveToward, Vector3.up);
				_bigBlade.transform.rotation = Quaternion.Slerp(_bigBlade.transform.rotation, rotation, Time.deltaTime * 12);	
				// A dot product of at least 0.999 means the blade faces within about 2.6 degrees
				// of the return direction.
				if(Vector3.Dot(_bigBlade.transform.forward.normalized, _moveToward.normalized) >= 0.999f) {
					_fly_status = BLADE_FLY_STATUS.BACK;
				}
				break;
			case BLADE_FLY_STATUS.BACK:
				_bigBlade.transform.position = Vector3.MoveTowards(_bigBlade.transform.position, 
				                                                   _myObj.transform.position,
				                                                   Time.deltaTime * 14f);
				pushGameObjectCheck();
				// The BACK leg homes on the caster's current position each frame, so it ends even
				// if the caster moved.
				if(Vector3.Distance(_bigBlade.transform.position, _myObj.transform.position) < 0.5f) {
					isFinish = true;
					nextState = VO_STATE.PREPARE_ATTACK;
					nextTarget = _attackee;
					return;
				}
				break;
			}
		}
	}

    /// <summary>
    /// Checks objects from the living-object set for the caster's race. Any within 1.5 of the blade
    /// is sent into the push state, its direction being the flight vector turned 90 degrees about
    /// the vertical axis. The side comes from the cross product's y sign: an object to the right of
    /// the path is pushed right, away from the path.
    /// </summary>
    private void pushGameObjectCheck()
    {
		HashSet<GameObject> targets = OrcFindTargetManager.getLivingObjs(_myObj.GetComponent<VoStatusControll>().raceType);
		foreach(GameObject go in targets){
			if(go == null)
				continue;

			
			NPCControl control = go.GetComponent<NPCControl>();
			// Objects already being pushed are skipped, so the push is not restarted every frame
			// while they stay near the blade.
			if(control.voState is LiveStatePush)
				continue;
			Vector3 vec = go.transform.position - _bigBlade.transform.position;
			if(vec.magnitude < 1.5f)
			{				
				Quaternion q = new Quaternion();
				if(Vector3.Cross(vec, _moveToward).y > 0)
					q.eulerAngles = new Vector3(0, -90, 0);
				else
					q.eulerAngles = new Vector3(0, 90, 0);
				Vector3 pushDir = q * _moveToward;
				control.voState.transferState(new LiveStatePush(go, _myObj, pushDir));
			}
		}
    }

	public override void exit ()
	{
		
		// The blade is destroyed even if it is still mid-flight when the skill exits.
		GameObject.Destroy(_bigBlade);
		Animator _animator = qo.GetComponent<Animator> ();
		if (_animator != null) {
			_animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
