/*
 * Plays a skill that strikes all searched targets three times at fixed points in the attacker's
 * animation. enter builds the three hit times between the skill's delay and 0.97 of the clip.
 * update starts the cast effect at the delay, spawns one explosion effect shortly after, and then
 * deals one damage round each time the animation passes the next hit time. Every state change
 * resets _elapseTime, and update sends any state held for 4 seconds to FINISH, which destroys the
 * effects.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarAttackNoMoveMulti : FarAttackFlow 
{
	private int attackCount = 1;
	private Vector3 moveToward;
	private HashSet<int> doAttackList;
	
	private bool doAttack = false;
	
	private int _targetRace;

	/// <summary>
	/// normalizedTime thresholds for the three damage rounds, consumed in order through _timeIndex.
	/// </summary>
	private List<float> hurtTimeSequence;
	private int _timeIndex = 0;

	private bool animatorPlaying = false;

	public FarAttackNoMoveMulti (GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel) 
		: base(pAttacker, pAttackee, skillModel, skillLevel)
	{

	}

	public override void enter()
	{
		Animator animator = mAttacker.GetComponent<Animator>();
		if (animator != null) {
			ActionUtil.PlayAction(animator, _skillModel);
		}
		
		switchStatus(AttackFlowStatus.INIT_DEALY);
		
		doAttackList = new HashSet<int>();
		
		_targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;

		animatorPlaying = false;

		hurtTimeSequence = new List<float>();

		// The span from delay to 0.97 is split into three equal parts. For example, delay 0.37
		// leaves 0.6, giving hit times 0.57, 0.77 and 0.97.
		float left = 0.97f - _skillModel.delay;
		float third = left / 3;
		
		hurtTimeSequence.Add(_skillModel.delay + third);
		hurtTimeSequence.Add(_skillModel.delay + third * 2);
		hurtTimeSequence.Add(_skillModel.delay + third * 3);

		_timeIndex = 0;

	}
	
	public override void switchStatus(AttackFlowStatus targetStatus)
	{
		mFlowStatus = targetStatus;
		_elapseTime = 0;
		switch (targetStatus) {
		case AttackFlowStatus.INIT_DEALY:

			break;
		case AttackFlowStatus.CAST_SKILL:
			if (_skillModel.start_fx.Length > 0) {
				startFxGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.start_fx), mAttacker.transform.position, Quaternion.identity);
				
				// skeleton_path is "bone|x|y|z": the effect is attached to that child of the
				// attacker at the parsed local offset.
				if (_skillModel.skeleton_path.Length > 0) {
					string[] paramarray = _skillModel.skeleton_path.Split ('|');
					string bone = paramarray [0];
					string x = paramarray [1];
					string y = paramarray [2];
					string z = paramarray [3];
					
					Transform rtrans = mAttacker.transform.Find (bone);
					startFxGo.transform.parent = rtrans;
					startFxGo.transform.localPosition = new Vector3 (float.Parse(x, System.Globalization.CultureInfo.InvariantCulture), float.Parse(y, System.Globalization.CultureInfo.InvariantCulture), float.Parse(z, System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			
			break;
		case AttackFlowStatus.BULLET_FLY:
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			if (_skillModel.hit_fx.Length > 0) {
				string[] paramarray = _skillModel.hit_fx.Split ('|');
				string path = paramarray [0];
				int hit = 0;
				Vector3 pos = mAttackee.transform.position;

				// The optional second part of hit_fx is "direction_hit". Direction 0 places the
				// effect at the attacker instead of the attackee, and hit goes to getHitPosition
				// with the attackee's height.
				if (paramarray.Length == 2) {
					string pathParam = paramarray [1];

					string[] param = pathParam.Split ('_');
					int direction = int.Parse(param [0]);
					hit = int.Parse(param [1]);
					if (direction == 0) {
						pos = mAttacker.transform.position;
					}
				}

				float height = 0.0f;
				AvatarBase ab = mAttackee.GetComponent<AvatarBase>();
				if (ab != null) {
					height = OrcSkillManager.getHitPosition(hit, ab.height);
				}
				explosionGo = (GameObject)GameObject.Instantiate (Resources.Load (path), pos + new Vector3(0, height, 0), Quaternion.identity);
				// The explosion faces the attacker's forward direction, not toward the target.
				explosionGo.transform.forward = mAttacker.transform.forward;
			}
			
			break;
		case AttackFlowStatus.FINISH:
			if (startFxGo != null) {
				GameObject.Destroy(startFxGo);
			}
			
			if (explosionGo != null) {
				GameObject.Destroy(explosionGo);
			}
			
			if (bulletTransform != null) {
				GameObject.Destroy(bulletTransform.gameObject);
			}			
			break;
		case AttackFlowStatus.INTERRUPT:
			if (startFxGo != null) {
				GameObject.Destroy(startFxGo);
			}
			
			if (bulletTransform != null) {
				GameObject.Destroy(bulletTransform.gameObject);
			}
			
			if (explosionGo != null) {
				GameObject.Destroy(explosionGo);
			}
			break;
			
		}
	}
	
	public override void update()
	{
		_sumElapseTime += Time.deltaTime;
		if (mAttackee == null || mAttacker == null || _sumElapseTime > 10f) {
			switchStatus(AttackFlowStatus.INTERRUPT);
			return;
		}
		
		Animator animator = mAttacker.GetComponent<Animator>();
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

		_elapseTime += Time.deltaTime;

		// _elapseTime restarts on every state change, so this ends any state that lasts 4 seconds.
		// FINISH is the only path to cleanup in update apart from interrupt.
		if (_elapseTime >= 4) {
			switchStatus(AttackFlowStatus.FINISH);
			return;
		}

		switch (mFlowStatus) {
			case AttackFlowStatus.INIT_DEALY:	
				// Frames must land within 0.2 of delay for the cast to begin.
				if (stateInfo.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) 
					&& stateInfo.normalizedTime >= _skillModel.delay && stateInfo.normalizedTime < _skillModel.delay + 0.2f) {
					switchStatus(AttackFlowStatus.CAST_SKILL);
				}
				break;
				
			case AttackFlowStatus.CAST_SKILL:

				if (stateInfo.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) 
					&& stateInfo.normalizedTime >= _skillModel.delay + 0.05f) {
						switchStatus(AttackFlowStatus.TARGET_EXPLOSION);
				} 
	
				break;
			case AttackFlowStatus.BULLET_FLY:
			
				break;
			case AttackFlowStatus.TARGET_EXPLOSION:
		
			if (stateInfo.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) 
				&& _timeIndex < hurtTimeSequence.Count && stateInfo.normalizedTime >= hurtTimeSequence[_timeIndex]) {
				_timeIndex++;
				//一对多AE
				List<GameObject> targets = OrcFindTargetManager.searchTargets (_skillModel.target_type, mAttackee, mAttacker, _targetRace);
				foreach (GameObject go in targets) {
					VoStatusControll vsc = go.GetComponent<VoStatusControll>();
					if (vsc != null && vsc.myHp > 0) {
						VoStatusControll vsc_mine = mAttacker.GetComponent<VoStatusControll>();
						OrcHurtRet hurtRet = BattleFormula.attack(vsc_mine, vsc, _skillModel, _skillLevel);
						
						// extra_param is parsed as a float multiplier on every round's damage,
						// using the invariant culture.
						float fdam = hurtRet.damage * float.Parse(_skillModel.extra_param, System.Globalization.CultureInfo.InvariantCulture);
						vsc.decreaseHp((int)fdam, mAttacker, hurtRet.crit);
						
						//击退被打对象
						OrcSkillManager.beatBack(go, mAttacker);
						
						// Only idle or attack-preparing targets are sent into the hurt state;
						// other states keep running.
						if (vsc.voState is LiveStatePrepareAttack || vsc.voState is LiveStateIdle) {
							vsc.voState.transferState(new LiveStateHurt(go, mAttacker));
						}

						if (fdam > 0) {
							
							//AE加血
							float addHp = BattleFormula.bloodGet(vsc_mine, fdam);
							vsc_mine.addHp((int)addHp);
						}

					}
				}
			}
		
			break;
		}
	}
}
