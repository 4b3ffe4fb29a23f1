/*
 * Runs a skill that swaps positions with the target and then strikes it. Timing follows the
 * Animator's normalized time in the skill state, so skillModel.delay is a fraction of the
 * animation. The swap happens in the window from delay to delay + 0.15. The damage follows in the
 * window from delay + 0.06 to delay + 0.15, only after the swap. The skill ends when the Animator
 * leaves the state after having entered it, and exit destroys the spawned effects.
 */
using UnityEngine;

public class SkillChangePlace : HeroSkillBase {
    
    private GameObject _myObj;
    private OrcSkillModel _skillModel;
	
	private float _elapseTime;
	/// <summary>
	/// Set when the swap has happened; damage is gated on it, so a strike never lands without a
	/// prior swap.
	/// </summary>
	private bool isDoHurt;
    /// <summary>
    /// Set once damage and the hit effect have been applied, so they run only once per cast.
    /// </summary>
    private bool isDecreaseHp;
	
    private GameObject lightObj;
    private GameObject effectObj;
	private GameObject startFxGo;
	
	private bool animatorPlaying;
	private int _targetRace;
	
	public SkillChangePlace(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel)
	{
		_myObj = pMyObj;
		_skillModel = skillModel;
	}
	
	public override bool castCondition()
	{
		return true;
	}
	public override bool castCondition(GameObject pTarget)
	{
		return true;
	}
	public override bool enter()
	{
		base.enter();
		Animator animator = _myObj.GetComponent<Animator>();
		if (animator != null)
		{
			ActionUtil.PlayAction(animator, skillModel);
		}
		
		_elapseTime = 0f;
		isDoHurt = false;
        isDecreaseHp = false;
		animatorPlaying = false;
		
		// The start effect is created unconditionally at the position of the object held in qo.
		startFxGo = (GameObject)Object.Instantiate(Resources.Load(_skillModel.start_fx),
			qo.transform.position, Quaternion.identity);
		
		// The race is stored at enter; it is not read elsewhere in this class.
		_targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
		
		return true;
	}
	
	public override void updateCasting()
	{
		_elapseTime += Time.deltaTime;
		
		Animator animator = _myObj.GetComponent<Animator>();
		AnimatorStateInfo currState = animator.GetCurrentAnimatorStateInfo(0);
		
		if (currState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
		{
            // Normalized time counts whole plays of the clip. With delay 0.3 the swap window is
            // 0.30 to 0.45 of the animation. If no frame falls inside it, the swap and the damage
            // are both skipped.
            if (currState.normalizedTime >= skillModel.delay)
            {
                if (currState.normalizedTime < skillModel.delay + 0.15f && !isDoHurt)
                {
                    Vector3 prevPos = _myObj.transform.position;
                    Vector3 targetPos = _targetGo.transform.position;
                    // Positions are exchanged directly, with no movement in between. The
                    // travelling effect spawns 0.5 above the caster's new spot and faces the
                    // caster's forward.
                    _myObj.transform.position = targetPos;
                    _targetGo.transform.position = prevPos;
                    if (_skillModel.move_fx.Length > 0)
                    {
                        lightObj = (GameObject)Object.Instantiate(Resources.Load(_skillModel.move_fx),
                            _myObj.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
                        lightObj.transform.forward = _myObj.transform.forward;
                    }
                    isDoHurt = true;
                }
            }
		}

		if (currState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
		{
            // The damage window starts 0.06 later than the swap window; with delay 0.3 it is 0.36
            // to 0.45.
            if (currState.normalizedTime >= (skillModel.delay + 0.06f))
            {
                if (currState.normalizedTime < (skillModel.delay + 0.15f) && isDoHurt && !isDecreaseHp)
                {
                    VoStatusControll eachVoStatus = _targetGo.GetComponent<VoStatusControll>();
                    VoStatusControll myVoStatus = qo.GetComponent<VoStatusControll>();
                    // A target already at zero hp takes no damage, knock-back or follow-up
                    // effects, but it still gets the hit effect.
                    if (eachVoStatus.myHp > 0)
                    {
                        OrcHurtRet hurtInfo = BattleFormula.attack(myVoStatus, eachVoStatus, _skillModel, _skillLevel);
                        eachVoStatus.decreaseHp((int)hurtInfo.damage, qo, hurtInfo.crit);
                        OrcSkillManager.beatBack(_targetGo, qo);
						// afterSkillFx runs right after the damage, receiving the target, the
						// caster, the model and the level.
						OrcBuffManager.afterSkillFx(_targetGo, _myObj, _skillModel, _skillLevel);
                    }
                    if (_skillModel.hit_fx.Length > 0)
                    {
                        effectObj = (GameObject)Object.Instantiate(Resources.Load(_skillModel.hit_fx),
                            _targetGo.transform.position, Quaternion.identity);
                        effectObj.transform.forward = _myObj.transform.forward;
                    }
                    isDecreaseHp = true;
                }
            }
		}
		
		if (!animatorPlaying)
		{
			if (currState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
			{
				animatorPlaying = true;
			}
		}
		
		// Like the other skills, completion waits until the Animator has entered and then left the
		// skill state. Until then the caster keeps turning toward the target.
		if (!currState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) // the animation is over
            && animatorPlaying)
		{
			isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
		}
        else if ((bool)_targetGo)
        {
            Quaternion targetRotation = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);        
            _myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, targetRotation, Time.deltaTime *5);
        }
	}
	
	/// <summary>
	/// Destroys the hit, start and travelling effects if present, then clears the action's bool so
	/// the Animator can leave the skill state.
	/// </summary>
	public override void exit()
	{
        if (effectObj != null)
        {
            Object.Destroy(effectObj);
        }
		if (startFxGo != null)
		{
			Object.Destroy(startFxGo);
		}
		if (lightObj != null)
		{
			Object.Destroy(lightObj);
		}
		
		Animator animator = _myObj.GetComponent<Animator>();
		if (animator != null)
		{
			animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
