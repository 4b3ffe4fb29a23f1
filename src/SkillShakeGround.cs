/*
 * Ground-slam skill, castable only while the caster's NPCControl is preparing to attack. enter
 * takes the attackee from that previous state, plays the legacy "Attack02" clip and a sound. 0.1
 * seconds into the cast, once only, every living unit of the attackee's race within 15 units of
 * the caster is stunned for 1.6 seconds and a ground effect is spawned. The skill finishes once
 * the animator has entered the skill state and then left it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillShakeGround : HeroSkillBase{

	private GameObject _myObj;
	
    private GameObject _targetObj;

    private float _elapseTime;

    private bool isDoHurt;
	
	private float _attackCostTime;

    private GameObject groundEffect;

    private bool animatorPlaying;
	
	public SkillShakeGround(GameObject pMyObj,OrcSkillModel skillModel):base(pMyObj,skillModel){
		_myObj = pMyObj;
	}
	
	public override bool castCondition(){
		NPCControl npc = _myObj.GetComponent<NPCControl>();
		if(npc.voState is LiveStatePrepareAttack){
			return true;
		}
		return false;
	}
	
	public override bool castCondition(GameObject pTarget){ return true; }

	public override bool enter(){
		
		base.enter();
		
		NPCControl npc = _myObj.GetComponent<NPCControl>();
		
        if (_myObj.animation != null)
        {
            _myObj.animation.Stop();
            _myObj.animation.CrossFade("Attack02");
        }
		
        // This cast requires voStatePrev to be a LiveStatePrepareAttack, which the castCondition
        // above checks for via voState. Any other type throws InvalidCastException.
        _targetObj = ((LiveStatePrepareAttack)npc.voStatePrev).getAttackee();
		
        _elapseTime = 0f;
        isDoHurt = false;

        animatorPlaying = false;

        if (_myObj.animation != null && _myObj.animation["Attack02"] != null)
        {
            // Clip duration in seconds: a 1.2 s clip at speed 2 gives 0.6. Without the clip, 0.5
            // is used.
            _attackCostTime = _myObj.animation["Attack02"].length / _myObj.animation["Attack02"].speed;
        }
        else
        {
            _attackCostTime = 0.5f;
        }

		AudioMgr.Play(AudioMgr.AudioID.SE_Skill_Att, null, 1.0f, false);
		
		return true;
	}
	
	public override void updateCasting(){

		_elapseTime += Time.deltaTime;

        // isDoHurt limits the stun to the first frame at or after 0.1 s.
        if (_elapseTime >= 0.1f && !isDoHurt)
        {
            isDoHurt = true;

            NPCControl npc = _targetObj.GetComponent<NPCControl>();

            // Uses the attackee's race, so the attackee and its allies are hit, not the caster's
            // side.
            HashSet<GameObject> livingSet = OrcFindTargetManager.getLivingObjs(_targetObj.GetComponent<VoStatusControll>().raceType);

            List<GameObject> beJumpList = new List<GameObject>();

            foreach (GameObject go in livingSet)
            {
                if (go.GetComponent<NPCControl>().voState is LiveStateDie)
                {
                    continue;
                }
                // 3D distance, inclusive: a unit exactly 15 units away is stunned.
                if (Vector3.Distance(go.transform.position, _myObj.transform.position) <= 15f)
                {
                    beJumpList.Add(go);
                }
            }

            foreach (GameObject go in beJumpList)
            {
                // Units are stunned in any non-dead state, even mid-skill.
                go.GetComponent<NPCControl>().voState.transferState(new LiveStateYun(go,_myObj,1.6f));
            }

            groundEffect = (GameObject)GameObject.Instantiate(AssetsBundleManager.mInstance.getShakeGroundEffect(), _myObj.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
            // Spawned 0.5 units above the caster at three times its size.
            groundEffect.transform.localScale = new Vector3(3f, 3f, 3f);
        }

        Animator animator = _myObj.GetComponent<Animator>();

        AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);

        if (!animatorPlaying)
        {
            if (currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }

        // Unlike enter, this path assumes the caster has an Animator.
        if (!currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
        {
            isFinish = true;
            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetObj;
        }
    }
}
