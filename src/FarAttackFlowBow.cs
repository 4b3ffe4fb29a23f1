/*
 * Runs a bow-style ranged skill whose projectile flies in an arc. By overriding enter with
 * nothing, the constructor skips the base opening and switches straight to the stage the caller
 * passes. In flight, the projectile moves at a fixed horizontal speed toward a point 0.5 above the
 * target while its vertical speed decays from 12, and it is turned along each step. On arrival,
 * parseOneTarget applies damage and side effects to the target alone or to every searched target,
 * and one second later FINISH removes the effects. Unlike the base flow, FINISH and INTERRUPT here
 * do not call exit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class FarAttackFlowBow : FarAttackFlow
{
	AttackFlowStatus _initStatus;
	int _targetRace;
	bool hitSingle;
	/// <summary>
	/// Vertical speed of the projectile in units per second; reset to 12 at each launch.
	/// </summary>
	float speedY = 12;
	public FarAttackFlowBow (GameObject pAttacker,
	                      GameObject pAttackee,
	                      OrcSkillModel skillModel,
	                      AttackFlowStatus pInitStatus, int skillLevel, bool pHitSingle = false) 
	:base(pAttacker,pAttackee,skillModel,skillLevel)
	{
		// The base constructor has already run with an empty enter, so _targetRace must be read
		// here before a switch that may search targets. hitSingle is assigned only after this
		// switch, so the initial stage sees it as false.
		_initStatus = pInitStatus;
		_targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
		switchStatus (_initStatus);
		hitSingle = pHitSingle;
	}
		
	public override void enter ()
	{
	}
	
	public override void switchStatus (AttackFlowStatus targetStatus)
	{
		mFlowStatus = targetStatus;
		_elapseTime = 0;
		switch (targetStatus) {
		case AttackFlowStatus.CAST_SKILL:
			Animator animator = mAttacker.GetComponent<Animator> ();
			if (animator != null) {
				ActionUtil.PlayAction (animator, _skillModel);
			}
			if(_skillModel.start_fx.Length > 0)
			{
				startFxGo = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.start_fx)
				                                     ,mAttacker.transform.position
				                                     ,Quaternion.identity);
				
				// skeleton_path "bone|x|y|z" parents the start effect to that bone at the parsed
				// offset.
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
			break;
		case AttackFlowStatus.BULLET_FLY:
			//enable move_fx
			if(startFxGo != null) {
				GameObject.Destroy(startFxGo);
			}
			// The projectile launches one unit above the caster unless skeleton_path gives a bone
			// offset. No facing is set here because update turns the projectile on every step.
			Vector3 bulletPos = mAttacker.transform.position + new Vector3(0, 1, 0);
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
			bulletTransform = bulletGo.transform;

			speedY = 12;
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			if(bulletTransform != null) {
				GameObject.Destroy(bulletTransform.gameObject);
			}
			
			if(_skillModel.hit_fx.Length > 0)
			{	
				string[] effectModel = _skillModel.hit_fx.Split('|');
				// A plain hit_fx is used as the path with flag 1; only "path|flag" is split.
				int offsetNoHead = 1;
				string effectStr = _skillModel.hit_fx;
				if(effectModel.Length == 2)
				{
					effectStr = effectModel[0];
					offsetNoHead = int.Parse(effectModel[1]);
				}
				// Throws if the target has no AvatarBase, since its height is read.
				AvatarBase targetAvatar = mAttackee.GetComponent<AvatarBase>();
				float offsetY = OrcSkillManager.getHitPosition(offsetNoHead,targetAvatar.height);
					
				explosionGo = (GameObject) GameObject.Instantiate(Resources.Load(effectStr)
				                                       ,mAttackee.transform.position+new Vector3(0, offsetY, 0)
				                                       ,Quaternion.identity);
			}
			if(hitSingle == true) {
				parseOneTarget(mAttackee);
			}
			else
			{
				List<GameObject> list = OrcFindTargetManager.searchTargets(_skillModel.target_type,mAttackee,mAttacker,_targetRace);
				foreach(GameObject targetObj in list) {
					parseOneTarget(targetObj);
				}
			}
			break;
		case AttackFlowStatus.FINISH:
			if(bulletTransform != null) {
				GameObject.Destroy(bulletTransform.gameObject);
			}
			
			if(explosionGo != null) {
				GameObject.Destroy(explosionGo);
			}			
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
			break;
		}
	}
	/// <summary>
	/// Applies one hit to one target and then the caster-side effects. sumHurt and sumCount cover
	/// only this target, so add_hp heals a percentage of this single hit's damage.
	/// </summary>
	private void parseOneTarget(GameObject aTarget)
	{
		VoStatusControll attackerObject = mAttacker.GetComponent<VoStatusControll>();
		float sumHurt = 0;
		int sumCount = 0;
		VoStatusControll targetObject = aTarget.GetComponent<VoStatusControll>();
		if(targetObject != null && targetObject.myHp > 0) {
			OrcHurtRet ret = BattleFormula.attack(attackerObject, targetObject,_skillModel, _skillLevel);
			float hurt = ret.damage;
			if(_skillModel.extra_param.Length > 0)
			{
				// A positive extra_param scales only the applied damage: 100 damage with "1.5"
				// removes 150 hp, while life steal and add_hp still use the unscaled 100.
				float coe = float.Parse(_skillModel.extra_param, System.Globalization.CultureInfo.InvariantCulture);
				if(coe > 0)
					hurt = hurt * coe;
			}
			targetObject.decreaseHp((int)hurt,mAttacker,ret.crit);
			Debug.Log("pao wu xian ,hurt="+ret);
			sumHurt += ret.damage;
			++sumCount;
			OrcSkillManager.beatBack(aTarget,mAttacker);
			if(targetObject.voState is LiveStatePrepareAttack || targetObject.voState is LiveStateIdle)
			{
				if(_skillModel.buff_type == 0)
				{
					targetObject.voState.transferState(new LiveStateHurt(aTarget, mAttacker));
				}
			}
			// Life steal runs for each damaged target, based on that target's unscaled damage.
			if(ret.damage > 0)
			{
				float bloodAdd = BattleFormula.bloodGet(attackerObject,ret.damage);
				attackerObject.addHp((int)bloodAdd);
			}
		}
		//执行技能的其他效果
		OrcBuffManager.afterSkillFx(aTarget,mAttacker, _skillModel,_skillLevel);
		// sp is granted on every call, including targets that took no damage, so a search that
		// returns three targets grants steal_sp three times.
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
	}
	public override void update ()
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
			if((info.IsName("Base Layer."+ ActionUtil.getActionById(_skillModel.action_index)) && info.normalizedTime >= _skillModel.delay && info.normalizedTime < _skillModel.delay+0.15f)) {
				switchStatus(AttackFlowStatus.BULLET_FLY);
			}
			else
			{
				_elapseTime += Time.deltaTime;
			}
			break;
		case AttackFlowStatus.BULLET_FLY:
			if(this.bulletTransform != null) {
				// Arrival is measured in full 3D, so both the height and the ground offset count.
				Vector3 bulletPos2 = bulletTransform.position;
				Vector3 targetPos2 = mAttackee.transform.position+new Vector3(0,0.5f,0);
				if(Vector3.Distance(bulletPos2, targetPos2) <= 0.3f) {
				
					//change explosion state
					switchStatus(AttackFlowStatus.TARGET_EXPLOSION);
				}
				else
				{
					float maxTime = 10;
					// Horizontal step of 10 units per second toward the aim point; only the x and
					// z of this vector are used.
					Vector3 position = ((mAttackee.transform.position+new Vector3(0,0.5f,0)) - bulletTransform.position).normalized*maxTime*Time.deltaTime;
					// Example: speedY starts at 12 and loses 25 per second, so the projectile
					// rises for about 0.48 s. Once negative it loses 20 per second, and it is set
					// to 0 when the projectile is at or below height 0.5.
					if(speedY <0)
					{
						speedY = speedY - 20f*Time.deltaTime;
						if(bulletTransform.position.y <= 0.5f)
						{
							speedY = 0;
						}
					}
					else {
						speedY = speedY - 25f*Time.deltaTime;
					}
					float fxY = speedY*Time.deltaTime;
					Vector3 fxTempPos = new Vector3(position.x,fxY,position.z);
					// A zero step is skipped, so forward is never set to a zero vector.
					if(fxTempPos.Equals(Vector3.zero) == false)
					{
						bulletTransform.forward = fxTempPos;
						bulletTransform.position = bulletTransform.position+fxTempPos;
					}
				}
			}
			break;
		case AttackFlowStatus.TARGET_EXPLOSION:
			// The hit stage lasts one second before FINISH.
			if(_elapseTime < 1f) {
				_elapseTime += Time.deltaTime;
			}
			else {
				//change state
				switchStatus(AttackFlowStatus.FINISH);
			}
			break;
		}
	}
}
