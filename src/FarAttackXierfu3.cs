/*
 * Runs a skill that damages units near a moving child effect: once each while it moves away from
 * the start point, and once each after it starts coming back. enter plays the animation and clears
 * the hit sets. update waits in CAST_SKILL for the animation window; in BULLET_FLY it tracks the
 * child each frame and finishes when the child's own animation completes. switchStatus spawns the
 * projectile and runs the buff hook on BULLET_FLY, and destroys the projectile and all hit effects
 * on FINISH or INTERRUPT.
 */
using UnityEngine;
using System.Collections.Generic;

public class FarAttackXierfu3 : FarAttackFlow {

	private Vector3 moveToward;
	private Vector3 _startPosition;
	private Vector3 bulletLastPosition;

	private int _targetRace;

	/// <summary>
	/// These sets are keyed by unit instance, so each unit is hit at most once per direction.
	/// </summary>
	private HashSet<int> goHutSet;
	private HashSet<int> backHutSet;

	/// <summary>
	/// The moving child "lizi" of the projectile; its position and Animator drive the hits and the
	/// finish.
	/// </summary>
	private Transform effectObjTrans;
	/// <summary>
	/// Hit effects, one per damaged unit, kept so that FINISH and INTERRUPT can destroy them all.
	/// </summary>
	private List<GameObject> effectGos;
	private bool animatorPlaying;

	/// <summary>
	/// isGo is true from launch until the child first moves closer to the start point; after that
	/// it stays false.
	/// </summary>
	private bool isGo;
	private bool isBack;

	public FarAttackXierfu3 (GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel) : base(pAttacker, pAttackee,  skillModel, skillLevel){
	}

	override public void enter(){
		Animator animator = mAttacker.GetComponent<Animator>();
		if(animator != null){
			ActionUtil.PlayAction (animator, _skillModel);
		}
		switchStatus (AttackFlowStatus.CAST_SKILL);
		goHutSet = new HashSet<int> ();
		backHutSet = new HashSet<int>();
		effectGos = new List<GameObject>();
		isGo = false;
		isBack = false;
		animatorPlaying = false;
		_targetRace = mAttackee.GetComponent<VoStatusControll> ().raceType;
	}

	override public void switchStatus(AttackFlowStatus targetStatus){
		mFlowStatus = targetStatus;
		_elapseTime = 0f;
		switch(targetStatus){
		case AttackFlowStatus.CAST_SKILL:
			if (_skillModel.start_fx.Length > 0) {
				startFxGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.start_fx), mAttacker.transform.position, Quaternion.identity);
			}
			break;
		case AttackFlowStatus.BULLET_FLY:
			if(startFxGo != null){
				GameObject.Destroy (startFxGo);
			}
			if (_skillModel.move_fx.Length > 0) {
				// Spawned 0.9 units above the attacker, facing its forward direction. The start
				// point and last position are set at the attacker's position, and later distance
				// checks compare only x and z.
				GameObject bulletGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.move_fx), mAttacker.transform.position + new Vector3(0, 0.9f, 0) , Quaternion.identity);
				bulletGo.transform.forward = mAttacker.transform.forward;
				bulletTransform = bulletGo.transform;
				
				// update reads this child every frame, so the projectile prefab must contain a
				// child named lizi.
				effectObjTrans = bulletGo.transform.Find("lizi");
				_startPosition = mAttacker.transform.position;
				bulletLastPosition = _startPosition;
				isGo = true;
			}
			// The buff hook runs on launch whether or not a projectile was spawned.
			OrcBuffManager.afterSkillFx( mAttackee, mAttacker, _skillModel, _skillLevel);
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			break;
		case AttackFlowStatus.FINISH:
			if(explosionGo != null){
				GameObject.Destroy (explosionGo);
			}
			if (bulletTransform != null) {
				GameObject.Destroy (bulletTransform.gameObject);
			}
			if(effectGos.Count > 0){
				foreach(GameObject go in effectGos){
					GameObject.Destroy(go);
				}
			}
			effectGos.Clear();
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
			if(effectGos.Count > 0){
				foreach(GameObject go in effectGos){
					GameObject.Destroy(go);
				}
			}
			effectGos.Clear();
			break;
		}
	}

	override public void update(){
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
			if(stateInfo.IsName("Base Layer."+ActionUtil.getActionById(_skillModel.action_index)) && stateInfo.normalizedTime >= _skillModel.delay && stateInfo.normalizedTime < _skillModel.delay+0.15f){
				switchStatus (AttackFlowStatus.BULLET_FLY);
			}
			break;
		// If move_fx was empty, no projectile exists and this state does nothing until the
		// 10-second cap interrupts it.
		case AttackFlowStatus.BULLET_FLY:
			//bullet飞行到终点时 重新放回
			if (bulletTransform != null) {
				// The child's own Animator decides the end: once its named state has been seen, a
				// normalizedTime of 1 finishes the flow.
				animator = effectObjTrans.gameObject.GetComponent<Animator>();
				stateInfo = animator.GetCurrentAnimatorStateInfo(0);
				if(! animatorPlaying && stateInfo.IsName("Base Layer.Xierfu_10043_Attack3_02_1")){
					animatorPlaying = true;
				}
				if(stateInfo.normalizedTime >= 1 && animatorPlaying){
					switchStatus (AttackFlowStatus.FINISH);
				}else{
					// Direction check on the ground plane: if the child is now nearer the start
					// than last frame, the way out is over. Distances of 4, 5 and then 4.8 flip
					// isGo to false on the third frame, and it never turns back to true.
					if(Vector2.Distance(new Vector2(effectObjTrans.position.x, effectObjTrans.position.z), new Vector2(_startPosition.x, _startPosition.z)) 
					   < Vector2.Distance(new Vector2(bulletLastPosition.x, bulletLastPosition.z), new Vector2(_startPosition.x, _startPosition.z)) ){
						isGo = false;
					}
					bulletLastPosition = effectObjTrans.position;
					// Units within radius 1 of the child, of the race captured in enter.
					List<GameObject> targets = OrcFindTargetManager.searchTargets(effectObjTrans.position, _targetRace, 1f);
					foreach( GameObject targetGo in targets){
						VoStatusControll attackeeStatus = targetGo.GetComponent<VoStatusControll>();
						
						// A unit is recorded for the current direction before its HP is checked,
						// so a unit at zero HP still uses up its hit for that direction.
						if(isGo){
							if(goHutSet.Contains(targetGo.GetInstanceID())){
								continue;
							}
							goHutSet.Add(targetGo.GetInstanceID());
						}else{
							if(backHutSet.Contains(targetGo.GetInstanceID())){
								continue;
							}
							backHutSet.Add(targetGo.GetInstanceID());
						}
								                          
						// Every found unit is expected to carry VoStatusControll, since its HP is
						// read directly.
						if(attackeeStatus.myHp > 0){
							OrcHurtRet ret = BattleFormula.attack(mAttacker.GetComponent<VoStatusControll>(), attackeeStatus, _skillModel, _skillLevel);
							attackeeStatus.decreaseHp((int)ret.damage, mAttacker, ret.crit);
							OrcSkillManager.beatBack(targetGo, mAttacker);
							GameObject effectGo = GameObject.Instantiate (Resources.Load (_skillModel.hit_fx), targetGo.transform.position, Quaternion.identity) as GameObject;
							effectGos.Add(effectGo);
						}
					}
				}
			}
			break;
		}
	}
}
