/*
 * Runs a single-target strike as a per-frame state machine. enter() spawns the start effect, saves
 * the caster's position, picks the first living target from the target search and moves the caster
 * to attack range on the far side of that target. updateCasting() then follows the skill
 * animation's normalized time through a flash, one damage step with life steal and a push, and a
 * step that moves the caster out of the scene behind an exit effect. When the animation ends, and
 * again in exit(), the caster returns to the saved position; exit() also destroys the effects and
 * restores camera follow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * 吉安娜技能
 * 0：魔法伤害
 */
public class Skill37 : HeroSkillBase {
	
	private GameObject _myObj;
	private OrcSkillModel _skillModel;
	
	// 技能时间
	private float _elapseTime;
	private float _attackCostTime;
	/// <summary>
	/// Phase flags set in order by updateCasting (isLightFlash, then isDoHurt, then isMoveBack).
	/// Each later phase checks the earlier flag, so every phase runs at most once per cast.
	/// </summary>
	private bool isDoHurt;
	private bool isLightFlash;
	private bool isMoveBack;
	private float _tmpTime;
	// 闪烁特效
	private GameObject lightObj;
	private GameObject moveBackFx;
	
	// 输出特效
	private List<GameObject> effectGos;
	// 开始时候的特效
	private GameObject startFxGo;
	// 特效的位置类型
	private int flashFxPosition;
	/// <summary>
	/// Set on the first frame the animator reports the skill state. The finish check needs it
	/// because right after enter() the animator may still be in the previous state.
	/// </summary>
	private bool animatorPlaying;
	// 技能开始的时候的坐标指向
	Vector3 _startPosition;
	Vector3 _startFoward;
	private int _targetRace;
	
	public Skill37(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel) {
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
		
		_elapseTime = 0;
		_tmpTime = 0;
		animatorPlaying = false;
		this._attackCostTime = this.skillModel.attack_cost;
		isLightFlash = false;
		isDoHurt = false;
		isMoveBack = false;
		this._targetRace = (this._targetGo.GetComponent<VoStatusControll>()).raceType;
		// 首先来个开始的特效
		startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
		// Copied before the caster is moved below, so updateCasting and exit() can put the caster
		// back here.
		this._startPosition = new Vector3(_myObj.transform.position.x, _myObj.transform.position.y, _myObj.transform.position.z);
		List<GameObject> targetList = OrcFindTargetManager.searchTargets(this.skillModel.target_type, this._targetGo, this._myObj, this._targetRace);
		// The target passed in is kept unless the search returns a living one; the first entry not
		// in LiveStateDie replaces it.
		foreach(GameObject target in targetList) {
			VoStatusControll vo = target.GetComponent<VoStatusControll>();
			if((vo.voState as LiveStateDie) == null) {
				this._targetGo = target;
				break;
			}
		}

		// 设置镜头状态
		Singleton<OrcCameraManager>.Instance.disableCameraFollow(_myObj);
		
		VoStatusControll vos = _myObj.GetComponent<VoStatusControll>();
		float attackDis = vos.getAttackDistance();
		Vector3 diff = _myObj.transform.position - _targetGo.transform.position;
		// Direction from the start spot toward the target, restored as the caster's facing in
		// exit().
		this._startFoward = -diff;
		// Places the caster attackDis beyond the target on the line from its old spot. With start
		// (0,0,0), target (4,0,0) and attackDis 2, diff is (-4,0,0), the new position is (6,0,0)
		// and forward (-1,0,0) faces the target.
		_myObj.transform.position = _targetGo.transform.position - diff.normalized * attackDis;
		_myObj.transform.forward = diff;
		return true;
	}
	
	public override void updateCasting() {
		_elapseTime += Time.deltaTime;
		_tmpTime += Time.deltaTime;
		Animator myAnim = _myObj.GetComponent<Animator>();
		AnimatorStateInfo state = myAnim.GetCurrentAnimatorStateInfo(0);
		// The flash only fires while normalizedTime is in [delay, delay+0.15). A frame that steps
		// over that window skips the flash, and because damage waits on isLightFlash it skips the
		// damage as well.
		if(state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) 
		   && state.normalizedTime >= _skillModel.delay && state.normalizedTime < _skillModel.delay+0.15f
		   && !this.isLightFlash) {
			
			if(_skillModel.move_fx.Length > 0) {
				Vector3 pos = _myObj.transform.position;
				lightObj = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.move_fx), pos, Quaternion.identity);
				lightObj.transform.forward = _myObj.transform.forward;
			}
			this.isLightFlash = true;
			this._tmpTime = 0f;
		}
		
		if(this.isLightFlash && !this.isDoHurt) {
			if(state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) 
			   && state.normalizedTime >= 0.35f) {
				this.isDoHurt = true;
				if(_skillModel.hit_fx.Length > 0) {
					effectGos = new List<GameObject>();
				}
				VoStatusControll myHero = _myObj.GetComponent<VoStatusControll>();
				GameObject targetObj = this._targetGo;
				VoStatusControll vs = targetObj.GetComponent<VoStatusControll>();
				if(vs != null && vs.myHp > 0) {
					OrcHurtRet ohr = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), vs, skillModel, _skillLevel);
					vs.decreaseHp((int)ohr.damage, qo, ohr.crit);
					OrcSkillManager.beatBack(targetObj, qo);

					if((vs.voState as LiveStatePrepareAttack) != null || (vs.voState as LiveStateIdle) != null) {
						vs.voState.transferState(new LiveStateHurt(targetObj, _myObj));
					}
					
					if(effectGos != null) {
						GameObject effectGo =(GameObject) GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), 
						                                                         targetObj.transform.position, 
						                                                         Quaternion.identity);
						effectGos.Add(effectGo);
					}
					
					// 取得 Man的血量
					float addBlood = BattleFormula.bloodGet(myHero, ohr.damage);
					myHero.addHp((int)addBlood);
				}
				// The push coroutine runs on the target's component only when the caster is alive,
				// the target is in LiveStatePrepareAttack and the scene is not the PVP scene.
				if(!(myHero.voState as LiveStateDie is LiveStateDie) && vs.voState is LiveStatePrepareAttack
					   && SingletonUnity<LongExistManager>.Instance.getSceneId() != ConstGame.PVP_ID) {
						vs.StartCoroutine(attackAndMove(_myObj, targetObj));
				}
				OrcBuffManager.afterSkillFx(targetObj, this._myObj, this._skillModel, this._skillLevel);
			}
		}
		
		if(this.isDoHurt && !this.isMoveBack) {
			if(state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) 
			   && state.normalizedTime >= 0.68f) {
				this.isMoveBack = true;
				Vector3 tmpPos = new Vector3(_myObj.transform.position.x, _myObj.transform.position.y, _myObj.transform.position.z);
				// Moves the caster 1000 units out on x and z at height 0 and leaves the extra_fx
				// effect at its last spot, so the caster seems to vanish until it returns to
				// _startPosition at the end.
				_myObj.transform.position = new Vector3(this._startPosition.x + 1000, 0f, this._startPosition.z + 1000);
				this.moveBackFx = (GameObject)GameObject.Instantiate(Resources.Load(this._skillModel.extra_fx), 
				                                                     tmpPos, 
				                                                     Quaternion.identity);
				this.moveBackFx.transform.forward = _myObj.transform.forward;
			}
		}
		
		if(!animatorPlaying) {
			if(state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) {
				animatorPlaying = true;
			}
		}
		
		// Finishes once the animator has entered and then left the skill state, handing back to
		// PREPARE_ATTACK on the same target. Until then the caster turns toward the target,
		// slerping Time.deltaTime * 5 of the way each frame.
		if(!state.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying) {
			_myObj.transform.position = this._startPosition;
			this.isFinish = true;
			this.nextState = VO_STATE.PREPARE_ATTACK;
			this.nextTarget = this._targetGo;
		} else if(this._targetGo) {
			Quaternion lookRotation = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
			myAnim.transform.rotation = Quaternion.Slerp(myAnim.transform.rotation, lookRotation, Time.deltaTime * 5f);
		}
	}
	
	/// <summary>
	/// Pushes attackee for five frames (frameCount 0 to 4) toward a point one unit past it at 5
	/// units per second. The attacker follows at 2 per second only if the two started more than 1.5
	/// apart. At 60 fps the attackee moves about 5 × 0.0167 × 5 ≈ 0.42 units.
	/// </summary>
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
	/// Destroys the effects this cast created and clears the animation bool. It then restores the
	/// caster's saved position and facing before re-enabling the camera follow that enter() turned
	/// off.
	/// </summary>
	public override void exit() {
		if(effectGos != null) {
			foreach(GameObject effect in effectGos) {
				GameObject.Destroy(effect);
			}
			effectGos.Clear();
		}
		
		if(startFxGo != null) {
			GameObject.Destroy(startFxGo);
		}
		if(lightObj != null) {
			GameObject.Destroy(lightObj);
		}
		if(moveBackFx != null) {
			GameObject.Destroy(moveBackFx);
		}
		Animator myAnim = _myObj.GetComponent<Animator>();
		if(myAnim != null) {
			myAnim.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
		
		_myObj.transform.position = this._startPosition;
		_myObj.transform.forward = this._startFoward;
		
		// 设置镜头状态
		Singleton<OrcCameraManager>.Instance.enableCameraFollow(_myObj);
	}
}
