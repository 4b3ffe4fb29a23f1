/*
 * Runs a heal in two stages timed by the skill animation's normalized time. First comes one damage
 * pass on the target_type search inside [delay, delay+0.15), then three heal ticks on the
 * buff_target search at 0.6, 0.75 and 0.9. The damage pass sets startFxRun, which gates the ticks,
 * so heals only follow a cast that reached the damage window. Heal effects are created once per
 * hero id and kept in a set for exit() to destroy.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 莎拉技能
 */
public class SkillAddHp : HeroSkillBase {
	
	private GameObject _myObj;
	private int effectCount;
	private float _elapseTime;
	private float _effectElapseTime;
	private HashSet<int> hasEffectSet;
	private HashSet<Object> effectGoSet;
	private bool startFxRun;
	private Object startFxObj;
	private Object moveFxObj;
	private int _targetRace;
	private bool animatorPlaying;
	private int animationIndex;
	/// <summary>
	/// Normalized times of the three heal ticks. animationIndex points at the next one, so at most
	/// one tick fires per frame, and any thresholds passed in the same frame fire on the following
	/// frames.
	/// </summary>
	private float[] addHpAnimationIndex = new float[]{0.6f, 0.75f, 0.9f};
	
	public SkillAddHp(GameObject pMyObj, OrcSkillModel pSkillModel) : base(pMyObj, pSkillModel) {
		_myObj = pMyObj;
	}

	public override bool enter() {
		base.enter();
		
		Animator myAnim = _myObj.GetComponent<Animator>();
		if(myAnim != null) {
			ActionUtil.PlayAction(myAnim, skillModel);
		}
		
		startFxRun = false;
		animatorPlaying = false;
		
		effectCount = 0;
		_elapseTime = 0;
		_effectElapseTime = 0;
		animationIndex = 0;
		hasEffectSet = new HashSet<int>();
		effectGoSet = new HashSet<Object>();

		if(skillModel.start_fx.Length > 0) {
			startFxObj = Object.Instantiate(Resources.Load(skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
		}
		this._targetRace = (this._targetGo.GetComponent<VoStatusControll>()).raceType;
		return true;
	}
	
	public override bool castCondition() {
		return true;
	}
	
	public override bool castCondition(GameObject pTarget) {
		return true;
	}

	public override void updateCasting() {
		_elapseTime += Time.deltaTime;
		_effectElapseTime += Time.deltaTime;
		
		Animator myAnim = _myObj.GetComponent<Animator>();
		AnimatorStateInfo state = myAnim.GetCurrentAnimatorStateInfo(0);
		
		if(!animatorPlaying) {
			if(state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) {
				animatorPlaying = true;
			}
		}
		
		// Finish is flagged here without returning, so the rest of the frame still runs.
		if(!state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying) {
			this.isFinish = true;
			this.nextState = VO_STATE.PREPARE_ATTACK;
			this.nextTarget = this._targetGo;
		}
		
		if(state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) {
			if(state.normalizedTime >= skillModel.delay) {
				if(state.normalizedTime < skillModel.delay+0.15f && !this.startFxRun) {
					this.startFxRun = true;
					this._effectElapseTime = 0f;
					if(skillModel.move_fx.Length > 0) {
						moveFxObj = Object.Instantiate(Resources.Load(skillModel.move_fx), _myObj.transform.position, Quaternion.identity);
					}
					List<GameObject> results = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
					foreach(GameObject target in results) {
						VoStatusControll vs = target.GetComponent<VoStatusControll>();
						// Damages every living target except the caster, with no attack_type
						// check.
						if(vs != null && vs.myHp > 0 && target != _myObj) {
							OrcHurtRet ohr = BattleFormula.attack(_myObj.GetComponent<VoStatusControll>(), vs, skillModel, _skillLevel);
							vs.decreaseHp((int)ohr.damage, this.qo, ohr.crit);
							OrcSkillManager.beatBack(target, this.qo);
						}
					}
				}
			}
		}
			
		if(this.startFxRun && animationIndex < addHpAnimationIndex.Length && state.normalizedTime >= addHpAnimationIndex[animationIndex]) {
			// Each tick heals a quarter of healCalc using integer division. A healCalc of 400
			// gives 100 per tick and 300 over three ticks; a healCalc of 10 gives 2 per tick.
			int heroAddHp = BattleFormula.healCalc(_myObj.GetComponent<VoStatusControll>(), skillModel, _skillLevel) / 4;
			List<GameObject> results = OrcFindTargetManager.searchTargets(skillModel.buff_target, _targetGo, _myObj, _targetRace);
			foreach(GameObject target in results) {
				VoStatusControll vs = target.GetComponent<VoStatusControll>();
				if((vs.voState as LiveStateDie is LiveStateDie)) {
					continue;
				}else {
					vs.addHp(heroAddHp);
					// The number shows through the first UI that applies: the battle UI if it
					// exists, otherwise the PVP or craft panel in those scenes, otherwise nowhere.
					if(SingletonUnity<OrcUiManager>.Instance != null) {
						SingletonUnity<OrcUiManager>.Instance.showUiNumber(heroAddHp, target.transform.position, true);
					}else if(SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID) {
						UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(heroAddHp, target.transform.position, true);
					}else if(SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID) {
						UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(heroAddHp, target.transform.position, true);
					}
					vs.createHpBar();
					// Keyed by hero model id, so each healed hero gets one heal effect per cast
					// although it is healed up to three times.
					if(!this.hasEffectSet.Contains(vs.heroModel.id)) {
						Object effectGo = Object.Instantiate(Resources.Load("Fx/Common_Heal_Green_01"), target.transform.position, Quaternion.identity);
						effectGoSet.Add(effectGo);
						this.hasEffectSet.Add(vs.heroModel.id);
					}
				}
			}
			effectCount++;
			animationIndex++;
		}
			
	}
		
	/// <summary>
	/// Destroys the heal, move and start effects and clears the skill's animation bool.
	/// </summary>
	public override void exit() {
		if(effectGoSet != null) {
			foreach(Object effectGo in effectGoSet) {
				Object.Destroy(effectGo);
			}
			effectGoSet.Clear();
		}
		if(this.moveFxObj != null) {
			Object.Destroy(moveFxObj);
		}
		if(startFxObj != null) {
			Object.Destroy(startFxObj);
		}
		Animator myAnim = _myObj.GetComponent<Animator>();
		if(myAnim != null) {
			myAnim.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
