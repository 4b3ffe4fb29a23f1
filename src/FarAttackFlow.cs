/*
 * Base flow for a ranged skill, advanced by calling update once per frame. CAST_SKILL plays the
 * caster's animation and start effect. BULLET_FLY spawns the move_fx projectile once the animation
 * reaches the skill's delay window and moves it onto the target. TARGET_EXPLOSION plays hit_fx and
 * applies damage, life steal, sp gain and healing to the chosen targets, and FINISH or INTERRUPT
 * destroys the remaining effects and calls exit. switchStatus both records the stage and does that
 * stage's one-time work, resetting _elapseTime each time; the constructor calls the overridable
 * enter, so subclasses can replace the opening stage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class FarAttackFlow
{
	/// <summary>
	/// Time spent in the current stage; every switchStatus resets it.
	/// </summary>
	protected float _elapseTime;
	/// <summary>
	/// Time since construction across all stages; update interrupts the flow once it passes ten
	/// seconds.
	/// </summary>
	protected float _sumElapseTime;
	
	protected GameObject startFxGo;
	protected Transform bulletTransform;
	protected GameObject explosionGo;
	protected float castSkillTime = 0.2f;
	protected OrcSkillModel _skillModel;
	/// <summary>
	/// Private, so each subclass keeps its own race field.
	/// </summary>
	int _targetRace;
	protected int _skillLevel;
	/// <summary>
	/// Set when start_fx has the form "time|path"; update then spawns the effect once the animation
	/// reaches that normalized time.
	/// </summary>
	bool delayStartFx;
	float startFxDelayTime;
	string startFxStr;


	/// <summary>
	/// Fields are assigned before enter is called, because the overridable enter reads the caster,
	/// target and skill. A subclass constructor body runs only after all of this.
	/// </summary>
	public FarAttackFlow (GameObject pAttacker,
	                      GameObject pAttackee,
	                      OrcSkillModel skillModel,
	                      int pSkillLevel)
	{
		mAttackee = pAttackee;		
		mAttacker = pAttacker;
		_skillModel = skillModel;
		isFinish = false;
		_skillLevel = pSkillLevel;
		_sumElapseTime = 0;
		this.enter ();
	}
	
	public GameObject mAttacker {
		get;
		set;
	}
	
	public GameObject mAttackee {
		get;
		set;
	}
	
	public AttackFlowStatus mFlowStatus {
		get;
		set;
	}
	
	public bool isFinish{ get; set;}
	
	
	public virtual void enter ()
	{
		Animator animator = mAttacker.GetComponent<Animator> ();
		if (animator != null) {
			ActionUtil.PlayAction (animator, _skillModel);
		}
		_targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
		switchStatus (AttackFlowStatus.CAST_SKILL);
	}
	
	public virtual void switchStatus (AttackFlowStatus targetStatus)
	{
		mFlowStatus = targetStatus;
		_elapseTime = 0;
		switch (targetStatus) {
		case AttackFlowStatus.CAST_SKILL:
			if(_skillModel.start_fx.Length > 0)
			{
				string[] effectProArr = _skillModel.start_fx.Split('|');
				// A start_fx value that splits into exactly two parts is delayed; any other value
				// is loaded as a path immediately.
				if(effectProArr.Length == 2)
				{
					delayStartFx = true;
					startFxDelayTime = float.Parse(effectProArr[0], System.Globalization.CultureInfo.InvariantCulture);
					startFxStr = effectProArr[1];
				}
				else
				{
					delayStartFx = false;
					Vector3 fxStartPos = mAttacker.transform.position;
					// skeleton_path is "bone|x|y|z", with an optional fifth field read in update.
					// A temporary object parented to the bone turns the local offset into a world
					// position and is then destroyed, since only that position is needed.
					if(_skillModel.skeleton_path.Length > 0)
					{
						String[] attackePosArr = _skillModel.skeleton_path.Split('|');
						String bone = attackePosArr[0];
						String fxX = attackePosArr[1];
						String fxY = attackePosArr[2];
						String fxZ = attackePosArr[3];
						Transform boneFx = mAttacker.transform.Find(bone);
						GameObject startFxGoTemp = new GameObject();
						startFxGoTemp.transform.parent = boneFx;
						startFxGoTemp.transform.localPosition = new Vector3(float.Parse(fxX, System.Globalization.CultureInfo.InvariantCulture)
						                                                ,float.Parse(fxY, System.Globalization.CultureInfo.InvariantCulture)
						                                                ,float.Parse(fxZ, System.Globalization.CultureInfo.InvariantCulture));
						fxStartPos = startFxGoTemp.transform.position;
						GameObject.Destroy(startFxGoTemp);
					}
					startFxGo = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.start_fx)
					                                     ,fxStartPos
					                                     ,Quaternion.identity);
				}
			}
			break;
		case AttackFlowStatus.BULLET_FLY:
			//enable move_fx
			if(startFxGo != null) {
				GameObject.Destroy(startFxGo);
			}
			// The bullet starts at the caster's feet unless skeleton_path gives a bone offset.
			Vector3 bulletPos = mAttacker.transform.position + new Vector3(0, 0, 0);
			if(_skillModel.skeleton_path.Length > 0)
			{
				String[] attackePosArr = _skillModel.skeleton_path.Split('|');
				String bone = attackePosArr[0];
				String fxX = attackePosArr[1];
				String fxY = attackePosArr[2];
				String fxZ = attackePosArr[3];
				Transform boneFx = mAttacker.transform.Find(bone);
				GameObject startFxTemp = new GameObject();
				startFxTemp.transform.parent = boneFx;
				startFxTemp.transform.localPosition = new Vector3(float.Parse(fxX, System.Globalization.CultureInfo.InvariantCulture)
				                                                ,float.Parse(fxY, System.Globalization.CultureInfo.InvariantCulture)
				                                                ,float.Parse(fxZ, System.Globalization.CultureInfo.InvariantCulture));
				bulletPos = startFxTemp.transform.position;
				GameObject.Destroy(startFxTemp);
		
			}
			GameObject bulletGo = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.move_fx)
			                                     ,bulletPos
			                                     ,Quaternion.identity);
			// The bullet faces the caster-to-target line at launch; update moves it but never
			// turns it.
			bulletGo.transform.forward = mAttackee.transform.position - mAttacker.transform.position;
			bulletTransform = bulletGo.transform;

			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			if(bulletTransform != null) {
				GameObject.Destroy(bulletTransform.gameObject);
			}
			
			// hit_fx is "path" or "path|flag". A flag of 0 drops the 0.5 upward offset, any other
			// number keeps it, and a flag that is not a number throws.
			if(_skillModel.hit_fx.Length > 0)
			{
				string[] effectModel = _skillModel.hit_fx.Split('|');
				string effectStr = effectModel[0];
				Vector3 offsetPos = new Vector3(0, 0.5f, 0);
				if(effectModel.Length == 2)
				{
					int offsetNoHead = int.Parse(effectModel[1]);
					if(offsetNoHead == 0)
						offsetPos = Vector3.zero;
				}
				explosionGo = (GameObject) GameObject.Instantiate(Resources.Load(effectStr)
			                                     ,mAttackee.transform.position+offsetPos
			                                     ,Quaternion.identity);
			}
			VoStatusControll attackerObject = mAttacker.GetComponent<VoStatusControll>();
			List<GameObject> targetObjs = new List<GameObject>();
			// target_type "14" hits only the original target; any other value goes through the
			// target search.
			if(_skillModel.target_type.Equals("14"))
			{
				targetObjs.Add(mAttackee);
			}
			else{
				targetObjs = OrcFindTargetManager.searchTargets(_skillModel.target_type,mAttackee,mAttacker,_targetRace);
			}
			float sumHurt = 0;
			int sumCount = 0;
			foreach(GameObject targetObj in targetObjs) {
				VoStatusControll targetObject = targetObj.GetComponent<VoStatusControll>();
				// Targets without VoStatusControll or already at zero hp take no damage, but
				// afterSkillFx still runs for them below.
				if(targetObject != null && targetObject.myHp > 0) {
					OrcHurtRet ret = BattleFormula.attack(attackerObject, targetObject,_skillModel, _skillLevel);
					// Damage is truncated to int when applied but summed unrounded.
					targetObject.decreaseHp((int)ret.damage,mAttacker,ret.crit);
					OrcSkillManager.beatBack(targetObj,mAttacker);
					sumHurt += ret.damage;
					++sumCount;
					// Only idle or attack-preparing targets are put into the hurt state, and only
					// for skills with buff_type 0.
					if(targetObject.voState is LiveStatePrepareAttack  || targetObject.voState is LiveStateIdle)
					{
						if(_skillModel.buff_type == 0)
						{
							targetObject.voState.transferState(new LiveStateHurt(targetObj, mAttacker));
						}
					}
				}
				//执行技能的其他效果
				OrcBuffManager.afterSkillFx(targetObj,mAttacker, _skillModel,_skillLevel);
			}
			// Life steal is based on the average damage per damaged target, not on the total.
			if(sumCount > 0) {
				float bloodAdd = BattleFormula.bloodGet(attackerObject,sumHurt / sumCount);
				attackerObject.addHp((int)bloodAdd);
			}

			// The sp gain is shown through OrcUiManager when it exists, otherwise through the PVP
			// or craft panel for the current scene; other scenes show nothing.
			if(_skillModel.steal_sp > 0)
			{
				attackerObject.changeSp(_skillModel.steal_sp);
				if(SingletonUnity<OrcUiManager>.Instance !=null)
				{
					SingletonUnity<OrcUiManager>.Instance.showUiEnergy(_skillModel.steal_sp,mAttacker.transform.position);
				}
				else
				{
					if(SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID)
					{
						PvpUiMain uiMain = UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel);
						uiMain.showUiEnergy(_skillModel.steal_sp,mAttacker.transform.position);

					}else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID)
					{
						CraftUiMain uiMain = UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel);
						uiMain.showUiEnergy(_skillModel.steal_sp,mAttacker.transform.position);
					}
				}
			}
			if(_skillModel.add_hp > 0 && sumCount > 0)
			{
				float perHp = sumHurt / sumCount;
				// add_hp is a percentage of the average damage: add_hp 20 with 300 damage over 3
				// targets heals (int)(0.2 * 100) = 20.
				int addhp = (int)(_skillModel.add_hp /100f * perHp);
				attackerObject.addHp(addhp);
				if(SingletonUnity<OrcUiManager>.Instance !=null)
				{
					SingletonUnity<OrcUiManager>.Instance.showUiNumber(addhp,mAttacker.transform.position,true);
				}
				else
				{
					if(SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID)
					{
						PvpUiMain uiMain = UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel);
						uiMain.showUiNumber(addhp,mAttacker.transform.position,true);
					}else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID)
					{
						CraftUiMain uiMain = UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel);
						uiMain.showUiNumber(addhp,mAttacker.transform.position,true);
					}
				}
				attackerObject.createHpBar();
			}
			break;
		case AttackFlowStatus.FINISH:
			if(explosionGo != null) {
				GameObject.Destroy(explosionGo);
			}
			this.exit ();
			break;
		case AttackFlowStatus.INTERRUPT:
			if(startFxGo != null) {
				GameObject.Destroy(startFxGo);
			}
			if(bulletTransform != null) {
				GameObject.Destroy(bulletTransform.gameObject);
			}
			
			if(explosionGo != null) {
				GameObject.Destroy(explosionGo);
			}
			this.exit ();
			break;
		}
	}
	
	public virtual void update ()
	{
		_sumElapseTime += Time.deltaTime;
		if (mAttackee == null || mAttacker == null || _sumElapseTime > 10f) {
			switchStatus(AttackFlowStatus.INTERRUPT);
			return;
		}
		switch (mFlowStatus) {
		case AttackFlowStatus.CAST_SKILL:
			Animator animator = mAttacker.GetComponent<Animator>();
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
			// The startFxGo == null check keeps the delayed start effect from spawning on every
			// frame.
			if(delayStartFx==true && info.IsName("Base Layer."+ ActionUtil.getActionById(_skillModel.action_index)) && 
			   info.normalizedTime >= startFxDelayTime && 
			   startFxGo == null)
			{
				startFxGo = (GameObject) GameObject.Instantiate(Resources.Load(startFxStr)
				                                     ,mAttacker.transform.position
				                                     ,Quaternion.identity);
				startFxGo.transform.forward = mAttacker.transform.forward;
			}
			// The bullet launches only while normalized time is in [delay, delay+0.15), for
			// example 0.5 to 0.65.
			if((info.IsName("Base Layer."+ ActionUtil.getActionById(_skillModel.action_index)) && info.normalizedTime >= _skillModel.delay && info.normalizedTime <  _skillModel.delay+0.15f)) {
				switchStatus(AttackFlowStatus.BULLET_FLY);
			}
			else
			{
				_elapseTime += Time.deltaTime;
			}
			break;
		case AttackFlowStatus.BULLET_FLY:
			if(this.bulletTransform != null) {
				// Arrival ignores height: the bullet explodes within 0.1 units of the target on
				// the ground plane.
				if(Vector2.Distance(new Vector2(bulletTransform.position.x,bulletTransform.position.z), new Vector2(mAttackee.transform.position.x,mAttackee.transform.position.z)) <= 0.1f) {
					//change explosion state
					switchStatus(AttackFlowStatus.TARGET_EXPLOSION);
				}
				else
				{
					//change postion
					float fxPosY = 0;
					// A fifth skeleton_path field of 0 keeps the bullet at its own height.
					// Otherwise it aims at half the target's AvatarBase height, or at 0.5 when
					// there is no AvatarBase.
					int noHeadFloat = 1;
					if(_skillModel.skeleton_path.Length > 0)
					{
						String[] attackePosArr = _skillModel.skeleton_path.Split('|');
						if(attackePosArr.Length == 5)
						{
							noHeadFloat = int.Parse(attackePosArr[4]);
						}
					}
					if(noHeadFloat == 0)
					{
						fxPosY = bulletTransform.transform.position.y;
					}
					else
					{
						fxPosY = 0.5f;
						AvatarBase targetAvatar = mAttackee.GetComponent<AvatarBase>();
						if(targetAvatar != null)
						{
							fxPosY = targetAvatar.height/2;
						}
					}
					// MoveTowards never overshoots. With bullet_speed 12 and 0.02 s frames, the
					// bullet moves at most 0.24 units per frame and stops exactly on the aim
					// point.
					bulletTransform.position = Vector3.MoveTowards(this.bulletTransform.position,
					                                               new Vector3(mAttackee.transform.position.x,fxPosY,mAttackee.transform.position.z),
					                                               Time.deltaTime*_skillModel.bullet_speed);
				}
			}
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			// For three seconds the explosion effect follows the target 0.5 above its position,
			// whatever the hit_fx flag was, and then FINISH runs.
			if(_elapseTime < 3f) {
				_elapseTime += Time.deltaTime;
				if(explosionGo != null) {
					explosionGo.transform.position = mAttackee.transform.position + new Vector3(0,0.5f,0);
				}
			}
			else {
				//change state
				switchStatus(AttackFlowStatus.FINISH);
			}
			break;
		}
	}
	
	/// <summary>
	/// Hook called by this class's FINISH and INTERRUPT branches; it does nothing here.
	/// </summary>
	public virtual void exit ()
	{
	}
	
	

}
