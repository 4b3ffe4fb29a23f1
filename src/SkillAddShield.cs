/*
 * Gives each target from the skill's target search a damage-absorbing buff, timed by seconds since
 * enter() rather than by animation progress. Once delay seconds have passed, the start effect
 * appears at the caster; 0.2 seconds later the buffs are applied once. The skill finishes when the
 * animator leaves the skill state.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 火枪兵技能
 * 效果为给目标队伍增加伤害吸收
 */
public class SkillAddShield : HeroSkillBase {
	
	private GameObject _myObj;
	private OrcSkillModel _skillModel;
	private float _attackCostTime;
	protected float _elapseTime;
	protected float castSkillTime = 0.2f;
	protected Transform bulletTransform;
	protected GameObject explosionGo;
	
	// 开始时候的特效
	private Object startFxGo;
	// Buff 是否已经添加
	private bool isAddBuff;
	private bool animatorPlaying;
	private int _targetRace;
	
	public SkillAddShield(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel) {
		this._myObj = pMyObj;
		this._skillModel = skillModel;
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
		
		_elapseTime = 0;
		if(_myObj.animation != null && _myObj.animation["Attack01"] != null) {
			this._attackCostTime = this._myObj.animation["Attack01"].length / this._myObj.animation["Attack01"].speed;
		}else {
			this._attackCostTime = this.skillModel.delay + 0.8f;
		}
		
		isAddBuff = false;
		animatorPlaying = false;
		this._targetRace = (this._targetGo.GetComponent<VoStatusControll>()).raceType;
		return true;

	}

	public override void updateCasting() {
		_elapseTime += Time.deltaTime;
		Animator myAnim = _myObj.GetComponent<Animator>();
		AnimatorStateInfo state = myAnim.GetCurrentAnimatorStateInfo(0);
		// A non-null startFxGo keeps the start effect from spawning again on later frames.
		if(_elapseTime >= _skillModel.delay && startFxGo == null) {
			startFxGo = Object.Instantiate(Resources.Load(_skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
		}
		
		// With delay 0.5, the effect appears at 0.5 s and the buffs at 0.7 s. A target already
		// carrying an AbsorbDamageBuff gets addEffect() on the first one found, and this skill
		// adds a new buff only when none exists.
		if(_elapseTime >= (_skillModel.delay + 0.2f) && !isAddBuff) {
			List<GameObject> results = OrcFindTargetManager.searchTargets(_skillModel.target_type, _targetGo, _myObj, _targetRace);
			foreach(GameObject target in results) {
				bool hasBuff = false;
				foreach(OrcBuffBase buff in target.GetComponent<VoStatusControll>().buffList) {
					if(buff is AbsorbDamageBuff) {
						((AbsorbDamageBuff) buff).addEffect();
						hasBuff = true;
						break;
					}
				}
				if(!hasBuff) {
					target.GetComponent<VoStatusControll>().buffList.Add(new AbsorbDamageBuff(target, _myObj, _skillModel, this._skillLevel));
				}
			}
			isAddBuff = true;
		}
		if(!animatorPlaying) {
			if(state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) {
				animatorPlaying = true;
			}
		}
		// Finish follows the animation state rather than _elapseTime, so it can be flagged before
		// the buff step if the animation ends within delay + 0.2 seconds.
		if((!state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) && animatorPlaying) {
			this.isFinish = true;
			this.nextState = VO_STATE.PREPARE_ATTACK;
			this.nextTarget = this._targetGo;
		}
	}

	/// <summary>
	/// Destroys the start effect and clears the skill's animation bool; it does not touch the
	/// buffs.
	/// </summary>
	public override void exit() {
		if(startFxGo != null) {
			Object.Destroy(startFxGo);
		}
		Animator myAnim = _myObj.GetComponent<Animator>();
		if(myAnim != null) {
			myAnim.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
