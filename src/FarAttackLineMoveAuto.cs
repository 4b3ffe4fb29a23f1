/*
 * Runs one skill cast as a frame-driven state machine. enter starts the attacker's animation and
 * moves to CAST_SKILL. update moves to BULLET_FLY when the cast animation reaches the skill's
 * delay point. In BULLET_FLY, the effect's two child points damage every searched target they pass
 * near, and the flow finishes when the bullet's own animation ends. Hit effects are gathered in
 * effectGos so that FINISH or INTERRUPT can destroy them along with the bullet and explosion
 * objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarAttackLineMoveAuto : FarAttackFlow 
{
	/// <summary>
	/// Vector from attacker to attackee, taken once at launch; it only sets which way the bullet
	/// effect faces.
	/// </summary>
	private Vector3 moveToward;
	private Vector3 _startPosition;
	/// <summary>
	/// Instance IDs already hit, one set per child hit point, so a target can take at most two hits
	/// per cast: one from each point.
	/// </summary>
	private HashSet<int> doAttackList_1;
	private HashSet<int> doAttackList_2;
	private Transform bulletSubTransform_1;
	private Transform bulletSubTransform_2;
	
	/// <summary>
	/// Hit effects spawned by hitCheck; they are kept here only so FINISH and INTERRUPT can destroy
	/// them.
	/// </summary>
	private List<GameObject> effectGos;
	
	/// <summary>
	/// Latches true once the bullet's animator enters its named state, so a normalizedTime of 1
	/// from an earlier state cannot end the flow.
	/// </summary>
	private bool animatorPlaying = false;
	
	private int _targetRace;

	public FarAttackLineMoveAuto (GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel) 
		: base(pAttacker, pAttackee, skillModel, skillLevel)
	{

	}

	public override void enter()
	{
		Animator animator = mAttacker.GetComponent<Animator>();
		if (animator != null) {
			ActionUtil.PlayAction(animator, _skillModel);
		}
		
		switchStatus(AttackFlowStatus.CAST_SKILL);
		
		doAttackList_1 = new HashSet<int>();
		doAttackList_2 = new HashSet<int>();
		
		effectGos = new List<GameObject>();
		// Race is read once here and passed to every later target search.
		_targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;

		animatorPlaying = false;
	}
	
	public override void switchStatus(AttackFlowStatus targetStatus)
	{
		mFlowStatus = targetStatus;
		_elapseTime = 0;
		switch (targetStatus) {
			case AttackFlowStatus.CAST_SKILL:
				// An empty start_fx path means the skill has no cast effect.
				if (_skillModel.start_fx.Length > 0) {
					startFxGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.start_fx), mAttacker.transform.position, Quaternion.identity);
				}
				break;
			case AttackFlowStatus.BULLET_FLY:
				if (startFxGo != null) {
					GameObject.Destroy(startFxGo);
				}
				GameObject moveFxGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.move_fx), mAttacker.transform.position, Quaternion.identity);
				// Taken before the bullet is created; facing is set from it just below.
				moveToward = mAttackee.transform.position - mAttacker.transform.position;
				_startPosition = mAttacker.transform.position;
			
				bulletTransform = moveFxGo.transform;
				moveFxGo.transform.forward = moveToward;
				_elapseTime = 0;
				// These two children are the points hitCheck measures distances from, so the
				// effect must contain both paths.
				bulletSubTransform_1 = bulletTransform.Find("GameObject/longyuanfeng01");
				bulletSubTransform_2 = bulletTransform.Find("GameObject/longyuanfeng02");

				// Applies skill buffs to the main attackee at launch, before any hit lands.
				OrcBuffManager.afterSkillFx(mAttackee, mAttacker, _skillModel, _skillLevel);
				break;
			case AttackFlowStatus.TARGET_EXPLOSION:
				break;
			case AttackFlowStatus.FINISH:
				if (explosionGo != null) {
					GameObject.Destroy(explosionGo);
				}
			
			
				if (bulletTransform != null) {
					GameObject.Destroy(bulletTransform.gameObject);
				}
			
				if (effectGos.Count > 0) {
					foreach (GameObject go in effectGos) {
						GameObject.Destroy(go);
					}
				}
				effectGos.Clear();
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
			
				if (effectGos.Count > 0) {
					foreach (GameObject go in effectGos) {
						GameObject.Destroy(go);
					}
				}
				effectGos.Clear();
				break;
		}
	}
	
	public override void update()
	{
		_sumElapseTime +=Time.deltaTime;
		// A missing attacker or attackee, or more than 10 seconds in total, cancels the flow and
		// cleans up its objects.
		if (mAttackee == null || mAttacker == null || _sumElapseTime > 10f) {
			switchStatus(AttackFlowStatus.INTERRUPT);
			return;
		}
		
		switch (mFlowStatus) {
			case AttackFlowStatus.CAST_SKILL:
				Animator animator = mAttacker.GetComponent<Animator>();
				AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
				// The launch only fires if a frame samples the window. For example, with delay 0.4
				// it fires for normalizedTime from 0.4 up to 0.55; if no frame lands there, the
				// flow waits for the 10-second interrupt.
				if (stateInfo.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) 
				    && stateInfo.normalizedTime >= _skillModel.delay && stateInfo.normalizedTime < _skillModel.delay + 0.15f) {
					switchStatus(AttackFlowStatus.BULLET_FLY);
				}
				break;
			case AttackFlowStatus.BULLET_FLY:
				if (bulletTransform != null) {
					animator = bulletTransform.gameObject.GetComponent<Animator>();
					stateInfo = animator.GetCurrentAnimatorStateInfo(0);
					if (!animatorPlaying && stateInfo.IsName("Base Layer.Mijiale_20041_Attack1_02")) {
						animatorPlaying = true;
					}

					// Ends when the latched bullet animation completes one full play
					// (normalizedTime 1).
					if (stateInfo.normalizedTime >= 1 && animatorPlaying) {
						Debug.Log("finish!");
						switchStatus(AttackFlowStatus.FINISH);
					} else {
						// Targets are searched again every frame, and the per-point sets stop
						// repeat hits on later frames.
						List<GameObject> targets = OrcFindTargetManager.searchTargets (_skillModel.target_type, mAttackee, mAttacker, _targetRace);
						foreach (GameObject go in targets) {
							hitCheck(go, bulletSubTransform_1.position, doAttackList_1);
							hitCheck(go, bulletSubTransform_2.position, doAttackList_2);
						}
					}
				}
				
				break;
		}
	}

	private void hitCheck(GameObject aTarget, Vector3 bulletPosition, HashSet<int> attackedList) 
	{
		VoStatusControll vsc = aTarget.GetComponent<VoStatusControll>();
		float distance = Vector3.Distance(aTarget.transform.position, bulletPosition);
		// A hit counts only within 0.5 units of a hit point.
		if (distance < 0.5f) {
			if (!attackedList.Contains(aTarget.GetInstanceID())) {
				bool skip = false;
				// Immunity from a skilling target's current skill only cancels the interrupt and
				// launch; damage, knockback and the hit effect still apply.
				if (vsc.voState is LiveStateSkilling) {
					int immunity = ((LiveStateSkilling)vsc.voState).getSkillInfo().skillModel.immunity_buff;
					if (immunity == 1) {
						skip = true;
					}
				}
				
				if (!skip) {
					vsc.interruptFarAttack();
				
					//击飞被打的对象
					vsc.voState.transferState(new LiveStateJump(aTarget, mAttacker, 1.3f));
				}
			
				OrcHurtRet hurtRet = BattleFormula.attack(mAttacker.GetComponent<VoStatusControll>(), vsc, _skillModel, _skillLevel);
				vsc.decreaseHp((int)hurtRet.damage, mAttacker, hurtRet.crit);
			
				//击退被打对象
				OrcSkillManager.beatBack(aTarget, mAttacker);
			
				// Recorded here so the next frame's check for this point skips the target.
				attackedList.Add(aTarget.GetInstanceID());
				GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), aTarget.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
				effectGos.Add(go);
			}
		}
	}
}
