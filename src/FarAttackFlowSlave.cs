/*
 * Runs three timed, per-frame attack state machines that share the FarAttackFlow status fields: a
 * gun that fires up to four shots, the bullet each shot spawns, and a mine that creeps to its
 * target and blasts an area. Callers construct a flow (plus enter() for the mine) and then call
 * update() each frame; switchStatus does the one-time work for each state (spawning objects,
 * dealing damage, destroying objects), while update() moves objects and decides when to change
 * state. The gun flow adds one bullet flow per shot to the attacker's attackFlowList, so each
 * bullet runs on its own. Every update() ends in INTERRUPT once 20 seconds have passed in total.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Repeats a cycle of IDLE (0.5 s), CAST_SKILL (start the gun animation), BULLET_FLY (spawn a
/// bullet flow) and back to IDLE, and picks a new nearby target when the current one is missing or
/// dead.
/// </summary>
public class FarAttackFlowSlave : FarAttackFlow {

	/*bullet profile*/
	string bullet_name;
	string animatorName;
	float hurtReduceRate = 0.0f;
	private GameObject _moveFxGo;
	private GameObject bulletGo;
	float[] effectNormalTime = new float[] { 0.2f, 0.4f, 0.6f, 0.8f };
	HashSet<int> doAttackList;
	bool animatorPlaying;
	float startFxDelay;
	string startFxStr;
	int currentEffectCount = 0;
	float dealyTime;
	string moveFxStr;
	int _targetRace;
	GameObject gunGo;
	int shootCount=0;
	/// <summary>
	/// move_fx must hold at least two '|'-separated parts, a delay and a prefab path; a missing
	/// part throws here. For example "0.3|fx/shot" gives dealyTime 0.3.
	/// </summary>
	public FarAttackFlowSlave (GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel,GameObject gunGo) : 
		base(pAttacker,pAttackee,skillModel,skillLevel)
	{
		this.gunGo = gunGo;
		// The target must have a VoStatusControll when the flow is built, or this line throws.
		this._targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
	

		switchStatus (AttackFlowStatus.IDLE);

		animatorPlaying = false;
		string[] profileInfos = this._skillModel.move_fx.Split ('|');
		// InvariantCulture makes "0.3" parse the same under any system locale.
		dealyTime = float.Parse (profileInfos [0], System.Globalization.CultureInfo.InvariantCulture);
		moveFxStr = profileInfos [1];
	}

	public override void enter(){
	}

	/// <summary>
	/// Reset _elapseTime on every change so that each state's timer counts from zero.
	/// </summary>
	public override void switchStatus(AttackFlowStatus targetStatus){
		mFlowStatus = targetStatus;
		_elapseTime = 0.0f;
		switch (targetStatus) {
		case AttackFlowStatus.CAST_SKILL:
			shootCount ++;
			// shootCount goes up by one each time CAST_SKILL is entered. Entries one to four fire,
			// and the fifth (count 5) ends the flow, so at most four shots are fired. Retries from
			// update() subtract one first, so they are not counted.
			if(shootCount>4){
				switchStatus(AttackFlowStatus.FINISH);
			}else {
				Animator gunAni = gunGo.GetComponent<Animator>();

				if(gunAni!= null){
					gunAni.SetBool(ActionUtil.getActionById(0),true);
				}

				// mAttackee is checked for null first because the second test would throw on a
				// missing target.
				if (mAttackee == null || mAttackee.GetComponent<VoStatusControll> ().voState is LiveStateDie) {
					VoStatusControll controller = mAttacker.GetComponent<VoStatusControll>();
					int race;
					// Search the race opposite to the attacker: race 0 searches race 1, and any
					// other race searches race 0.
					if(controller.raceType == 0){
						race = 1;
					}else {
						race = 0;
					}
					// Targets are searched within 12 units of the gun, not the attacker, and one
					// is chosen at random. If none is found the flow finishes before firing.
					List<GameObject> list = OrcFindTargetManager.searchLiveTargets(gunGo.transform.position,race,12f);
					if(list.Count>0){
						mAttackee = list[UnityEngine.Random.Range(0,list.Count)];
					}else {
						switchStatus(AttackFlowStatus.FINISH);
					}
				}//find a new targetAttackee

			}
			break;
		case AttackFlowStatus.BULLET_FLY:
			VoStatusControll controller2 = mAttacker.GetComponent<VoStatusControll> ();
			//add bullte sub attackFlow
			controller2.attackFlowList.Add(new FarAttackFlowSlaveBullet(mAttacker,mAttackee,this._skillModel,this._skillLevel,gunGo));
		
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			
			break;
		// FINISH and INTERRUPT both destroy gunGo as well as the effects, so the gun object does
		// not last longer than this flow.
		case AttackFlowStatus.FINISH:
			if(startFxGo != null){
				GameObject.Destroy(startFxGo);
			}
			if(explosionGo != null){
				GameObject.Destroy(explosionGo);
			}
			if(_moveFxGo !=null){
				GameObject.Destroy(_moveFxGo);
			}
			if(gunGo!=null){
				GameObject.Destroy(gunGo);
			}
			break;
		case AttackFlowStatus.INTERRUPT:
			if (startFxGo!=null) {
				GameObject.Destroy(startFxGo);
			}
			if (_moveFxGo!=null) {
				GameObject.Destroy(_moveFxGo);
			}
			if(explosionGo != null){
				GameObject.Destroy(explosionGo);
			}
			if(gunGo!=null){
				GameObject.Destroy(gunGo);
			}
			break;
		}
	}

	
	/// <summary>
	/// The 20 s limit is checked against the total time, not the time in the current state, so a
	/// gun stuck in any state still ends.
	/// </summary>
	public override void update(){
		_sumElapseTime = _sumElapseTime + Time.deltaTime;
		
		if ((mAttacker == null) || (_sumElapseTime > 20f)) {
			this.switchStatus(AttackFlowStatus.INTERRUPT);
			return;
		}
		// When the target is gone, drop back to IDLE. The next CAST_SKILL then runs the retarget
		// search.
		if ((mAttackee == null) && (this.mFlowStatus != AttackFlowStatus.IDLE)) {
			this.switchStatus(AttackFlowStatus.IDLE);
		}

		switch (this.mFlowStatus) {
		case AttackFlowStatus.CAST_SKILL:
			
			Animator gunAni = gunGo.GetComponent<Animator>();
			AnimatorStateInfo stateinfo = gunAni.GetCurrentAnimatorStateInfo(0);
			// A bullet is fired only while the gun's attack clip is in the window [dealyTime,
			// dealyTime + 0.15) of normalized time. With dealyTime 0.3 it fires at any frame
			// between 0.3 and 0.45 of the clip.
			if (stateinfo.IsName ("Base Layer."+ActionUtil.getActionById(0))
			    &&stateinfo.normalizedTime>=dealyTime&&stateinfo.normalizedTime<dealyTime+0.15f) {
				this.switchStatus (AttackFlowStatus.BULLET_FLY);
			} else {
				_elapseTime += Time.deltaTime;
			}
			// If the animator has not yet entered the attack clip, enter CAST_SKILL again and undo
			// the increment it will make, so the shot count stays the same while waiting.
			if(!stateinfo.IsName ("Base Layer."+ActionUtil.getActionById(0))){
				shootCount --;
				switchStatus(AttackFlowStatus.CAST_SKILL);
			}
			
			break;
		case AttackFlowStatus.BULLET_FLY:
			// Stay in BULLET_FLY until the attack clip ends, so that only one bullet is fired per
			// play of the clip.
			gunAni = gunGo.GetComponent<Animator>();
			stateinfo = gunAni.GetCurrentAnimatorStateInfo(0);
			if (!stateinfo.IsName ("Base Layer."+ActionUtil.getActionById(0))) {
				this.switchStatus (AttackFlowStatus.IDLE);
			} 
			break;
		case AttackFlowStatus.IDLE:
			this._elapseTime += Time.deltaTime;
			if(this._elapseTime>0.5f){
				this.switchStatus(AttackFlowStatus.CAST_SKILL);
			}
			break;
		}
	

	}
}








/// <summary>
/// Carries one fired bullet from the gun's muzzle to the target, applies the hit, then waits one
/// second before cleaning up.
/// </summary>
public class FarAttackFlowSlaveBullet : FarAttackFlow {
	
	/*bullet profile*/
	string bullet_name;
	string animatorName;
	float hurtReduceRate = 0.0f;
	private GameObject _moveFxGo;
	private GameObject bulletGo;
	float[] effectNormalTime = new float[] { 0.2f, 0.4f, 0.6f, 0.8f };
	HashSet<int> doAttackList;
	bool animatorPlaying;
	float startFxDelay;
	string startFxStr;
	int currentEffectCount = 0;
	string moveFxStr;
	int _targetRace;

	GameObject gunGo;
	int shootCount=0;
	public FarAttackFlowSlaveBullet (GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel,GameObject gunGo) : 
		base(pAttacker,pAttackee,skillModel,skillLevel)
	{
		this.gunGo = gunGo;
		// Only the prefab path after the '|' is used here; the delay part is read by the gun flow.
		string[] profileInfos = this._skillModel.move_fx.Split ('|');
		moveFxStr = profileInfos [1];

		switchStatus (AttackFlowStatus.BULLET_FLY);
	}

	public override void enter(){
	}

	public override void switchStatus(AttackFlowStatus targetStatus){

		mFlowStatus = targetStatus;
		_elapseTime = 0.0f;
		switch (targetStatus) {
		case AttackFlowStatus.CAST_SKILL:
			
			break;
		case AttackFlowStatus.BULLET_FLY:
			
			// The move effect is created at the gun, and the gun is turned to face the target so
			// the effect and the bullet share its direction.
			_moveFxGo = (GameObject)GameObject.Instantiate (Resources.Load (moveFxStr), 
			                                     gunGo.transform.position,
			                                     Quaternion.identity);
			gunGo.transform.forward = mAttackee.transform.position-gunGo.transform.position;
			_moveFxGo.transform.forward = gunGo.transform.forward;
				

			Vector3 bulletInitPos = gunGo.transform.position;
			// When skeleton_path is set, its format is "node|x|y|z" with an optional fifth field.
			// The bullet starts at that local offset from the named child of the gun, found by
			// placing a temporary object under the node and reading its world position.
			if(_skillModel.skeleton_path.Length>0){
				string[] paramArray = _skillModel.skeleton_path.Split ('|');
				string nodeName = paramArray[0];
				string leftOffset = paramArray[1];
				string rightOffset= paramArray[2];
				string forwardOffset= paramArray[3];

				Transform node = gunGo.transform.Find(nodeName);
				GameObject gg = new GameObject ();
				gg.transform.parent = node;
				gg.transform.localPosition = new Vector3 (float.Parse(leftOffset, System.Globalization.CultureInfo.InvariantCulture),float.Parse(rightOffset, System.Globalization.CultureInfo.InvariantCulture),float.Parse(forwardOffset, System.Globalization.CultureInfo.InvariantCulture));
				bulletInitPos =gg.transform.position;
				GameObject.Destroy (gg);
			}

			// extra_fx names the bullet prefab. Its transform is stored in bulletTransform for
			// update() to move.
			bulletGo = GameObject.Instantiate (Resources.Load (this._skillModel.extra_fx),
			                                       bulletInitPos,
			                                       Quaternion.identity) as GameObject;
			bulletGo.transform.forward = gunGo.transform.forward;
			this.bulletTransform = bulletGo.transform;


			this._elapseTime = 0.0f;
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			
			// The bullet object is removed on impact. Any move effect stays until FINISH.
			if (this.bulletTransform != null) {
				GameObject.Destroy(this.bulletTransform.gameObject);
			}
			
			float hurtMaxRecord = 0;
			int hurtRecordCount = 0;

	
			VoStatusControll controller1 = this.mAttacker.GetComponent<VoStatusControll> ();
			GameObject enemy = mAttackee;
			VoStatusControll controller2 = enemy.GetComponent<VoStatusControll> ();
			// Damage applies only to a target that has a VoStatusControll and positive HP. A dead
			// or already-killed target still passes to afterSkillFx below.
			if ((controller2 != null) && (controller2.myHp > 0)) {
				OrcHurtRet ret = BattleFormula.attack (controller1, controller2, this._skillModel, this._skillLevel);
				controller2.decreaseHp ((int)ret.damage, this.mAttacker, ret.crit);
				OrcSkillManager.beatBack (enemy, this.mAttacker);

				hurtMaxRecord += ret.damage;
				hurtRecordCount++;
				
				// The hurt state is forced only on targets that are idle or preparing to attack,
				// and only when buff_type is 0, so other states are not interrupted.
				if ((controller2.voState is LiveStatePrepareAttack) || (controller2.voState is LiveStateIdle)) {
					if (_skillModel.buff_type == 0) {
						controller2.voState.transferState (new LiveStateHurt (enemy, this.mAttacker));
					} 
					
				}
			}	
			OrcBuffManager.afterSkillFx(enemy,this.mAttacker,this._skillModel,this._skillLevel);

			// bloodGet is given the average damage per target hit; with one target that is simply
			// ret.damage.
			if (hurtRecordCount > 0) {
				float changeHp = BattleFormula.bloodGet (controller1, hurtMaxRecord / hurtRecordCount);
				controller1.addHp ((int)changeHp);
			}
			
				
			if (_skillModel.steal_sp > 0) {//steal execute with extra hurt
				controller1.changeSp (_skillModel.steal_sp);
				// Pick the UI that shows the number: OrcUiManager if it exists, otherwise the PVP
				// or craft panel chosen by scene id. In any other scene nothing is shown.
				if(SingletonUnity<OrcUiManager>.Instance != null){
					SingletonUnity<OrcUiManager>.Instance.showUiEnergy(_skillModel.steal_sp,mAttacker.transform.position);
				}else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.PVP_ID){
					UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiEnergy(_skillModel.steal_sp,mAttacker.transform.position);
				}else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.CRAFT_ID){
					UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiEnergy(_skillModel.steal_sp,mAttacker.transform.position);
				}
			}

			if ((_skillModel.add_hp > 0)&&(hurtRecordCount>0)) {//steal hp with extra hurt
				float damageAvg = hurtMaxRecord/hurtRecordCount;
				// add_hp is a percentage of the average damage: add_hp 20 and 150 damage give
				// (int)(0.2 × 150) = 30 HP healed.
				int stealHp = (int)(_skillModel.add_hp/100.0f*damageAvg);
				controller1.addHp (stealHp);
			
				if(SingletonUnity<OrcUiManager>.Instance != null){
					SingletonUnity<OrcUiManager>.Instance.showUiNumber(stealHp,mAttacker.transform.position,true);
				}else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.PVP_ID){
					UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(stealHp,mAttacker.transform.position,true);
				}else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.CRAFT_ID){
					UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(stealHp,mAttacker.transform.position,true);
				}

				controller1.createHpBar();
			}

			break;
		case AttackFlowStatus.FINISH:
			if (explosionGo!=null) {
				GameObject.Destroy(explosionGo);
			}
			if (_moveFxGo!=null) {
				GameObject.Destroy(_moveFxGo);
			}
			if (bulletGo!=null) {
				GameObject.Destroy(bulletGo);
			}
			break;
		case AttackFlowStatus.INTERRUPT:
			if (_moveFxGo!=null) {
				GameObject.Destroy(_moveFxGo);
			}
			if (explosionGo!=null) {
				GameObject.Destroy(explosionGo);
			}
			if (bulletGo!=null) {
				GameObject.Destroy(bulletGo);
			}
			break;
		}
	}
	
	
	public override void update(){
		_sumElapseTime = _sumElapseTime + Time.deltaTime;
		
		// Unlike the gun flow, a missing target ends this bullet at once through INTERRUPT rather
		// than waiting.
		if ((mAttackee == null) || (mAttacker == null) || (_sumElapseTime > 20f)) {
			this.switchStatus(AttackFlowStatus.INTERRUPT);
			return;
		}
		switch (this.mFlowStatus) {
		case AttackFlowStatus.CAST_SKILL:
			break;
		case AttackFlowStatus.BULLET_FLY:
			// The hit test uses only the horizontal (x, z) distance, so height does not matter.
			// The bullet counts as arriving within 0.1 units.
			if(Vector2.Distance(new Vector2(this.bulletTransform.position.x , this.bulletTransform.position.z) , new Vector2(this.mAttackee.transform.position.x , this.mAttackee.transform.position.z)) <= 0.1f){
				this.switchStatus(AttackFlowStatus.TARGET_EXPLOSION);
			}else {
				float midLayerHeight = 0;
				int bulletMode = 1;
				// An optional fifth skeleton_path field sets the flight mode: 0 keeps the bullet
				// at its current height, and any other value aims at half the target's AvatarBase
				// height, or 0.5 if it has none.
				if(this._skillModel.skeleton_path.Length>0){
					string[] paramArray = this._skillModel.skeleton_path.Split ('|');
					if(paramArray.Length==5){
						bulletMode = int.Parse(paramArray[4]);
					}
				}
				if(bulletMode == 0){
					midLayerHeight = this.bulletTransform.transform.position.y;
				}else {
					midLayerHeight = 0.5f;
					AvatarBase avatarPart = mAttackee.GetComponent<AvatarBase>();
					if(avatarPart!= null){
						midLayerHeight = avatarPart.height / 2;
					}
				}

			
				// MoveTowards moves at most bullet_speed × deltaTime per frame and stops exactly
				// on the aim point, so the bullet cannot overshoot the target.
				this.bulletTransform.position = Vector3.MoveTowards(this.bulletTransform.position, 
				                                                    new Vector3(mAttackee.transform.position.x,midLayerHeight,mAttackee.transform.position.z), 
				                                                    Time.deltaTime *this._skillModel.bullet_speed);
			}
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			// Hold in TARGET_EXPLOSION for one second before FINISH destroys the remaining
			// effects.
			if(_elapseTime<1.0f){
				_elapseTime+= Time.deltaTime;
			}else{
				this.switchStatus(AttackFlowStatus.FINISH);
			}
			break;
		}
		
	}
}





/// <summary>
/// Drops a mine beside the attacker, waits 0.6 s, slides it along the ground to the target, then
/// damages every live enemy within 2 units and keeps the hit effect for 2 s.
/// </summary>
public class FarAttackFlowSpiderMine : FarAttackFlow {
	

	
	/*bullet profile*/
	string bullet_name;
	string animatorName;
	float hurtReduceRate = 0.0f;
	private GameObject _hitFxGo;
	private GameObject bulletGo;
	HashSet<int> doAttackList;
	bool animatorPlaying;
	float startFxDelay;
	string startFxStr;
	int currentEffectCount = 0;
	int _targetRace;
	
	int shootCount=0;
	public FarAttackFlowSpiderMine (GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel) : 
		base(pAttacker,pAttackee,skillModel,skillLevel)
	{
	}
	
	/// <summary>
	/// enter() must be called before update(). Without it, no target or race is set, no mine
	/// exists, and the flow stays in its default state.
	/// </summary>
	public override void enter(){
		VoStatusControll controller1 = this.mAttacker.GetComponent<VoStatusControll> ();
		this._targetRace = (controller1.raceType==0?1:0);


		// The first result of the skill's target search becomes the target. An empty result
		// finishes the flow before any mine is created.
		List<GameObject> enemyList = OrcFindTargetManager.searchTargets (this._skillModel.target_type, 
		                                                                 this.mAttackee,
		                                                                 this.mAttacker, 
		                                                                 _targetRace);
	
		if (enemyList.Count==0) {
			this.switchStatus(AttackFlowStatus.FINISH);
			return ;
		}
		mAttackee = enemyList [0];
		switchStatus (AttackFlowStatus.IDLE);
	}
	
	public override void switchStatus(AttackFlowStatus targetStatus){
		mFlowStatus = targetStatus;
		_elapseTime = 0.0f;
		switch (targetStatus) {
		case AttackFlowStatus.IDLE:
			//instance a bullet 
			Vector3 offset = mAttacker.transform.forward.normalized * (UnityEngine.Random.Range (0.2f, 0.6f));
			Vector3 offset2 = Quaternion.Euler(new Vector3(0,90,0)) * mAttacker.transform.forward.normalized * (UnityEngine.Random.Range (1.2f, 2.1f));
			Vector3 initPos = mAttacker.transform.position + offset + offset2;
			
			bulletGo = (GameObject)GameObject.Instantiate (Resources.Load (this._skillModel.move_fx), initPos, Quaternion.identity);
			this.bulletTransform = bulletGo.transform;
		
			break;
		case AttackFlowStatus.BULLET_FLY:
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			
			if (this.bulletTransform != null) {
				GameObject.Destroy(this.bulletTransform.gameObject);
			}
			
			this._hitFxGo = GameObject.Instantiate (Resources.Load (this._skillModel.hit_fx), 
			                                       mAttackee.transform.position, 
			                                       Quaternion.identity) as GameObject;
			
			
			
			float hurtMaxRecord = 0;
			int hurtRecordCount = 0;
			VoStatusControll controller1 = this.mAttacker.GetComponent<VoStatusControll> ();
			// Area damage: each live target of _targetRace within 2 units of the main target's
			// position is hit, and the main target is included only if the search finds it.
			List<GameObject> enemies = OrcFindTargetManager.searchLiveTargets (this.mAttackee.transform.position, this._targetRace, 2f);
			foreach (GameObject enemy in enemies) {
				VoStatusControll controller2 = enemy.GetComponent<VoStatusControll> ();
				if ((controller2 != null) && (controller2.myHp > 0)) {
					OrcHurtRet ret = BattleFormula.attack (controller1, controller2, this._skillModel, this._skillLevel);
					controller2.decreaseHp ((int)ret.damage, this.mAttacker, ret.crit);
					OrcSkillManager.beatBack (enemy, this.mAttacker);
					hurtMaxRecord += ret.damage;
					hurtRecordCount++;
					
					if ((controller2.voState is LiveStatePrepareAttack) || (controller2.voState is LiveStateIdle)) {
						if (_skillModel.buff_type == 0) {
							controller2.voState.transferState (new LiveStateHurt (enemy, this.mAttacker));
						} 
						
					}
				}	
				OrcBuffManager.afterSkillFx(enemy,this.mAttacker,this._skillModel,this._skillLevel);
			}
			
			// Life gain uses the average damage over all enemies hit. Two hits of 100 and 200 pass
			// 150 to bloodGet.
			if (hurtRecordCount > 0) {
				float changeHp = BattleFormula.bloodGet (controller1, hurtMaxRecord / hurtRecordCount);
				controller1.addHp ((int)changeHp);
			}
			
			
			if (_skillModel.steal_sp > 0) {//steal execute with extra hurt
				controller1.changeSp (_skillModel.steal_sp);
				if(SingletonUnity<OrcUiManager>.Instance != null){
					SingletonUnity<OrcUiManager>.Instance.showUiEnergy(_skillModel.steal_sp,mAttacker.transform.position);
				}else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.PVP_ID){
					UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiEnergy(_skillModel.steal_sp,mAttacker.transform.position);
				}else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.CRAFT_ID){
					UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiEnergy(_skillModel.steal_sp,mAttacker.transform.position);
				}
			}
			
			if ((_skillModel.add_hp > 0)&&(hurtRecordCount>0)) {//steal hp with extra hurt
				float damageAvg = hurtMaxRecord/hurtRecordCount;
				int stealHp = (int)(_skillModel.add_hp/100.0f*damageAvg);
				controller1.addHp (stealHp);
				
				if(SingletonUnity<OrcUiManager>.Instance != null){
					SingletonUnity<OrcUiManager>.Instance.showUiNumber(stealHp,mAttacker.transform.position,true);
				}else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.PVP_ID){
					UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(stealHp,mAttacker.transform.position,true);
				}else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==ConstGame.CRAFT_ID){
					UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(stealHp,mAttacker.transform.position,true);
				}
				
				controller1.createHpBar();
			}
			
			break;
		case AttackFlowStatus.FINISH:
			if (explosionGo!=null) {
				GameObject.Destroy(explosionGo);
			}
			if (_hitFxGo!=null) {
				GameObject.Destroy(_hitFxGo);
			}
			if (bulletGo!=null) {
				GameObject.Destroy(bulletGo);
			}
			break;
		case AttackFlowStatus.INTERRUPT:
			if (_hitFxGo!=null) {
				GameObject.Destroy(_hitFxGo);
			}
			if (explosionGo!=null) {
				GameObject.Destroy(explosionGo);
			}
			if (bulletGo!=null) {
				GameObject.Destroy(bulletGo);
			}
			break;
		}
	}
 
	
	public override void update(){
		_sumElapseTime = _sumElapseTime + Time.deltaTime;
		
		if ((mAttackee == null) || (mAttacker == null) || (_sumElapseTime > 20f)) {
			this.switchStatus(AttackFlowStatus.INTERRUPT);
			return;
		}
	
		

		switch (this.mFlowStatus) {
		case AttackFlowStatus.IDLE:
			// Hold the mine in place for 0.6 s before it starts moving.
			if(_elapseTime<0.6f){
				_elapseTime+=Time.deltaTime;
			}else {
				switchStatus(AttackFlowStatus.BULLET_FLY);
			}
			break;
		case AttackFlowStatus.BULLET_FLY:
			if(Vector2.Distance(new Vector2(this.bulletTransform.position.x , this.bulletTransform.position.z) , new Vector2(this.mAttackee.transform.position.x , this.mAttackee.transform.position.z)) <= 0.1f){
				this.switchStatus(AttackFlowStatus.TARGET_EXPLOSION);
			}else {
				
				// The mine moves at ground height (y = 0) toward the target's x, z at bullet_speed
				// units per second.
				this.bulletTransform.position = Vector3.MoveTowards(this.bulletTransform.position, 
				                                                    new Vector3(mAttackee.transform.position.x,0,mAttackee.transform.position.z), 
				                                                    Time.deltaTime *this._skillModel.bullet_speed);
			}
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			// The hit effect stays for 2 s before FINISH destroys it.
			if(_elapseTime<2.0f){
				_elapseTime+= Time.deltaTime;
			}else{
				this.switchStatus(AttackFlowStatus.FINISH);
			}
			break;
		}
		
	}
}
