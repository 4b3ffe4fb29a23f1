/*
 * Area skill with an optional weapon effect that enter attaches to a child transform named in
 * skeleton_path. Once, inside the action's delay window, it spawns move_fx at the caster and
 * hit_fx at the target. It then searches targets, damages each living non-caster target when
 * attack_type is 1 or 2, and applies the skill's after-effects to every found object. It may also
 * apply the effects of table skill 40001, then heals the caster from the average damage dealt.
 * targetObjs is kept so that exit can strip, from those objects, buffs of this skill's buff_type
 * placed by this caster.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillFxEndRemove : HeroSkillBase {
	GameObject _myObj;
	OrcSkillModel _skillModel;
	float _elapseTime;
	bool isDoHurt;
	GameObject lightObj;
	GameObject effectObj;
	GameObject startFxGo;
	
	bool animatorPlaying;
	int _targetRace;
	
	List<GameObject> targetObjs;

	public SkillFxEndRemove(GameObject pMyObj, OrcSkillModel skillModel):base(pMyObj, skillModel) {
		_myObj = pMyObj;
		_skillModel = skillModel;
	}
	
	public override bool castCondition ()
	{
		return true;
	}
	
	public override bool castCondition (GameObject pTarget)
	{
		return true;
	}
	
	public override bool enter ()
	{
		base.enter ();		
		Animator _animator = _myObj.GetComponent<Animator> ();
		if (_animator != null) {
			ActionUtil.PlayAction (_animator, skillModel);
		}
		_elapseTime = 0;
		isDoHurt = false;
		animatorPlaying = false;
		// The weapon effect needs both skeleton_path ("childName|x|y|z") and start_fx. Its offset
		// is parsed with the invariant culture, and it faces the caster's forward direction.
		if(_skillModel.skeleton_path.Length > 0 && _skillModel.start_fx.Length > 0) { // 武器特效
			string[] moveFxSkeleton = _skillModel.skeleton_path.Split('|');
			string parentName = moveFxSkeleton[0];
			
			string px = moveFxSkeleton[1];
			string py = moveFxSkeleton[2];
			string pz = moveFxSkeleton[3];
			Transform parent = _myObj.transform.Find(parentName);
			startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx));
			startFxGo.transform.parent = parent;						
			startFxGo.transform.localPosition = new Vector3(float.Parse(px, System.Globalization.CultureInfo.InvariantCulture),float.Parse(py, System.Globalization.CultureInfo.InvariantCulture),float.Parse(pz, System.Globalization.CultureInfo.InvariantCulture));
			startFxGo.transform.forward = _myObj.transform.forward;
		}
		_targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
		return true;
	}
	
	public override void updateCasting ()
	{
		_elapseTime += Time.deltaTime;	
		Animator _animator = _myObj.GetComponent<Animator> ();
		AnimatorStateInfo st = _animator.GetCurrentAnimatorStateInfo (0);
		if (st.IsName ("Base Layer." + ActionUtil.getActionById (skillModel.action_index))) {
			if (st.normalizedTime >= skillModel.delay) {
				// isDoHurt limits the burst to one frame even though the window spans 0.15 of
				// normalized time.
				if (st.normalizedTime < skillModel.delay + .15f && !isDoHurt) {
					if(_skillModel.move_fx.Length > 0) {
						lightObj = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.move_fx),
						                                               _myObj.transform.position,
						                                               Quaternion.identity);
						lightObj.transform.forward = _myObj.transform.forward;
					}
					if(_skillModel.hit_fx.Length > 0) {
						effectObj = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.hit_fx),
						                                                _targetGo.transform.position,
						                                                Quaternion.identity);
						effectObj.transform.forward = _myObj.transform.forward;
					}
					
					isDoHurt = true;
					
					VoStatusControll myStatus = _myObj.GetComponent<VoStatusControll>();
					bool needDeath = false;
					int deathSkillLevel = 0;
					// Only the first type-13 buff is checked. Its value acts as a chance in [0,
					// 1], so 0.25 rolls true about a quarter of the time, and its level becomes
					// the level for the extra effects.
					foreach(Buff4Skill bf in myStatus.buffSkillList) {
						if(bf.type == 13) { // 死亡
							float p = bf.value;
							deathSkillLevel = bf.level;
							if(Random.Range(0f, 1f) < p) needDeath = true;
							break;
						}
					}
					
					// 用属性buff伤害，所以 其他类型的buff不应塞入
					targetObjs= OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
					float totalHurt = 0;
					int count =0;
					foreach(GameObject go in targetObjs) {
						
						VoStatusControll status = go.GetComponent<VoStatusControll>();
						// Dead, component-less and caster entries take no damage, but afterSkillFx
						// below still runs for every entry in the list.
						if(status != null && status.myHp > 0 && go != _myObj){
							// Only attack types 1 and 2 deal damage; any other type only applies
							// after-effects.
							if (_skillModel.attack_type > 0 && _skillModel.attack_type<=2 )
							{
								OrcHurtRet ret = BattleFormula.attack(myStatus, status, _skillModel,_skillLevel);
								status.decreaseHp((int)ret.damage, qo, ret.crit);
								OrcSkillManager.beatBack(go, qo);
								totalHurt += ret.damage;
								count +=1;
	                            // Only targets that are idle or preparing to attack are forced
	                            // into the hurt state; targets in other states keep running.
	                            if ((status.voState is LiveStatePrepareAttack || status.voState is LiveStateIdle))
	                            {
	                                status.voState.transferState(new LiveStateHurt(go, _myObj));
	                            }
							}
						}
						// This runs for every searched object, whether or not it was damaged.
						OrcBuffManager.afterSkillFx(go, _myObj, _skillModel,_skillLevel);
						
						// 处理特殊的死亡技能
						if(needDeath && _skillModel.buff_type == 0) {
							OrcSkillModel deathSkillModel = CTable<int, OrcSkillModel, OrcSkillList>.Find(40001);
							OrcBuffManager.afterSkillFx(go, _myObj, deathSkillModel,deathSkillLevel);
						}
					}
					// The heal uses average damage: hits of 100, 200 and 300 give 600 / 3 = 200.
					// The count check avoids dividing by zero when nothing was damaged.
					if(count>0){
						float blood = BattleFormula.bloodGet(myStatus, totalHurt/count);
						myStatus.addHp((int)blood);
					}
				}
			} 
		} 

		if(!animatorPlaying) {
			if(st.IsName ("Base Layer." + ActionUtil.getActionById (skillModel.action_index))){
				animatorPlaying = true;
			}
		}
		if (!st.IsName ("Base Layer." + ActionUtil.getActionById (skillModel.action_index))
		    && animatorPlaying) {			
			isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
		} else if(_targetGo) {
			Quaternion rotation = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
			_myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, rotation, 
			                                             Time.deltaTime * 5);
		}
	}
	
	public override void exit ()
	{
		
		if(effectObj != null)
			GameObject.Destroy(effectObj);
		
		if(startFxGo != null)
			GameObject.Destroy(startFxGo);
		
		if(lightObj != null)
			GameObject.Destroy(lightObj);
		
		// Effects are destroyed before this check, so they are freed even when the caster no
		// longer exists.
		if(_myObj == null)
			return;
		Animator _animator = _myObj.GetComponent<Animator> ();
		if (_animator != null) {
			_animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
		
		VoStatusControll status = _myObj.GetComponent<VoStatusControll>();
		
		
		if(targetObjs != null && targetObjs.Count > 0) {
			foreach(GameObject go in targetObjs) {
				if(go != null && go.GetComponent<VoStatusControll>() != null) {
					VoStatusControll gol = go.GetComponent<VoStatusControll>();
					// Iterating backwards keeps RemoveAt from skipping entries. Only buffs whose
					// caster uuid matches this caster and whose type equals the skill's buff_type
					// are exited and removed.
					for(int i = gol.buffList.Count - 1; i >= 0; i--) {
						OrcBuffBase buff = gol.buffList[i];
						if(buff.getCasterUuid() != status.uuid)
							continue;
						if(buff.getBuffType() == _skillModel.buff_type) {
							((PropertyBuff)buff).exit();
							gol.buffList.RemoveAt(i);
						}
					}

				}
			}
		}
	}
}
