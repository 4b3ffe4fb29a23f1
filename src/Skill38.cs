/*
 * Runs a weapon strike. enter() starts the skill animation and can attach a start effect to a bone
 * named in skeleton_path. updateCasting() deals damage once, inside a short window of the
 * animation, to every living target from the target search, and heals the caster by life steal
 * based on the average damage. The skill finishes when the animator leaves the skill state; exit()
 * destroys the effects and clears the animation bool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * 杰西技能
 * 0：物理伤害
 */
public class Skill38 : HeroSkillBase {
	
	private GameObject _myObj;
	private OrcSkillModel _skillModel;
	
	// 技能时间
	private float _elapseTime;
	private bool isDoHurt;
	// 闪烁特效
	private GameObject lightObj;
	// 伤害特效
	private GameObject effectObj;
	
	// 开始时候的特效
	private GameObject startFxGo;
	private bool animatorPlaying;
	private int _targetRace;
	
	public Skill38(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel) {
		_myObj = pMyObj;
		_skillModel = skillModel;
	}

	public override bool castCondition() {
		return true;
	}
	
	public override bool castCondition(GameObject pTarget) {
		return true;
	}

	public override bool enter() {
		base.enter();
		Animator myAnim = _myObj.GetComponent<Animator>();
		if(myAnim != null) {
			ActionUtil.PlayAction(myAnim, skillModel);
		}
		
		isDoHurt = false;
		animatorPlaying = false;
		// 武器的特效
		if(_skillModel.skeleton_path.Length > 0 && _skillModel.start_fx.Length > 0) {
			char[] seperator = new char[]{'|'};
			string[] skeleton_path_arr = _skillModel.skeleton_path.Split(seperator);
			string skeleton_path = skeleton_path_arr[0];
			string x = skeleton_path_arr[1];
			string y = skeleton_path_arr[2];
			string z = skeleton_path_arr[3];
			
			Transform weaponTransform = _myObj.transform.Find(skeleton_path);
			startFxGo = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.start_fx));
			startFxGo.transform.parent = weaponTransform;
			startFxGo.transform.localPosition = new Vector3(float.Parse(x, System.Globalization.CultureInfo.InvariantCulture), float.Parse(y, System.Globalization.CultureInfo.InvariantCulture), float.Parse(z, System.Globalization.CultureInfo.InvariantCulture));
			startFxGo.transform.forward = _myObj.transform.forward;
		}
		this._targetRace = (this._targetGo.GetComponent<VoStatusControll>()).raceType;
		
		return true;
	}
	
	public override void updateCasting() {
		_elapseTime += Time.deltaTime;
		Animator myAnim = _myObj.GetComponent<Animator>();
		AnimatorStateInfo state = myAnim.GetCurrentAnimatorStateInfo(0);
		if(state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) {
			if(state.normalizedTime >= _skillModel.delay) {
				// The hit happens on the first frame whose normalizedTime lies in [delay,
				// delay+0.15). isDoHurt limits it to one hit per cast, and a frame that steps past
				// the window deals no damage.
				if(state.normalizedTime < _skillModel.delay+0.15f && !this.isDoHurt) {
					if(_skillModel.move_fx.Length > 0) {
						lightObj = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.move_fx), _myObj.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
						lightObj.transform.forward = _myObj.transform.forward;
					}
					if(_skillModel.hit_fx.Length > 0) {
						effectObj = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), _targetGo.transform.position, Quaternion.identity);
						effectObj.transform.forward = _myObj.transform.forward;
					}
					// 直接伤害
					this.isDoHurt = true;
				VoStatusControll myHero = _myObj.GetComponent<VoStatusControll>();
				List<GameObject> results = OrcFindTargetManager.searchTargets(_skillModel.target_type, _targetGo, _myObj, this._targetRace);
				float totalDamage = 0f;
				int totalCount = 0;
				foreach(GameObject target in results) {
					VoStatusControll vs = target.GetComponent<VoStatusControll>();
					// Damage goes only to targets with HP left, never to the caster, and only when
					// attack_type is 1 or 2.
					if(vs != null && vs.myHp > 0 &&
						target != _myObj && _skillModel.attack_type > 0 && _skillModel.attack_type <= 2) {
						OrcHurtRet ohr = BattleFormula.attack(myHero, vs, _skillModel, this._skillLevel);
						vs.decreaseHp((int)ohr.damage, this.qo, ohr.crit);
						OrcSkillManager.beatBack(target, this.qo);
						totalDamage += ohr.damage;
						totalCount++;
						
							if((vs.voState as LiveStatePrepareAttack) != null || (vs.voState as LiveStateIdle) != null) {
								vs.voState.transferState(new LiveStateHurt(target, _myObj));
							}
						}
						// These two buff calls run for every target the search returned, including
						// those the damage check above skipped.
						OrcBuffManager.removeBadBuff(vs);
						OrcBuffManager.afterSkillFx(target, this._myObj, this._skillModel, this._skillLevel);
					}
					// 取得 Man的血量
					if(totalCount > 0) {
						float addBlood = BattleFormula.bloodGet(myHero, totalDamage / totalCount);
						myHero.addHp((int)addBlood);
					}
				}
			}
		}
		
		if(!animatorPlaying) {
			if(state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) {
				animatorPlaying = true;
			}
		}
		
		// Finishes once the animator has been seen in the skill state and then leaves it. Until
		// then the caster keeps turning toward the target.
		if(!state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying) {
			this.isFinish = true;
			this.nextState = VO_STATE.PREPARE_ATTACK;
			this.nextTarget = this._targetGo;
		} else if(this._targetGo) {
			Quaternion lookRotation = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
			myAnim.transform.rotation = Quaternion.Slerp(myAnim.transform.rotation, lookRotation, Time.deltaTime * 5f);
		}
	}
	
	private IEnumerator attackAndMove(GameObject attacker, GameObject attackee) {
		Vector3 towardVec = attackee.transform.position - attacker.transform.position;
		Vector3 moveTarget = towardVec.normalized + attackee.transform.position;
		int frameCount = 0;
		while(frameCount <= 4) {
			if(towardVec.magnitude > 1.5f) {
				attacker.transform.position = Vector3.MoveTowards(attacker.transform.position, moveTarget, Time.deltaTime * 2f);
			}
			attackee.transform.position = Vector3.MoveTowards(attackee.transform.position, moveTarget, Time.deltaTime * 5f);
			frameCount++;
			yield return 0;
		}
	}

	/// <summary>
	/// Destroys the start, move and hit effects if they were created, then clears the skill's
	/// animation bool.
	/// </summary>
	public override void exit() {
		if(effectObj != null) {
			GameObject.Destroy(effectObj);
		}
		if(startFxGo != null) {
			GameObject.Destroy(startFxGo);
		}
		if(lightObj != null) {
			GameObject.Destroy(lightObj);
		}
		Animator myAnim = _myObj.GetComponent<Animator>();
		if(myAnim != null) {
			myAnim.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
