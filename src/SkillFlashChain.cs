/*
 * Casts a lightning chain. At the action's delay window it spawns move_fx at the caster, aimed at
 * the target, and stretches it along z at 16 units per second until it nearly reaches the target.
 * In a single frame it then damages the main target and hops through every other searched
 * candidate within 15 of the caster, each hop going to the nearest remaining one and spawning a
 * stretched link effect. The main chain and all links are destroyed in exit. The skill ends when
 * the action state has been played and left.
 */
using UnityEngine;
using System.Collections.Generic;

// 闪电链

public class SkillFlashChain : HeroSkillBase {

	GameObject _flashChain; //闪电链
	float _elapseTime;
	/// <summary>
	/// _isCastFlash, _hitTarget and _doHurt move one way in that order, each set at most once per
	/// enter.
	/// </summary>
	bool _isCastFlash;
	bool _hitTarget;
	bool _doHurt;	//是否已经完成伤害
	List<GameObject> _flashObjs;

	float _hitElapseTime;
	bool animatorPlaying;
	int _targetRace;

	public SkillFlashChain(GameObject pMyObj, OrcSkillModel skillModel):base(pMyObj, skillModel) {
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
		Animator _animator = qo.GetComponent<Animator> ();
		if (_animator != null) {
			ActionUtil.PlayAction (_animator, skillModel);
		}
		_elapseTime = 0;
		_isCastFlash = false;
		_hitTarget = false;
		_doHurt = false;
		_flashObjs = new List<GameObject> ();
		animatorPlaying = false;
		_targetRace = _targetGo.GetComponent<VoStatusControll> ().raceType;
		return true;
	}
	
	public override void updateCasting ()
	{		
		_elapseTime += Time.deltaTime;		
		Animator _animator = qo.GetComponent<Animator> ();
		AnimatorStateInfo st = _animator.GetCurrentAnimatorStateInfo (0);
		if (st.IsName ("Base Layer." + ActionUtil.getActionById (skillModel.action_index))) {
			if (st.normalizedTime >= skillModel.delay 
				&& st.normalizedTime < skillModel.delay + .15f 
				&& !_isCastFlash) {// 放出闪电链
				_isCastFlash = true;				
				_flashChain = (GameObject)
						GameObject.Instantiate(Resources.Load(skillModel.move_fx), qo.transform.position,
				                                               Quaternion.identity);
				_flashChain.transform.forward = _targetGo.transform.position - qo.transform.position;
				// A z scale of 0 makes the chain start with no length. The z scale is compared
				// directly with world distance below.
				_flashChain.transform.localScale = new Vector3(1, 1, 0);
			} 
		}		
		if(_isCastFlash && !_hitTarget) {
			// 闪电链攻击未猜中的目标
			float dis_z = Vector3.Distance(_targetGo.transform.position,
			                              qo.transform.position);
			// With the target 5 away, the chain grows until its z scale reaches 4.8, which takes
			// about 0.3 s. It is re-aimed every frame, so it follows a moving target.
			if(_flashChain.transform.localScale.z < dis_z - 0.2f) {
				_flashChain.transform.localScale = 
					new Vector3(1, 1, _flashChain.transform.localScale.z + Time.deltaTime * 16);
				_flashChain.transform.forward = _targetGo.transform.position - qo.transform.position;
			} else {
				_hitTarget = true;
			}
		}
		
		if(_hitTarget && !_doHurt) {
			_doHurt = true;		// 正式攻击主目标
			_hitElapseTime = 0;
			List<GameObject> next_candidates = OrcFindTargetManager.searchTargets(skillModel.target_type,
			                                                                      _targetGo, qo, _targetRace);
			List<GameObject> candidates = new List<GameObject>();
			// Candidates exclude the main target and anything more than 15 from the caster; the
			// distance is measured from the caster, not from the main target.
			foreach(GameObject go in next_candidates) {
				
				if(go == _targetGo)
					continue;
				if(Vector3.Distance(go.transform.position, qo.transform.position) > 15)
					continue;
				candidates.Add(go);
			}
			int candidateCnt = candidates.Count;
			// 处理掉首次目标

			GameObject nearest = _targetGo;


			// The main target is only damaged if it has a status component and hp above 0; the
			// chain continues either way.
			VoStatusControll gol = nearest.GetComponent<VoStatusControll>();
			if (gol != null && gol.myHp > 0) {
				OrcHurtRet ret = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), gol, skillModel,_skillLevel);
				gol.decreaseHp((int)ret.damage, qo, ret.crit);
				OrcSkillManager.beatBack(nearest, qo);
				
			}
			
			if(candidateCnt > 0) {
				// 对周边目标进行攻击
				for(int i = 0; i < candidateCnt; i ++) {
					GameObject newTarget = findNearest(candidates, nearest);
					// 创建特效
					GameObject flashObj = (GameObject) 
						GameObject.Instantiate(Resources.Load(skillModel.move_fx), nearest.transform.position,
				                              		Quaternion.identity);
					// The link's z scale equals the distance between its two ends, so the effect
					// spans exactly one hop.
					flashObj.transform.localScale = new Vector3(1, 1, Vector3.Distance(nearest.transform.position, 
					                                                                   newTarget.transform.position));
					flashObj.transform.forward = newTarget.transform.position - nearest.transform.position;
					_flashObjs.Add(flashObj);
					
					// 对周边目标进行攻击
					
					gol = newTarget.GetComponent<VoStatusControll>();
					if (gol != null && gol.myHp > 0) {
						OrcHurtRet ret = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), gol, skillModel,_skillLevel);
						gol.decreaseHp((int)ret.damage, qo, ret.crit);
						OrcSkillManager.beatBack(newTarget, qo);	
						
					}
					
					// Removing the target makes each candidate be hit once and moves the chain
					// forward.
					candidates.Remove(newTarget);
					nearest = newTarget;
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
		} 
	}
	
	/// <summary>
	/// Linear scan for the object closest to baseGo, counting only those strictly under 40 away. An
	/// earlier entry wins ties, and an empty list or no object within 40 returns null.
	/// </summary>
	GameObject findNearest(List<GameObject> toSearchList, GameObject baseGo)
	{
		float originalDis = 40;
		GameObject nearest = null;
		foreach(GameObject go in toSearchList)
		{
			float curDis = Vector3.Distance(go.transform.position, baseGo.transform.position);
			if(curDis < originalDis){
				originalDis = curDis;
				nearest = go;
			}
		}		
		return nearest;
	}

	public override void exit ()
	{
		if (_flashChain != null)
			GameObject.Destroy (_flashChain);

		// Links are only created during the hurt frame, so this list holds every link of the cast.
		if (_flashObjs != null) {
			foreach (GameObject flash in _flashObjs) {
				GameObject.Destroy (flash);
			}
			_flashObjs.Clear ();
		}
		
		Animator _animator = qo.GetComponent<Animator> ();
		if (_animator != null) {
			_animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
