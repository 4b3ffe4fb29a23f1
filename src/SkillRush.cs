/*
 * Charge skill that dashes the caster at four times its move speed toward its target. The charge
 * ends once the target is inside the caster's attack distance, and the caster then hands over to
 * PREPARE_ATTACK. castCondition admits only targets between the attack range and 10 units. enter
 * starts a 4x run animation and faces the target. updateCasting moves the caster each frame until
 * it is in range, then stuns a target that is preparing to attack. exit puts the animation speeds
 * back to 1.
 */
using UnityEngine;

public class SkillRush : HeroSkillBase{

	private GameObject _myObj;

	public SkillRush(GameObject pMyObj,OrcSkillModel skillModel):base(pMyObj,skillModel){
		_myObj = pMyObj;
	}

	public SkillRush(GameObject pMyObj,GameObject pTargetObj, OrcSkillModel skillModel):base(pMyObj,skillModel){
		_myObj = pMyObj;
		_targetGo = pTargetObj;
	}

    public override bool castCondition() { 

        VoStatusControll statusControll = _myObj.GetComponent<VoStatusControll>();

        float atk_dist = statusControll.getAttackDistance();

        float dist = Vector3.Distance(_targetGo.transform.position,_myObj.transform.position);

        // The stored-target check needs a gap of more than attack distance + 1. With attack
        // distance 2.5, dist must lie in [3.5, 10]. The overload below only needs dist > 2.5.
        if(dist<atk_dist+1f || dist>10f){
			return false;
		}

        return true;
	}

    public override bool castCondition(GameObject pTarget) { 

        VoStatusControll statusControll = _myObj.GetComponent<VoStatusControll>();

        float atk_dist = statusControll.getAttackDistance();

        float dist = Vector3.Distance(pTarget.transform.position,_myObj.transform.position);

        if(dist<=atk_dist || dist>10f){
			return false;
		}

        return true;
	}

	public override bool enter(){
		
		Debug.Log("skill rush start!!");

		base.enter();

		VoStatusControll statusControll = _myObj.GetComponent<VoStatusControll>();
		
		float attack_distance = statusControll.getAttackDistance();
		
		float dist = Vector3.Distance(_targetGo.transform.position,_myObj.transform.position);
		
		// If already in range, the skill is flagged finished, but the run animation and LookAt
		// below still apply. updateCasting then returns at once.
		if(dist<=attack_distance){
			isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
		}

        if (_myObj.animation != null)
        {
            _myObj.animation.Stop();
            // Indexing "Run" assumes the legacy Animation has a clip of that name.
            _myObj.animation["Run"].speed = 4f;
            _myObj.animation.CrossFade("Run");
        }

        Animator animator = _myObj.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetFloat(ActionUtil.ACTION_MOVE, 1f);
            animator.speed = 4f;
        }

		_myObj.transform.LookAt(_targetGo.transform);

		return true;
	}

    public override void updateCasting()
    {
		if(isFinish){
			return;
		}

		// A lost target ends the charge with a null nextTarget.
		if(_targetGo == null){
			isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
			return;
		}
		
		VoStatusControll statusControll = _myObj.GetComponent<VoStatusControll>();
		
		float attack_distance = statusControll.getAttackDistance();
		
		float dist = Vector3.Distance(_targetGo.transform.position,_myObj.transform.position);
		
		if(dist<=attack_distance){
			isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
			VoStatusControll targetStatus = _targetGo.GetComponent<VoStatusControll>();
			// Only a target that is itself preparing to attack gets the 1-second LiveStateYun.
			if(targetStatus.voState is LiveStatePrepareAttack){
				targetStatus.voState.transferState(new LiveStateYun(_targetGo, _myObj, 1f));
			}
		}else{
			float move_speed = statusControll.getMoveSpeed();
			// Step per frame = deltaTime * moveSpeed * 4. For example, 0.02 * 4.5 * 4 = 0.36
			// units. MoveTowards never overshoots the target position.
			_myObj.transform.position = Vector3.MoveTowards(_myObj.transform.position,_targetGo.transform.position,Time.deltaTime*move_speed*4);
		}
	}
	
	/// <summary>
	/// Undoes the 4x speed from enter on both animation systems.
	/// </summary>
	public override void exit(){
        if (_myObj.animation != null)
        {
            _myObj.animation["Run"].speed = 1;
        }
		Animator animator = _myObj.GetComponent<Animator>();
		if(animator!=null){
			animator.SetFloat(ActionUtil.ACTION_MOVE,0);
			animator.speed = 1f;
		}
	}
}
