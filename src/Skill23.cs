/*
 * Casts a charge: when the skill animation reaches the model's delay, the caster dashes along its
 * aim at 9 units per second until more than 7 units from where it started, turns, and returns to
 * that point. Units of the target's race within 0.5 of the caster are hit once on the way out and
 * once on the way back; each hit deals BattleFormula damage, calls OrcSkillManager.beatBack on the
 * unit and heals the caster by what BattleFormula.bloodGet derives from the damage. The cast ends
 * when the animation leaves its state, or after the attack time when there is no Animator, and
 * exit restores the saved position and destroys spawned effects.
 */
using UnityEngine;
using System.Collections.Generic;

//skill23 技能管理

public class Skill23 : HeroSkillBase {
	private GameObject _myObj;
	private OrcSkillModel _skillModel;
	/// <summary>
	/// Seconds since enter; read only when the owner has no Animator.
	/// </summary>
	private float _elapseTime;
	/// <summary>
	/// Fallback cast length: the legacy Attack01 clip length divided by its speed, else the model's
	/// attack_cost.
	/// </summary>
	private float _attackCostTime;
	private bool isDoHurt;
	private GameObject lightObj;
	private GameObject effectObj;
	private GameObject startFxGo;
	private Vector3 _startPosition;
	/// <summary>
	/// Race of the chosen target, fixed at enter; only units of this race are hit.
	/// </summary>
	private int _targetRace;
	private Vector3 _moveTowards;
	private bool isGo;
	private bool isBack;
	/// <summary>
	/// Instance ids already hit on the outward and return legs; recreated in each enter so a new
	/// cast can hit everyone again.
	/// </summary>
	private HashSet<int>goHutSet;
	private HashSet<int>backHutSet;
	private bool animatorPlaying;
	public Skill23(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel){
		_myObj = pMyObj;
		_skillModel = skillModel;
	}
	override public bool castCondition() {
		return true;
	}
	
	override public bool castCondition(GameObject pTarget) {
		return true;
	}
	
	/// <summary>
	/// _targetGo must be set before this runs because its race is read here; when start_fx is set,
	/// skeleton_path needs four '|' parts.
	/// </summary>
	override public bool enter() {
		base.enter();
		Animator animator = _myObj.GetComponent<Animator>();
        if (animator != null)
        {
			ActionUtil.PlayAction(animator, skillModel);
        }
		_elapseTime = 0;
		if (_myObj.animation != null && _myObj.animation["Attack01"]!=null) {
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
		
        } else {
			_attackCostTime = skillModel.attack_cost;       
        }
		isDoHurt = false;
		isGo = false;
		isBack = false;
		animatorPlaying = false;
		// Preliminary start point with y set to zero; it is replaced when the dash begins, but
		// exit restores this one if the cast ends first.
		_startPosition = new Vector3(_myObj.transform.position.x, 0, _myObj.transform.position.z);
		_targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
		if(_skillModel.skeleton_path.Length > 0 && _skillModel.start_fx.Length > 0){
			//文件格式： 路径（Bone)|startFx的坐标X、Y、Z，比如： BoneBoss5/Bone|0.2|0.2|0.2
			string[] strs = _skillModel.skeleton_path.Split('|');
			string path = strs[0];
			string x = strs[1];
			string y = strs[2];
			string z = strs[3];
			Transform tran = _myObj.transform.Find(path);
			startFxGo = (GameObject)Object.Instantiate(Resources.Load(_skillModel.start_fx));
			startFxGo.transform.parent = tran;
			startFxGo.transform.localPosition = new Vector3(float.Parse(x, System.Globalization.CultureInfo.InvariantCulture), float.Parse(y, System.Globalization.CultureInfo.InvariantCulture), float.Parse(z, System.Globalization.CultureInfo.InvariantCulture));
		}
		goHutSet = new HashSet<int>();
		backHutSet = new HashSet<int>();
		return true;
	}
	
	override public void updateCasting() {
		_elapseTime += Time.deltaTime;
		Animator animator = _myObj.GetComponent<Animator>();
		if(animator == null){
			if(_elapseTime >= _attackCostTime){
				isFinish = true;
				nextState = VO_STATE.PREPARE_ATTACK;
				nextTarget = _targetGo;
			}
			return;
		}
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) {
            // The window lasts 0.15 of normalized time after the delay, and isDoHurt starts the
            // dash once even though the window spans several frames. Example: delay 0.4 starts it
            // on the first frame between 0.4 and 0.55.
            if (stateInfo.normalizedTime >= skillModel.delay && stateInfo.normalizedTime < skillModel.delay + 0.15f && !isDoHurt) {//这个动作可能被switch打断
				if(_skillModel.move_fx.Length > 0){
					lightObj = (GameObject)Object.Instantiate(Resources.Load(_skillModel.move_fx), _myObj.transform.position,  Quaternion.identity);
					lightObj.transform.parent = _myObj.transform;
					lightObj.transform.localPosition = Vector3.zero;
				}
                isDoHurt = true;
				_startPosition = new Vector3(_myObj.transform.position.x, _myObj.transform.position.y, _myObj.transform.position.z);
				// The aim is fixed now, including any height difference; later target movement
				// does not steer the dash.
				_moveTowards = _targetGo.transform.position - qo.transform.position;
				OrcBuffManager.afterSkillFx(_myObj, _myObj, _skillModel, _skillLevel);
			}
		}
		if(isDoHurt){
			//先向前冲出7的距离
			if(!isGo){
				// At 9 units per second, passing 7 units takes about 0.78 s, after which facing
				// flips back toward the start.
				_myObj.transform.position += _moveTowards.normalized * 9 * Time.deltaTime; 
				if(Vector3.Distance(_startPosition, _myObj.transform.position) > 7){
					isGo = true;
					_myObj.transform.forward = -_moveTowards;
				}
			}else if(!isBack){
				//往前冲之后,退回起点
				_myObj.transform.position = Vector3.MoveTowards(_myObj.transform.position, _startPosition, Time.deltaTime*9);
				if(Vector3.Distance(_startPosition, _myObj.transform.position) < 0.1f){
					isBack = true;
					_myObj.transform.forward = _moveTowards;
				}
			}
			VoStatusControll voOwner = _myObj.GetComponent<VoStatusControll>();
			//朝前攻击的范围内
			List<GameObject> tmpObjs = OrcFindTargetManager.searchTargets(_myObj.transform.position, _targetRace, 0.5f); 
			foreach(GameObject go in tmpObjs){
				VoStatusControll vo = go.GetComponent<VoStatusControll>();
				// Back at the start, no more hits are dealt, though the loop keeps running until
				// the animation ends.
				if(isBack){
					continue;
				}
				if(!isGo){
					// The sets are keyed by unit instance, so each unit is only hit once per
					// pass.
					if(goHutSet.Contains(go.GetInstanceID())){	//如果这个英雄受到这个英雄受到这个技能的攻击过
						continue;	//则跳过这个对象
					}
					goHutSet.Add(go.GetInstanceID());
				}
				if(isGo && !isBack){	//往后攻击的时候依旧伤害一次
					if(backHutSet.Contains(go.GetInstanceID())){	//如果这个英雄受到这个英雄受到这个技能的攻击过
						continue;	//则跳过这个对象
					}
					backHutSet.Add(go.GetInstanceID());
				}
				// The id was already recorded above, so a unit skipped here for having no hp is
				// not retried on that leg.
				if(vo!=null && vo.myHp > 0) {
					OrcHurtRet hurtRet = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), vo, skillModel, _skillLevel);
	                vo.decreaseHp((int)hurtRet.damage, qo, hurtRet.crit);
					//被击飞效果
					OrcSkillManager.beatBack(go, _myObj);
					float tmpBlood = BattleFormula.bloodGet(voOwner, hurtRet.damage);
					voOwner.addHp((int)tmpBlood);
					voOwner.createHpBar();
				}
			}
		}
		//为什么要用个动画开关。animationPlaying是来确保发出的技能动作与攻击动画时间一致
		if(!animatorPlaying){
			if(stateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))){
				animatorPlaying = true;
			}
		}
		// Finishing needs the animation state to have been seen once and then left, so frames
		// before the transition do not end the cast.
		if(!stateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying){
			isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
		}
	}
	
	/// <summary>
	/// Moving back to the saved start point also ends a dash cut short mid-leg.
	/// </summary>
	override public void exit() {
		if(effectObj != null){
			Object.Destroy(effectObj);
		}
		if(startFxGo != null){
			Object.Destroy(startFxGo);
		}
		if(lightObj != null){
			Object.Destroy(lightObj);
        }
		Animator animator = _myObj.GetComponent<Animator>();
		if(animator != null){
			animator.SetBool(ActionUtil.getActionById(skillModel.action_index),false);
		}
		_myObj.transform.position = _startPosition;
		Debug.Log("skill23,_startPosition="+_startPosition);
	}
}
