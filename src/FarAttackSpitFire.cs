/*
 * Runs a fire-breath skill that deals three timed hits to every unit in a cone in front of the
 * attacker. enter plays the animation and precomputes three normalized animation times, evenly
 * spaced from delay to 0.9. update advances CAST_SKILL to BULLET_FLY, where the projectile effect
 * is pinned to a head bone while hits fire at those times. The flow ends in FINISH as soon as the
 * skill animation stops playing. switchStatus creates and destroys the start, projectile and
 * landing effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class FarAttackSpitFire : FarAttackFlow {

	private Vector3 moveToward;

	private HashSet<int> doAttackList;
	private Transform headTransform;
	/// <summary>
	/// Set when the landing effect is spawned, so that it spawns only once.
	/// </summary>
	private bool hitGround;
	/// <summary>
	/// Normalized animation times at which each hit lands; _timeIndex is the next one to fire.
	/// </summary>
	private List<float> hurtTimeSequence;
	private int _timeIndex;
	private int attackCount = 1;
	/// <summary>
	/// Becomes true once the skill animation is seen as current; after that, leaving that animation
	/// ends the flow.
	/// </summary>
	private bool animatorPlaying;
	

	public FarAttackSpitFire (GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel) : base(pAttacker, pAttackee,  skillModel, skillLevel){
	}

	override public void enter(){
		Animator animator = mAttacker.GetComponent<Animator>();
		if(animator != null){
			ActionUtil.PlayAction (animator, _skillModel);
		}
		switchStatus (AttackFlowStatus.CAST_SKILL);
		doAttackList = new HashSet<int> ();
		animatorPlaying = false;

		hurtTimeSequence = new List<float> ();
		// Splits the span from delay to 0.9 into three equal steps: with delay 0.3 the step is
		// 0.2, so the hit times are 0.5, 0.7 and 0.9.
		float totalCostTime = 0.9f - _skillModel.delay;
		float onceCostTime = totalCostTime / 3;
		hurtTimeSequence.Add (_skillModel.delay + onceCostTime);
		hurtTimeSequence.Add (_skillModel.delay + onceCostTime * 2);
		hurtTimeSequence.Add (_skillModel.delay + onceCostTime * 3);
		_timeIndex = 0;
	}

	override public void switchStatus(AttackFlowStatus targetStatus){
		mFlowStatus = targetStatus;
		_elapseTime = 0f;
		switch(targetStatus){
		case AttackFlowStatus.CAST_SKILL:
			if (_skillModel.start_fx.Length > 0) {
				// The start effect spawns half a unit above the attacker. When skeleton_path is
				// set, it is then reparented to the named bone at the parsed local offset.
				startFxGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.start_fx), mAttacker.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
				if (_skillModel.skeleton_path.Length > 0) {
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
			break;
		case AttackFlowStatus.BULLET_FLY:
			if(startFxGo != null){
				GameObject.Destroy (startFxGo);
			}
			//火球从嘴里发出来
			// b_Root/b_Pelvis/b_Spine/b_Neck/b_Head/d_Head
			string headPath = "b_Root/b_Pelvis/b_Spine/b_Neck/b_Head/d_Head";
			if (_skillModel.skeleton_path.Length > 0) {
				string[] arr = _skillModel.skeleton_path.Split ('|');
				string skillPath = arr [0];
				string skillX = arr [1];
				string skillY = arr [2];
				string skillZ = arr [3];
				headPath = skillPath;
			}
			// The bone must exist under the attacker, because its position is read right away to
			// place the projectile.
			headTransform = mAttacker.transform.Find (headPath);
			
			GameObject bulletGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.move_fx), headTransform.position , Quaternion.identity);
			bulletTransform = bulletGo.transform;
			// The projectile faces the attacker's forward direction; update moves it to the head
			// bone every frame.
			bulletTransform.forward = mAttacker.transform.forward;
			_elapseTime = 0f;
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			_elapseTime = 0f;
			break;
		case AttackFlowStatus.FINISH:
			if(explosionGo != null){
				GameObject.Destroy (explosionGo);
			}
			if (bulletTransform != null) {
				GameObject.Destroy (bulletTransform.gameObject);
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
		//解决动画时间不准的问题
		Animator animator = mAttacker.GetComponent<Animator>();
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// Latches animatorPlaying once the skill animation is current, so that the check below
		// does not end the flow during the frames before the animation starts.
		if(!animatorPlaying && stateInfo.IsName("Base Layer."+ActionUtil.getActionById(_skillModel.action_index))){
			animatorPlaying = true;
		}
		// Once the skill animation has played and something else is current, the flow finishes
		// from any state, and any of the three hits not yet fired are skipped.
		if(!stateInfo.IsName("Base Layer."+ActionUtil.getActionById(_skillModel.action_index)) && animatorPlaying){
			isFinish = true;
			switchStatus (AttackFlowStatus.FINISH);
		}
		switch(mFlowStatus){
		case AttackFlowStatus.CAST_SKILL:
			animator = mAttacker.GetComponent<Animator>();
			stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			// 当前动画信息中 归一化 的时间
			//超过延迟时间一点点时 发射炮弹
			if(stateInfo.IsName("Base Layer."+ActionUtil.getActionById(_skillModel.action_index)) && stateInfo.normalizedTime >= _skillModel.delay && stateInfo.normalizedTime < _skillModel.delay+0.15f){
				switchStatus (AttackFlowStatus.BULLET_FLY);
			}else{
				_elapseTime += Time.deltaTime;
			}
			break;
		case AttackFlowStatus.BULLET_FLY:
			// Keeps the projectile on the head bone so it follows the attacker's mouth.
			bulletTransform.position = headTransform.position;
			// Each frame fires at most one hit. If one frame jumps past two hit times, the second
			// fires on the next frame, because the condition still holds.
			if(stateInfo.IsName("Base Layer."+ActionUtil.getActionById(_skillModel.action_index)) && _timeIndex< hurtTimeSequence.Count && stateInfo.normalizedTime >= hurtTimeSequence[_timeIndex] ){
				_timeIndex ++;
				List<GameObject> targets = new List<GameObject>(3);
				// Candidates are all living units of the original target's race, fetched again for
				// each hit.
				HashSet<GameObject> livingSet = OrcFindTargetManager.getLivingObjs(mAttackee.GetComponent<VoStatusControll>().raceType);
				//不向后攻击 只攻击大致扇形范围
				foreach( GameObject targetGo in livingSet ){
					if(targetGo == null){
						continue;
					}
					Vector3 sub = targetGo.transform.position - mAttacker.transform.position;
					// Angle between the attacker's facing and the direction to the unit, from the
					// acos of the normalized dot product. A unit straight ahead gives 0 degrees
					// and one to the side gives 90; only units under 45 degrees are hit. A unit at
					// the attacker's exact position has a zero direction, dot 0, angle 90, and is
					// skipped.
					float angle = Mathf.Acos(Vector3.Dot(sub.normalized, mAttacker.transform.forward.normalized)) * Mathf.Rad2Deg;
					if(angle < 45){
						targets.Add(targetGo);
					}
				}
				foreach( GameObject targetGo in targets){
					VoStatusControll attackeeStatus = targetGo.GetComponent<VoStatusControll>();
					if(attackeeStatus != null && attackeeStatus.myHp > 0){
						OrcHurtRet ret = BattleFormula.attack(mAttacker.GetComponent<VoStatusControll>(), attackeeStatus, _skillModel, _skillLevel);
						// extra_param is a text multiplier parsed for each hit: formula damage 100
						// with extra_param "0.4" deals 40 per hit, 120 over all three.
						float damage = ret.damage * float.Parse(_skillModel.extra_param, System.Globalization.CultureInfo.InvariantCulture);
						attackeeStatus.decreaseHp((int)damage, mAttacker, ret.crit);
						OrcSkillManager.beatBack(targetGo, mAttacker);
						//处于准备攻击状态，攻击等待地方受击， 避免卡住
						if(attackeeStatus.voState is LiveStatePrepareAttack || attackeeStatus.voState is LiveStateIdle){
							attackeeStatus.voState.transferState(new LiveStateHurt(targetGo, mAttacker));
						}
					}
				}
			}
			// The landing effect appears once, when normalized time reaches delay+0.05, seven
			// units ahead of the attacker along its facing, wherever the targets are.
			if(stateInfo.IsName("Base Layer."+ActionUtil.getActionById(_skillModel.action_index)) && stateInfo.normalizedTime >= _skillModel.delay + 0.05f && ! hitGround){
				hitGround = true;
				//火球落地点
				explosionGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.hit_fx), mAttacker.transform.position + mAttacker.transform.forward.normalized * 7 , Quaternion.identity);
			}
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			//火球炸开
			_elapseTime += Time.deltaTime;
			if(_elapseTime > 0.6f){ // 0.6s
				switchStatus(AttackFlowStatus.FINISH);
			}
			break;
		}
	}
}
