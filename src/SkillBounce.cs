/*
 * Runs a strike that hits a group of targets, throws them back and heals the caster. enter starts
 * the animation, optionally attaches a start effect to a bone, and records the target's race.
 * updateCasting spawns a travelling effect after skillModel.delay, resets its timer, and 0.2 s
 * later applies damage, knock-back, hurt-jumps and life gain in one pass. The skill ends when the
 * Animator leaves the skill's state after having entered it, and exit destroys all spawned
 * effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBounce : HeroSkillBase
{
    private GameObject _myObj;
    /// <summary>
    /// Same object as the inherited skillModel, kept in a private field.
    /// </summary>
    private OrcSkillModel _skillModel;
	
	private float _elapseTime;
	private float _attackCostTime;
	private bool playLightFx;
	private bool isDoHurt;
	
    private GameObject lightObj;
	private GameObject startFxGo;
    private GameObject effectFxGo;
	/// <summary>
	/// These two fields are never read within this class.
	/// </summary>
	private float flashNormalizedTime;
    private string flashFxPath;
	
	private bool animatorPlaying;
	private int _targetRace;
	
	public SkillBounce(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel)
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
		if ( _myObj.animation!= null && _myObj.animation["Attack01"] != null)
		{
			// With a legacy clip, cast time is clip length over playback speed: a 1.2 s clip at
			// speed 2 gives 0.6 s. Otherwise the model's attack_cost is used. This value does not
			// decide when the skill ends.
			_attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
		}
		else 
		{
			_attackCostTime = skillModel.attack_cost;
		}
		
		playLightFx = false;
		isDoHurt = false;
		animatorPlaying = false;
		// An empty start_fx skips the start effect entirely.
		if (_skillModel.start_fx.Length > 0)
		{
            startFxGo = (GameObject)Object.Instantiate(Resources.Load(_skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
			if (_skillModel.skeleton_path.Length > 0)
			{
				// Here skeleton_path is "bonePath|x|y|z". The effect is parented to the bone found
				// by Transform.Find and offset locally by the three invariant-culture numbers, so
				// it follows the hand while the animation plays.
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
		
		// The race is captured at enter, so target searches later in the cast use it even if the
		// target is gone.
		_targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
		
		return true;
	}
	
	public override void updateCasting()
	{
		_elapseTime += Time.deltaTime;
		
		Animator animator = _myObj.GetComponent<Animator>();
		AnimatorStateInfo currState = animator.GetCurrentAnimatorStateInfo(0);
		
		if(_elapseTime >= _skillModel.delay &&  !playLightFx)
		{
			if (_skillModel.move_fx.Length > 0)
			{
				lightObj = (GameObject)Object.Instantiate(Resources.Load(_skillModel.move_fx),
					_myObj.transform.position, Quaternion.identity);
	            lightObj.transform.forward = _myObj.transform.forward;
			}
			playLightFx = true;
			// Resetting the timer makes the next 0.2 s count from the travelling effect's spawn.
			// With delay 0.5 the hit lands about 0.7 s after enter.
			_elapseTime = 0f;
		}
		
		if(playLightFx && _elapseTime > 0.2f && !isDoHurt)
		{
			isDoHurt = true;
			if (_skillModel.hit_fx.Length > 0)
			{
	            effectFxGo = (GameObject)Object.Instantiate(Resources.Load(_skillModel.hit_fx),
	                _targetGo.transform.position, Quaternion.identity);
			}
			
            float totalDamage = 0f;
            int hurtUnitNum = 0;
			// searchTargets decides the set from target_type, the primary target, the caster and
			// the stored race; null entries are skipped.
			List<GameObject> targetList = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
			
			foreach (GameObject each in targetList)
			{
				if (each == null) continue;
				VoStatusControll eachVoStatus = each.GetComponent<VoStatusControll>();
				// Only units with hp above zero are damaged and counted toward the average used
				// for healing.
				if (eachVoStatus != null && eachVoStatus.myHp > 0)
				{
	                OrcHurtRet hurtInfo = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), eachVoStatus, _skillModel, _skillLevel);
	                eachVoStatus.decreaseHp((int)hurtInfo.damage, qo, hurtInfo.crit);
	                OrcSkillManager.beatBack(each, _myObj);
	                
	                totalDamage += hurtInfo.damage;
	                hurtUnitNum++;
				}
				
				if (eachVoStatus != null
					&& !(eachVoStatus.voState is LiveStateDie))
				{
					Vector3 jumpDirection = Vector3.zero;
					// The primary target is thrown away from the caster; the others are thrown
					// away from the primary target, so the group scatters outward.
					if (each == _targetGo)
					{
						jumpDirection = _targetGo.transform.position - _myObj.transform.position;
					}
					else
					{
						jumpDirection = each.transform.position - _targetGo.transform.position;
					}
					
					bool notJump = false;
					
					// Units casting a skill with immunity_buff equal to 1, and any unit whose
					// monster type is HERO, take damage but keep their position.
					if (eachVoStatus.voState is LiveStateSkilling)
					{
						int immunityBuff = ((LiveStateSkilling)eachVoStatus.voState)
							.getSkillInfo().skillModel.immunity_buff;
						if (immunityBuff == 1)
						{
							notJump = true;
						}
					}
					
					if (eachVoStatus.monsterModel.type == (int)OrcMonsterManager.EnemyType.HERO)
					{
						notJump = true;
					}
					
					if (!notJump)
					{
						eachVoStatus.interruptFarAttack();
						eachVoStatus.voState.transferState(new LiveStateHurtJump(each, _myObj, jumpDirection));
					}
				}
			}
			// Life gain uses the average damage per unit hit: 100 and 60 on two units gives 80.
			// The guard avoids dividing by zero when no unit was hurt.
			if (hurtUnitNum > 0)
			{
				float bloodAdd = BattleFormula.bloodGet(qo.GetComponent<VoStatusControll>(), totalDamage/hurtUnitNum);
				qo.GetComponent<VoStatusControll>().addHp((int)bloodAdd);
			}
		}
		
		if (!animatorPlaying)
		{
			if (currState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
			{
				animatorPlaying = true;
			}
		}
		
		// The end check latches on the Animator first entering the skill state, so a stale
		// previous state right after enter cannot finish the skill.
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
    /// Runs for five frames, with frameCount 0 through 4. It moves the attackee toward a point one
    /// unit past its own position, away from the attacker, at 5 units per second. The attacker
    /// follows at 2 units per second only if they started more than 1.5 apart.
    /// </summary>
    private IEnumerator attackAndMove(GameObject attacker, GameObject attackee)
    {
        Vector3 towardVec = attackee.transform.position - attacker.transform.position;
        Vector3 moveTarget = towardVec.normalized + attackee.transform.position;
        int frameCount = 0;
        while (frameCount <= 4)
        {
            if (towardVec.magnitude > 1.5f)
            {
                attacker.transform.position = Vector3.MoveTowards(attacker.transform.position, moveTarget, Time.deltaTime * 2f);
            }
            attackee.transform.position = Vector3.MoveTowards(attackee.transform.position, moveTarget, Time.deltaTime * 5f);
            frameCount++;
            yield return null;
        }
    }
	
	/// <summary>
	/// Destroys the start, travelling and hit effects if they were spawned, then clears the
	/// action's bool so the Animator can leave the skill state.
	/// </summary>
	public override void exit()
	{
		if (startFxGo != null)
		{
			Object.Destroy(startFxGo);
		}
		if (lightObj != null)
		{
			Object.Destroy(lightObj);
		}
        if (effectFxGo != null)
        {
            Object.Destroy(effectFxGo);
        }
		
		Animator animator = _myObj.GetComponent<Animator>();
		if (animator != null)
		{
			animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
