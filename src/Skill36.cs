/*
 * Casts a multi-hit skill on one target, timing the hits from the timeList fractions of the skill
 * animation. enter starts the animation, spawns the start effect at the caster and records the
 * target's race. updateCasting attaches the move effect to the caster once the skill state passes
 * skillModel.delay. Each time normalized time passes the next timeList entry, a target that still
 * exists with HP left takes formula damage scaled by extra_param, is knocked back and given buffs,
 * and the caster heals through bloodGet. The cast ends when the skill state has been seen and then
 * left; exit destroys the effects and clears the animator bool.
 */
using UnityEngine;

public class Skill36 : HeroSkillBase
{
	private GameObject _myObj;
	
	private OrcSkillModel _skillModel;
	
	private float _elapseTime;
	
	private float _attackCostTime;
	
	private bool isDoHurt;
	
	private GameObject lightObj;
	
	private GameObject effectObj;
	
	private GameObject startFxGo;

	private Vector3 _startPosition;

	private int _targetRace;

	private Vector3 _moveTowards;

	private bool animatorPlaying;

	/// <summary>
	/// Normalized hit times in ascending order; at most one entry is consumed per frame.
	/// </summary>
	private float[] timeList = new float[]{0.323f, 0.425f, 0.52f, 0.72f};

	private GameObject _tmpTarget;

	/// <summary>
	/// Index of the next timeList entry; reset to 0 in enter.
	/// </summary>
	private int actionIndex;
	
	public Skill36(GameObject pMyObj ,OrcSkillModel skillModel):
		base(pMyObj,skillModel)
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
		
		//找到施法者并且播放对应的动画
		Animator ator = _myObj.GetComponent<Animator>();
		if (ator != null)
		{
			ActionUtil.PlayAction(ator, skillModel);
		}
		
		_attackCostTime = skillModel.attack_cost;
		
		isDoHurt = false;
		
		animatorPlaying = false;

		_startPosition = _myObj.transform.position;

		_targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;

		actionIndex = 0;

		// Not parented, so the start effect stays where the cast began.
		startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
		startFxGo.transform.forward = _myObj.transform.forward;

		return true;
	}
	
	public override void updateCasting()
	{
		_elapseTime += Time.deltaTime;
		
		//函数触发
		Animator ator = _myObj.GetComponent<Animator>();
		AnimatorStateInfo tAnimatorStateInfo = ator.GetCurrentAnimatorStateInfo(0);
		// This check has no upper bound: it fires on the first frame at or past delay. Here
		// isDoHurt guards only the effect spawn, not damage.
		if (tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))
		    && tAnimatorStateInfo.normalizedTime >= _skillModel.delay && !isDoHurt)
		{
			lightObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.move_fx), _myObj.transform.position, Quaternion.identity);
			// Parented with zero local position so the effect follows the caster.
			lightObj.transform.parent = _myObj.transform;
			lightObj.transform.localPosition = Vector3.zero;
			lightObj.transform.forward = _myObj.transform.forward;
			isDoHurt = true;
		}

		if (actionIndex < timeList.Length)
		{
			// If a frame jumps past two marks, only one hit fires; the rest follow on later frames
			// while the state lasts.
			if (tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))
			    && tAnimatorStateInfo.normalizedTime >= timeList[actionIndex])
			{
				if (_targetGo != null)
				{
					VoStatusControll targetStatus = _targetGo.GetComponent<VoStatusControll>();
					if (targetStatus != null && targetStatus.myHp > 0)
					{
						VoStatusControll myStatus = _myObj.GetComponent<VoStatusControll>();
						OrcHurtRet ret = BattleFormula.attack(myStatus, targetStatus,_skillModel, _skillLevel);
						
						float pValue = ret.damage;

						// Damage is scaled only when extra_param is non-empty and positive: 120
						// damage with "1.5" gives 180, while 0 or a negative value leaves 120.
						if (_skillModel.extra_param.Length > 0)
						{
							float pRate = float.Parse(_skillModel.extra_param, System.Globalization.CultureInfo.InvariantCulture);
							if (pRate > 0)
							{
								pValue *= pRate;
							}
						}

						targetStatus.decreaseHp((int)pValue, qo, ret.crit);
						OrcSkillManager.beatBack(_targetGo, _myObj);
						
						OrcBuffManager.afterSkillFx(_targetGo, _myObj, _skillModel, _skillLevel);

						//吸血
						float blood = BattleFormula.bloodGet(myStatus, pValue);
						// Lifesteal from bloodGet uses the scaled value of this single hit.
						myStatus.addHp((int)blood);

					}
				}


				// The index advances even when the target is gone or dead, so missed hits are not
				// retried.
				actionIndex++;

			}
		}
		
		if (!animatorPlaying)
		{
			if (tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
			{
				animatorPlaying = true;
			}
		}
		
		// Finishes only after the state was seen and is no longer current; the same target is
		// handed back with PREPARE_ATTACK.
		if (!tAnimatorStateInfo.IsName("Base Layer."+ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
		{
			isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
		}
	}
	
	public override void exit()
	{
		if (effectObj != null)
		{
			GameObject.Destroy(effectObj);
		}
		
		if (startFxGo != null)
		{
			GameObject.Destroy(startFxGo);
		}
		
		if (lightObj != null)
		{
			GameObject.Destroy(lightObj);
		}
		
		//恢复动作
		Animator ator = _myObj.GetComponent<Animator>();
		if (ator != null)
		{
			// Clears the bool named by action_index, the same name the state checks use.
			ator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
		
	}
}
