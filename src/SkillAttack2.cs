/*
 * Runs a ground-slam skill. After skillModel.delay it spawns a start effect in front of the
 * caster. It then damages, knocks back, bounces and stuns every living unit of the target's race
 * near the target, shakes the camera and launches a travelling rock effect. enter resets the
 * per-cast state and starts the animation. updateCasting runs each frame and fires the hit once,
 * then ends the skill when the Animator leaves the skill's state after having entered it. exit
 * removes the start effect and clears the Animator flag.
 */
using UnityEngine;
using System.Collections;

public class SkillAttack2 : HeroSkillBase {
    
    private GameObject _myObj;
    private GameObject _startFx;
    private GameObject _fireRockFx;
    /// <summary>
    /// Seconds since enter; it is compared against skillModel.delay to decide the single frame on
    /// which the hit fires.
    /// </summary>
    private float _elapseTime;
    private float _attackCostTime;
    /// <summary>
    /// Latch so the area hit, camera shake and rock launch run only on the first frame whose
    /// elapsed time reaches the delay.
    /// </summary>
    private bool isDoHurt;
	/// <summary>
	/// Set once the Animator reports the skill's state. Right after enter the Animator may still
	/// show the previous state, so without this flag the end check would finish the skill at once.
	/// </summary>
	private bool animatorPlaying;
	
	public SkillAttack2(GameObject pMyObj, OrcSkillModel pSkillModel) : base(pMyObj, pSkillModel)
	{
		_myObj = pMyObj;
	}
	
    /// <summary>
    /// Allowed only while the caster is preparing an attack or already skilling; the overload below
    /// applies the same test and ignores its target.
    /// </summary>
    public override bool castCondition()
    {
        VoStatusControll myVoStatus = _myObj.GetComponent<VoStatusControll>();
        if (myVoStatus.voState is LiveStatePrepareAttack || myVoStatus.voState is LiveStateSkilling)
		{
			return true;
		}
		
		return false;
    }
	public override bool castCondition(GameObject pTarget)
	{
		VoStatusControll myVoStatus = _myObj.GetComponent<VoStatusControll>();
		if (myVoStatus.voState is LiveStatePrepareAttack || myVoStatus.voState is LiveStateSkilling)
		{
			return true;
		}
		
		return false;
	}
	
    /// <summary>
    /// Starts both the legacy Animation clip and the Animator action when each is present. It then
    /// resets the timer and latches so a reused instance starts a fresh cast.
    /// </summary>
    public override bool enter()
    {
		base.enter();
        if ( _myObj.animation!= null)
        {
            _myObj.animation.Stop();
            _myObj.animation.CrossFade("Attack02");
        }
		
		Animator animator = _myObj.GetComponent<Animator>();
		if (animator != null)
		{
			ActionUtil.PlayAction(animator, skillModel);
		}
		
        _elapseTime = 0f;
        _attackCostTime = skillModel.attack_cost;		
		
		isDoHurt = false;
		animatorPlaying = false;
		
        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;
        if (_elapseTime >= skillModel.delay && !isDoHurt)
		{
			// Here skeleton_path holds two numbers split by '|': a height, then a forward offset.
			// For "1.5|2" the effect spawns 1.5 above the caster and 2 units ahead along its
			// facing. Invariant culture makes '.' the decimal separator.
			string[] skeletonFeatures = skillModel.skeleton_path.Split('|');
			_startFx = (GameObject)Object.Instantiate(Resources.Load(skillModel.start_fx),
				_myObj.transform.position + new Vector3(0, float.Parse(skeletonFeatures[0], System.Globalization.CultureInfo.InvariantCulture), 0) + float.Parse(skeletonFeatures[1], System.Globalization.CultureInfo.InvariantCulture) * _myObj.transform.forward,
				Quaternion.identity);
			
            isDoHurt = true;
            // Candidates are all living objects of the target's race. The loop keeps those not
            // dead and closer than 8 units to the target, not to the caster.
            System.Collections.Generic.HashSet<GameObject> enemyList = OrcFindTargetManager.getLivingObjs(_targetGo.GetComponent<VoStatusControll>().raceType);
            foreach (GameObject each in enemyList){
				if (each == null) continue;
				VoStatusControll eachVoStatus = each.GetComponent<VoStatusControll>();
                if (eachVoStatus.voState is LiveStateDie) continue;
                if (Vector3.Distance(each.transform.position, _targetGo.transform.position) < 8f)
                {
                    OrcHurtRet hurtInfo = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), eachVoStatus, skillModel, _skillLevel);
                    eachVoStatus.decreaseHp((int)hurtInfo.damage, qo, hurtInfo.crit);
                    OrcSkillManager.beatBack(each, _myObj);
                    // The two tweens make a hop: up 0.5 starting at 0.1 s over 0.2 s, then down
                    // 0.5 starting at 0.3 s, so the net vertical change is zero.
                    iTween.MoveBy(each, iTween.Hash("y", 0.5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none,"delay", 0.1f, "time", 0.2));
                    iTween.MoveBy(each, iTween.Hash("y", -0.5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none,"delay", 0.3f,"time", 0.2));
                    // Only units that survived the damage above are interrupted and stunned; 2f is
                    // passed as the LiveStateYun duration argument.
                    if (!(eachVoStatus.voState is LiveStateDie))
                    {				
						eachVoStatus.interruptFarAttack();
                        eachVoStatus.voState.transferState(new LiveStateYun(each, _myObj, 2f));
                    }
                }
            }
            Camera.main.GetComponent<MouseFollow_ForRPG_CSharp>().doShakeCamera(5);
            // The coroutine is hosted on the caster's VoStatusControll rather than on this skill,
            // so the rock keeps flying after exit.
            _myObj.GetComponent<VoStatusControll>().StartCoroutine(fireRockEffect(_myObj, _targetGo));
        }

		Animator animator = _myObj.GetComponent<Animator>();
		AnimatorStateInfo currState = animator.GetCurrentAnimatorStateInfo(0);
		
		if (!animatorPlaying)
		{
			// The Animator state name is "Base Layer." plus the action name looked up from
			// action_index, the same name PlayAction starts.
			if (currState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
			{
				animatorPlaying = true;
			}
		}
		
        if (!currState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) // the animation is over
            && animatorPlaying)
        {
            // Ending hands control back to attack preparation against the same target.
            isFinish = true;
            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetGo;
        }
        else if ((bool)_targetGo)
        {
            // While the skill runs, the caster keeps turning toward the target. Slerp by
            // deltaTime*5 closes about a twelfth of the remaining angle per frame at 60 fps.
            Quaternion targetRotation = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);        
            _myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, targetRotation, Time.deltaTime *5);
        }
    }
    /// <summary>
    /// Spawns move_fx 1.3 units ahead of the attacker, toward the attackee. It then pushes the
    /// effect 0.5 units per frame along that fixed direction until it is 12 units from the start:
    /// 1.3 + 0.5 × 22 = 12.3, so about 22 frames. Finally it destroys the effect. The direction is
    /// captured once, so the rock does not follow a moving target.
    /// </summary>
    private IEnumerator fireRockEffect(GameObject attacker, GameObject attackee)
    {
        Vector3 startPosition = attacker.transform.position;
        Vector3 moveToward = attackee.transform.position - attacker.transform.position;
        _fireRockFx = (GameObject)Object.Instantiate(Resources.Load(skillModel.move_fx), attacker.transform.position + moveToward.normalized * 1.3f, Quaternion.identity);
        while (Vector3.Distance(_fireRockFx.transform.position, startPosition) < 12f)
        {
            _fireRockFx.transform.position += moveToward.normalized * 0.5f;
            yield return new WaitForEndOfFrame();
        }
        Object.Destroy(_fireRockFx);
        yield return null;
    }

    /// <summary>
    /// The rock effect is left alone here; its coroutine destroys it. Clearing the action's bool
    /// lets the Animator leave the skill state.
    /// </summary>
    public override void exit()
    {
        if (_startFx != null)
        {
            Object.Destroy(_startFx);
        }
        Animator animator = _myObj.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
    }
}
