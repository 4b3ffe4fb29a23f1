/*
 * Runs a ranged skill that hits its target in place, with no projectile, and then splashes half
 * damage onto nearby units. enter starts the attack animation and splits hit_fx into the main hit
 * effect and the splash effect. update, called each frame, moves the flow through CAST_SKILL,
 * CAST_SKILL_EFFECT, TARGET_EXPLOSION and FINISH. switchStatus spawns or destroys the effect
 * objects for each state. The effects are kept in inherited fields so that FINISH and INTERRUPT
 * can remove whichever ones exist at that point.
 */
using UnityEngine;
using System.Collections.Generic;

public class FarAttackNoMoveSputter : FarAttackFlow {

	private Vector3 moveToward;

	private HashSet<int> doAttackList;
	private bool doAttack;
	/// <summary>
	/// Splash effect spawned at the main target when the hit lands; destroyed on FINISH or
	/// INTERRUPT.
	/// </summary>
	private GameObject sputterGo;
	private string hitFxStr;
	private string sputterFxStr;
	/// <summary>
	/// Race of the main target, captured once in enter and passed to the splash target search.
	/// </summary>
	private int _targetRace;
	

	public FarAttackNoMoveSputter (GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel) : base(pAttacker, pAttackee, skillModel, skillLevel){
	}

	override public void enter(){
		Animator animator = mAttacker.GetComponent<Animator>();
		if(animator != null){
			ActionUtil.PlayAction (animator, _skillModel);
		}
		switchStatus (AttackFlowStatus.CAST_SKILL);
		doAttackList = new HashSet<int> ();
		// hit_fx must hold at least two '|'-separated paths: "A|B" gives hitFxStr A and
		// sputterFxStr B, and a value with no '|' throws on the index 1 read.
		string[] arr = _skillModel.hit_fx.Split ('|');
		hitFxStr = arr [0];
		sputterFxStr = arr [1];
		_targetRace = mAttackee.GetComponent<VoStatusControll> ().raceType;
	}

	override public void switchStatus(AttackFlowStatus targetStatus){
		mFlowStatus = targetStatus;
		// _elapseTime is reset on every state change, so each state measures its own time from
		// zero.
		_elapseTime = 0f;
		switch(targetStatus){
		case AttackFlowStatus.CAST_SKILL:
			break;
		case AttackFlowStatus.CAST_SKILL_EFFECT:
			if (_skillModel.start_fx.Length > 0) {
				startFxGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.start_fx), mAttacker.transform.position, Quaternion.identity);
				if (_skillModel.skeleton_path.Length > 0) {
					// skeleton_path is bonePath|x|y|z; the start effect is reparented to that bone
					// and offset by the three numbers, parsed with the invariant culture so "0.5"
					// reads the same on any locale.
					string[] arr = _skillModel.skeleton_path.Split ('|');
					string skillPath = arr [0];
					string skillX = arr [1];
					string skillY = arr [2];
					string skillZ = arr [3];
					Transform skillTrans = mAttacker.transform.Find (skillPath);
					startFxGo.transform.parent = skillTrans ;
					startFxGo.transform.localPosition = new Vector3 (float.Parse (skillX, System.Globalization.CultureInfo.InvariantCulture), float.Parse (skillY, System.Globalization.CultureInfo.InvariantCulture), float.Parse (skillZ, System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			_elapseTime = 0f;
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			// Entering TARGET_EXPLOSION replaces the start effect with the hit effect, placed half
			// a unit above the target.
			if(startFxGo != null){
				GameObject.Destroy (startFxGo);
			}
			//伤害点
			explosionGo = (GameObject)GameObject.Instantiate (Resources.Load (hitFxStr), mAttackee.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
			_elapseTime = 0f;
			break;
		case AttackFlowStatus.FINISH:
			// FINISH is only reached from TARGET_EXPLOSION, which has already destroyed startFxGo,
			// while INTERRUPT can come from any state and so destroys every effect.
			if(explosionGo != null){
				GameObject.Destroy (explosionGo);
			}
			if (bulletTransform != null) {
				GameObject.Destroy (bulletTransform.gameObject);
			}
			if (sputterGo != null) {
				GameObject.Destroy (sputterGo);
			}
			break;
		case AttackFlowStatus.INTERRUPT:
			if(startFxGo != null){
				GameObject.Destroy (startFxGo);
			}
			if (bulletTransform != null) {
				GameObject.Destroy (bulletTransform.gameObject);
			}
			if(explosionGo != null){
				GameObject.Destroy (explosionGo);
			}
			if (sputterGo != null) {
				GameObject.Destroy (sputterGo);
			}
			break;
		}
	}

	override public void update(){
		// Total time across all states; it is never reset, so it caps the whole skill.
		_sumElapseTime += Time.deltaTime;
		//boss战 释放技能时，如果被boss杀死， attackee 为null
		if (mAttackee == null || mAttacker == null || _sumElapseTime > 10) {
			switchStatus (AttackFlowStatus.INTERRUPT);
			return;
		}
		switch(mFlowStatus){
		case AttackFlowStatus.CAST_SKILL:
			Animator animator = mAttacker.GetComponent<Animator>();
			AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			// Leaves CAST_SKILL only while the skill animation is current and its normalized time
			// lies in [delay, 0.8). For example, with delay 0.3 the first frame between 0.3 and
			// 0.8 switches; if no frame falls in that window, the flow stays here.
			if(stateInfo.IsName("Base Layer."+ActionUtil.getActionById(_skillModel.action_index)) && stateInfo.normalizedTime >=_skillModel.delay && stateInfo.normalizedTime < 0.8f){
				switchStatus(AttackFlowStatus.CAST_SKILL_EFFECT);
			}
			break;
		case AttackFlowStatus.CAST_SKILL_EFFECT:
			// Pauses for half of delay in seconds before the hit: delay 0.4 gives a 0.2 s pause.
			if(_elapseTime < _skillModel.delay/2){
				_elapseTime += Time.deltaTime;
			}else{
				switchStatus(AttackFlowStatus.TARGET_EXPLOSION);
			}
			break;
		case AttackFlowStatus.BULLET_FLY:
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			_elapseTime+= Time.deltaTime;
			// Damage is applied once, 0.2 s into TARGET_EXPLOSION; doAttack then stays true, so
			// later frames only wait for attack_cost.
			if(_elapseTime >= 0.2f && ! doAttack){ 
				VoStatusControll attackeeStatus = mAttackee.GetComponent<VoStatusControll>();
				if(attackeeStatus != null && attackeeStatus.myHp > 0){
					// The main target takes full formula damage and is knocked back; if it was
					// idle or preparing to attack, it is moved into the hurt state.
					OrcHurtRet ret = BattleFormula.attack(mAttacker.GetComponent<VoStatusControll>(), attackeeStatus, _skillModel, _skillLevel);
					attackeeStatus.decreaseHp((int)ret.damage, mAttacker, ret.crit);
					OrcSkillManager.beatBack(mAttackee, mAttacker);
					if(attackeeStatus.voState is LiveStatePrepareAttack || attackeeStatus.voState is LiveStateIdle){
						attackeeStatus.voState.transferState(new LiveStateHurt(mAttackee, mAttacker));
					}
				}
				doAttack = true;
				// The splash effect and splash damage happen even when the main target was already
				// at zero HP.
				sputterGo = (GameObject)GameObject.Instantiate (Resources.Load (sputterFxStr), mAttackee.transform.position , Quaternion.identity);
				//溅射伤害 目标2 目标3
				List<GameObject> targets = OrcFindTargetManager.searchTargets(_skillModel.target_type, mAttackee, mAttacker, _targetRace);
				// The main target is removed so it is not hit twice. Other found units take half
				// damage (formula damage 75 becomes (int)37.5 = 37) and are knocked back, but they
				// are not put into the hurt state.
				targets.Remove(mAttackee);
				foreach( GameObject targetGo in targets ){
					attackeeStatus = targetGo.GetComponent<VoStatusControll>();
					if(attackeeStatus != null && attackeeStatus.myHp > 0){
						OrcHurtRet ret = BattleFormula.attack(mAttacker.GetComponent<VoStatusControll>(), attackeeStatus, _skillModel, _skillLevel);
						attackeeStatus.decreaseHp((int)(ret.damage/2f), mAttacker, ret.crit);
						OrcSkillManager.beatBack(targetGo, mAttacker);
					}
				}
			}
			// attack_cost is the length of TARGET_EXPLOSION in seconds; if it is under 0.2, the
			// state finishes before any damage is dealt.
			if(_elapseTime > _skillModel.attack_cost){
				switchStatus(AttackFlowStatus.FINISH);
			}
			break;
		}
	}
}
