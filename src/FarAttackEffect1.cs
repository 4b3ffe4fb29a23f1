/*
 * Runs an area skill as a staged flow advanced by calling update once per frame. The caster's
 * animation starts in enter, and the start effect appears partway through it. When the animation
 * reaches the skill's delay window, one hit effect is placed at the average ground position of all
 * searched targets, and each target gets the skill's after-effects. Hit effects are kept in a set
 * so that FINISH, reached eight seconds later, or INTERRUPT can destroy them all.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class FarAttackEffect1 : FarAttackFlow
{
	private Vector3 moveToward;
	HashSet<int> doAttackList;
	/// <summary>
	/// Hit effects spawned by TARGET_EXPLOSION; FINISH and INTERRUPT destroy every entry and then
	/// clear the set.
	/// </summary>
	HashSet<GameObject> _hitFxSet;
	bool doAttack;
	/// <summary>
	/// Race of the original target, read once in enter and passed to every target search; it is
	/// kept apart from the base class's private field of the same name.
	/// </summary>
	int _targetRace;
	public FarAttackEffect1 (GameObject pAttacker,
	                         GameObject pAttackee,
	                         OrcSkillModel skillModel,
	                         int skillLevel)
	:base(pAttacker,pAttackee,skillModel,skillLevel)
	{
	}

	/// <summary>
	/// Runs from inside the base constructor. The CAST_SKILL branch reads neither set, so the sets
	/// can be created after the switch.
	/// </summary>
	public override void enter ()
	{
		Animator animator = mAttacker.GetComponent<Animator> ();
		if (animator != null) {
			ActionUtil.PlayAction (animator, _skillModel);
		}
		switchStatus (AttackFlowStatus.CAST_SKILL);
		doAttackList = new HashSet<int>();
		_hitFxSet = new HashSet<GameObject>();
		// Throws if the target has no VoStatusControll component.
		_targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
	}
	
	public override void switchStatus (AttackFlowStatus targetStatus)
	{
		mFlowStatus = targetStatus;
		_elapseTime = 0;
		switch (targetStatus) {
		case AttackFlowStatus.CAST_SKILL:			
			break;
		case AttackFlowStatus.CAST_SKILL_EFFECT:
			// Unlike the base flow, the start effect is spawned here, when the animation is
			// halfway to the delay, rather than in CAST_SKILL.
			if(_skillModel.start_fx.Length > 0)
			{
				startFxGo = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.start_fx)
				                                     ,mAttacker.transform.position
				                                     ,Quaternion.identity);
				
				// skeleton_path is "bone|x|y|z"; the effect is parented to that bone at the parsed
				// offset, so it follows the animation.
				if(_skillModel.skeleton_path.Length > 0)
				{
					String[] attackePosArr = _skillModel.skeleton_path.Split('|');
					String bone = attackePosArr[0];
					String fxX = attackePosArr[1];
					String fxY = attackePosArr[2];
					String fxZ = attackePosArr[3];
					Transform boneFx = mAttacker.transform.Find(bone);
					startFxGo.transform.parent = boneFx;
					startFxGo.transform.localPosition = new Vector3(float.Parse(fxX, System.Globalization.CultureInfo.InvariantCulture)
					                                                ,float.Parse(fxY, System.Globalization.CultureInfo.InvariantCulture)
					                                                ,float.Parse(fxZ, System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			_elapseTime = 0;
			break;
		case AttackFlowStatus.BULLET_FLY:
			//enable move_fx
			if(startFxGo != null) {
				GameObject.Destroy(startFxGo);
			}
			GameObject bulletGo = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.move_fx)
			                                     ,mAttacker.transform.position + new Vector3(0, 0.5f, 0)
			                                     ,Quaternion.identity);
			moveToward = mAttackee.transform.position - mAttacker.transform.position;
			bulletTransform = bulletGo.transform;
			bulletGo.transform.forward = moveToward;
			_elapseTime = 0;
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			if(startFxGo != null) {
				GameObject.Destroy(startFxGo);
			}
			float xSum = 0.0f;
			float ySum = 0.0f;
			int cnt = 0;
			List<GameObject> list = OrcFindTargetManager.searchTargets(_skillModel.target_type,mAttackee,mAttacker,_targetRace);
			foreach(GameObject targetObj in list) {
				xSum += targetObj.transform.position.x;
				// ySum collects z, because the centre is taken on the ground plane.
				ySum += targetObj.transform.position.z;
				++cnt;
			}
			// With no targets the flow falls back to CAST_SKILL_EFFECT, which spawns the start
			// effect again and waits for the delay window once more.
			if(cnt == 0) {
				this.switchStatus (AttackFlowStatus.CAST_SKILL_EFFECT);
				break;
			}
			// Example: targets at x 2 and 4 and z 0 and 6 give a hit centre of (3, 0, 3).
			Vector3 hitCenterPos = new Vector3(xSum/ cnt,0, ySum/ cnt) ;
			GameObject hitFx = GameObject.Instantiate (Resources.Load (_skillModel.hit_fx),
			                                hitCenterPos,
			                                Quaternion.identity) as GameObject;
			_hitFxSet.Add(hitFx);
			foreach(GameObject targetObj in list) {
				OrcBuffManager.afterSkillFx(targetObj,mAttacker, _skillModel,_skillLevel);
			}
			_elapseTime = 0;
			break;
		case AttackFlowStatus.FINISH:
			if(_hitFxSet.Count>0)
			{
				foreach(GameObject fxObj in _hitFxSet)
					GameObject.Destroy(fxObj);
				_hitFxSet.Clear();
			}
			if(bulletTransform != null)
				GameObject.Destroy(bulletTransform.gameObject);
			this.exit ();
			break;
		case AttackFlowStatus.INTERRUPT:
			if(startFxGo != null) {
				GameObject.Destroy(startFxGo);
			}
			if(bulletTransform != null) {
				GameObject.Destroy(bulletTransform.gameObject);
			}
			if(_hitFxSet.Count>0)
			{
				foreach(GameObject fxObj in _hitFxSet)
					GameObject.Destroy(fxObj);
				_hitFxSet.Clear();
			}
			exit();
			break;
		}
	}
	
	public override void update ()
	{
		_sumElapseTime += Time.deltaTime;
		// _sumElapseTime is never reset by switchStatus, so the ten-second cap covers the whole
		// flow. Unity's == also reports destroyed objects as null, so a removed caster or target
		// interrupts the flow.
		if (mAttackee == null || mAttacker == null || _sumElapseTime > 10f) {
			switchStatus(AttackFlowStatus.INTERRUPT);
			return;
		}
		switch (mFlowStatus) {
		case AttackFlowStatus.CAST_SKILL:

			Animator animator = mAttacker.GetComponent<Animator>();
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
			// Example: with delay 0.6 the flow moves on once the skill animation is 30% played.
			if((info.IsName("Base Layer."+ ActionUtil.getActionById(_skillModel.action_index)) && info.normalizedTime >= _skillModel.delay/2)) {
				switchStatus(AttackFlowStatus.CAST_SKILL_EFFECT);
			}
			else
			{
				_elapseTime += Time.deltaTime;
			}
			break;
		case AttackFlowStatus.CAST_SKILL_EFFECT:
			animator = mAttacker.GetComponent<Animator>();
			info = animator.GetCurrentAnimatorStateInfo(0);
			// The explosion fires only while normalized time is in [delay, delay+0.15), for
			// example 0.6 to 0.75.
			if((info.IsName("Base Layer."+ ActionUtil.getActionById(_skillModel.action_index)) && info.normalizedTime >= _skillModel.delay && info.normalizedTime <   _skillModel.delay+0.15f)) {
				switchStatus(AttackFlowStatus.TARGET_EXPLOSION);
			}
			else
			{
				_elapseTime += Time.deltaTime;
			}
			break;
		case AttackFlowStatus.BULLET_FLY:
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			_elapseTime += Time.deltaTime;
			// Hit effects last eight seconds, but the overall ten-second cap can end the flow
			// earlier through INTERRUPT.
			if(_elapseTime > 8)
			{
				switchStatus(AttackFlowStatus.FINISH);
			}
			break;


		}
	}
}
