/*
 * Runs a buff skill that gives each target a ReduceDamageBuff. When skillModel.delay is reached it
 * spawns a start effect, optionally attached to a bone. 0.1 s later it searches targets once: a
 * unit that already has the buff gets its timer reset, and any other unit gets a new buff and a
 * hit effect. The skill ends when the Animator leaves the skill's state after having entered it,
 * and exit destroys the effects and clears the Animator flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillBuffReduceDamage : HeroSkillBase
{
    private GameObject _myObj;
    private OrcSkillModel _skillModel;
    private float _attackCostTime;
    protected float _elapseTime;
    protected float castSkillTime = 0.2f;
	
    protected Transform bulletTransform;
    protected GameObject explosionGo;
    private GameObject startFxGo;
    private GameObject hitFxGo;
    
    private bool isAddBuff;
    private bool animatorPlaying;
    private int _targetRace;
    public SkillBuffReduceDamage(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel)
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
        // Cast time comes from the legacy clip (length over speed), otherwise delay plus 0.8 s.
        // Completion still depends on the Animator state.
        if (_myObj.animation != null && _myObj.animation["Attack01"] != null)
        {
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
        }
        else
        {
            _attackCostTime = skillModel.delay + 0.8f;
        }
		
        isAddBuff = false;
        animatorPlaying = false;
        
		// The race is recorded at enter so the target search uses the race of the original target.
		_targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
		
		return true;
	}
	
	public override void updateCasting()
	{
		_elapseTime += Time.deltaTime;
		
		Animator animator = _myObj.GetComponent<Animator>();
		AnimatorStateInfo currState = animator.GetCurrentAnimatorStateInfo(0);
		
		// The null check makes the start effect spawn once. With an empty start_fx the branch
		// never runs.
		if(_elapseTime >= _skillModel.delay && startFxGo == null && _skillModel.start_fx.Length > 0)
		{
            startFxGo = (GameObject)Object.Instantiate(Resources.Load(_skillModel.start_fx),
                _myObj.transform.position, Quaternion.identity);
			if (_skillModel.skeleton_path.Length > 0
				&& _skillModel.start_fx.Length > 0)
			{
				// skeleton_path is "bonePath|x|y|z": the effect is parented to that bone and
				// placed at the given local offset, parsed with invariant culture.
				string[] skeletonFeartures = _skillModel.skeleton_path.Split('|');
				string wristPath = skeletonFeartures[0];
				string oriX = skeletonFeartures[1];
				string oriY = skeletonFeartures[2];
				string oriZ = skeletonFeartures[3];
				Transform wristTransform = _myObj.transform.Find(wristPath);
				startFxGo.transform.parent = wristTransform;
				startFxGo.transform.localPosition = new Vector3(float.Parse(oriX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(oriY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(oriZ, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
        // The buff step runs once, 0.1 s after the start effect time. With delay 0.5 it runs at
        // about 0.6 s.
        if (_elapseTime >= _skillModel.delay + 0.1f && !isAddBuff)
        {
			List<GameObject> targetList = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
			foreach (GameObject each in targetList)
			{
                bool haveSameBuff = false;
                // Buffs do not stack. The first ReduceDamageBuff found only has its timer reset,
                // and the search stops there.
                foreach (OrcBuffBase buff in each.GetComponent<VoStatusControll>().buffList)
                {
                    if (buff is ReduceDamageBuff)
                    {
                        haveSameBuff = true;
                        ((ReduceDamageBuff)buff).resetTime();
                        break;
                    }
                }
                if (!haveSameBuff)
                {
                    if (_skillModel.hit_fx.Length > 0)
                    {
                        hitFxGo = (GameObject)Object.Instantiate(Resources.Load(_skillModel.hit_fx),
                            each.transform.position, Quaternion.identity);
                    }
                    // The new buff is built with the target, the caster, the model and the skill
                    // level.
                    each.GetComponent<VoStatusControll>().buffList.Add(new ReduceDamageBuff(each, _myObj, _skillModel, _skillLevel));
                }
			}
            isAddBuff = true;
        }
		
		// The end check only fires after the Animator has been seen in the skill state, so the
		// frames right after enter cannot end the skill.
		if (!animatorPlaying)
		{
			if (currState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
			{
				animatorPlaying = true;
			}
		}
		
		if (!currState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) // the animation is over
            && animatorPlaying)
		{
			isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
		}
	}
	
	/// <summary>
	/// Destroys the start effect and the last spawned hit effect, then clears the action's bool so
	/// the Animator can leave the skill state.
	/// </summary>
	public override void exit()
	{
        if (startFxGo != null)
        {
            Object.Destroy(startFxGo);
        }
        if (hitFxGo != null)
        {
            Object.Destroy(hitFxGo);
        }
		Animator animator = _myObj.GetComponent<Animator>();
		if (animator != null)
		{
			animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
