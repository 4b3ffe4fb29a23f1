/*
 * Runs a pulsing area skill driven by qo's Animator. enter starts the animation and spawns a start
 * effect at qo's position. On the first frame inside the [delay, delay + 0.15) window,
 * updateCasting places the move effect at the average x and z of live units of the opposite race
 * and starts a damage clock. After that, a tick fires every 0.5 s on that clock, hitting every
 * live target from searchTargets for 45% of formula damage and adding it to damageSum. The
 * animation is restarted until it has ended three times; exit heals qo by 80% of damageSum unless
 * its state is LiveStateDie, then destroys all spawned effects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skill33: HeroSkillBase
{
	private float _elapseTime;
	
	/// <summary>
	/// Set once the cast point has passed; it gates both the one-time setup and all later damage
	/// ticks.
	/// </summary>
	private bool _isCastFlash;
	
	private bool _hitTarget;

	private GameObject _startFxGo;
	
	private GameObject _moveFxGo;
	
	/// <summary>
	/// Holds every hit effect from every tick so exit can destroy them all; recreated in enter.
	/// </summary>
	private List<GameObject> _hitFxGos;
	
	private float _hitElapseTime;
	
	private bool animatorPlaying;

	private int _targetRace;

	/// <summary>
	/// Counts how many times the skill state has ended; at 3 the cast finishes.
	/// </summary>
	private int fxCount;

	/// <summary>
	/// Ticks done so far. Tick n fires once _elapseTime reaches n × 0.5, so ticks come 0, 0.5, 1.0
	/// s after the cast point.
	/// </summary>
	private int hurtCount;

	private int damageSum;
	
	public Skill33(GameObject pMyObj ,OrcSkillModel skillModel):
		base(pMyObj,skillModel)
	{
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
		Animator ator = qo.GetComponent<Animator>();
		if (ator != null)
		{
			ActionUtil.PlayAction(ator, skillModel);
		}	

		_elapseTime = 0;

		fxCount = 0;

		hurtCount = 0;

		damageSum = 0;

		_hitFxGos = new List<GameObject>();
		
		_isCastFlash = false;
		
		_hitTarget = false;
		
        animatorPlaying = false;

		_targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;

		_startFxGo = (GameObject) GameObject.Instantiate(Resources.Load(skillModel.start_fx), qo.transform.position, Quaternion.identity);

        return true;
    }

    public override void updateCasting()
    {
		_elapseTime += Time.deltaTime;
		
		//函数触发
		Animator ator = qo.GetComponent<Animator>();
		AnimatorStateInfo tAnimatorStateInfo = ator.GetCurrentAnimatorStateInfo(0);
		if (tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
		{
			if (tAnimatorStateInfo.normalizedTime >= skillModel.delay)
			{
				if (tAnimatorStateInfo.normalizedTime < skillModel.delay + 0.15f && !_isCastFlash)
				{
					_isCastFlash = true;

					// Zeroing the clock here makes the first tick fire on this same frame, since
					// hurtCount is still 0 and 0 >= 0.
					_elapseTime = 0;

					OrcBuffManager.afterSkillFx(_targetGo, qo, skillModel, _skillLevel);

					//找到闪电中心位置
					float sumX = 0;
					float sumZ = 0;
					int t = 0;
					Vector3 orign = qo.transform.position;
					int targetRace;
					// Blue targets red; any other race targets blue.
					if (qo.GetComponent<VoStatusControll>().raceType == (int)RACE_TYPE.RACE_BLUE)
					{
						targetRace = (int) RACE_TYPE.RACE_RED;
					}
					else
					{
						targetRace = (int)RACE_TYPE.RACE_BLUE;
					}
					List<GameObject> tGos = OrcFindTargetManager.searchLiveTargets(orign, targetRace, 12);

					foreach (GameObject go in tGos)
					{
						sumX += go.transform.position.x;
						sumZ += go.transform.position.z;
						t++;
					}

					// With no live units there is no centre to average, so the cast ends before
					// dividing by zero. The return also skips the tick and animation checks for
					// this frame.
					if (t == 0)
					{
						isFinish = true;
						nextState = VO_STATE.PREPARE_ATTACK;
						nextTarget = _targetGo;
						return;
					}

					// Centre is the mean of x and z at y 0: units at (2, 0) and (6, 4) in x, z
					// give (4, 0, 2).
					Vector3 pos = new Vector3(sumX/t, 0, sumZ/t);
					
					_moveFxGo = GameObject.Instantiate(Resources.Load(skillModel.move_fx), pos, Quaternion.identity) as GameObject;
				}
			}
		}

		// At most one tick per frame. The clock keeps running across animation restarts.
		if (_isCastFlash && _elapseTime >= hurtCount * 0.5f)
		{
			hurtCount++;

			VoStatusControll myStatus = qo.GetComponent<VoStatusControll>();

			List<GameObject> tGos = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, qo, _targetRace);
			int destinationCount = 0;
			foreach (GameObject desGo in tGos)
			{
				VoStatusControll st = desGo.GetComponent<VoStatusControll>();
				if (st != null && st.myHp > 0)
				{
					// Each hit effect is offset 3 along world x and 0.5 up from its target.
					GameObject go = GameObject.Instantiate(Resources.Load(skillModel.hit_fx), desGo.transform.position + new Vector3(3, 0.5f, 0), Quaternion.identity) as GameObject;
					_hitFxGos.Add(go);
					
					OrcHurtRet ret = BattleFormula.attack(myStatus, st, skillModel, _skillLevel);
					// 45% of formula damage, truncated: 101 damage deals 45. Only this reduced
					// amount is added to damageSum.
					int pHurt = (int)(ret.damage * 0.45f);
					st.decreaseHp(pHurt, qo, ret.crit);
					damageSum += pHurt;
					OrcSkillManager.beatBack(desGo, qo);

					destinationCount++;
				}
			}

			// A tick that finds no live target ends the cast, even if animation restarts remain.
			if (destinationCount == 0)
			{
				isFinish = true;
				nextState = VO_STATE.PREPARE_ATTACK;
				nextTarget = _targetGo;
			}
		}
		
		if (!animatorPlaying)
		{
			if (tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
			{
				animatorPlaying = true;
			}
		}


		// Each exit from the seen state raises fxCount. Below 3, the flag is reset and the bool
		// set again to restart the state, so the animation plays three times in all.
		if (!tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
		{
			fxCount ++;

			if (fxCount >= 3)
			{
				isFinish = true;
				nextState = VO_STATE.PREPARE_ATTACK;
				nextTarget = _targetGo;
			}
			else
			{
				animatorPlaying = false;
				ator.SetBool(ActionUtil.getActionById(skillModel.action_index), true);
			}
		}
    }

    public override void exit()
    {
        //destory 点燃特效
		if (_startFxGo != null)
		{
			GameObject.Destroy(_startFxGo);
		}
		
		//恢复动作
		Animator ator = qo.GetComponent<Animator>();
		if (ator != null)
		{
			ator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}

		// Lifesteal is paid once here: 80% of all tick damage, truncated, e.g. 200 dealt heals
		// 160.
		if (qo != null && !(qo.GetComponent<VoStatusControll>().voState is LiveStateDie))
		{
			VoStatusControll status = qo.GetComponent<VoStatusControll>();
			
			int valueHp = (int)(damageSum * 0.8f);
			
			status.addHp(valueHp);
			
			status.createHpBar();
		}

		if (_hitFxGos != null)
		{
			foreach (GameObject go in _hitFxGos)
			{
				GameObject.Destroy(go);
			}
		}

		if (_moveFxGo != null)
		{
			GameObject.Destroy(_moveFxGo);
		}
    }

}
