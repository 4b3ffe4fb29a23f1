/*
 * Runs a ring-shaped area skill. It plays the skill's action, and when the animation's normalized
 * time passes the model's delay it spawns an optional weapon effect and a ring effect at the
 * caster. From then on, each frame it damages searched targets whose distance from the caster
 * matches the ring's current radius, taken as half the x scale of a named child transform. Two id
 * sets split the hits into an expanding phase and a later phase, so a target is hit at most once
 * per phase. enter must run before updateCasting because it creates both sets and records the
 * target's race; exit destroys the effects, clears the sets and resets the animator flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCircleSizeChange : HeroSkillBase {
	GameObject _myObj;
	GameObject startFxGo;
	GameObject effectGo;
	float _elapseTime;
	float _effectTime;

	HashSet<int>	bigHurtGos;//放出斩气箭头范围时 放过一次伤害的物体的id
	HashSet<int>	smallHurtGos;//缩小到一定范围时 放过伤害的物体的id

	/// <summary>
	/// True from the moment the ring spawns until its x scale reaches 13; it picks which id set
	/// records hits.
	/// </summary>
	bool isBig;

	public SkillCircleSizeChange(GameObject pMyObj, OrcSkillModel skillModel):base(pMyObj, skillModel) {
		_myObj = pMyObj;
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
		_elapseTime = 0;	
		Animator _animator = _myObj.GetComponent<Animator> ();
		if (_animator != null) {
			ActionUtil.PlayAction (_animator, skillModel);
		}
		bigHurtGos = new HashSet<int> ();
		smallHurtGos = new HashSet<int> ();
		animatorPlaying = false;
		// The race is read once here, so every later search in this cast uses the race of the
		// target at cast time.
		_targetRace = _targetGo.GetComponent<VoStatusControll> ().raceType;
		return true;
	}

	Transform _circleFlashTrans;
	bool animatorPlaying;
	int _targetRace;
	public override void updateCasting ()
	{
		// Once the skill has flagged itself finished, no further hits or spawns happen.
		if(isFinish) return;
		_elapseTime += Time.deltaTime;
		
		Animator _animator = _myObj.GetComponent<Animator> ();
		AnimatorStateInfo st = _animator.GetCurrentAnimatorStateInfo (0);
		if (st.IsName ("Base Layer." + ActionUtil.getActionById (skillModel.action_index))) {
			if (st.normalizedTime >= skillModel.delay) {
				// The spawn window is 0.15 of normalized time after the delay: with delay 0.4,
				// spawning can happen between 0.4 and 0.55.
				if (st.normalizedTime < skillModel.delay + .15f 
					&& startFxGo == null) { // 武器特效

					if (skillModel.start_fx.Length > 0 ) {
						startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.start_fx),
						                                               _myObj.transform.position + new Vector3(0, 1, 0),
						                                               Quaternion.identity);
						if(skillModel.skeleton_path.Length > 0) {
							// skeleton_path has the form "childName|x|y|z": the effect is parented
							// to that child, and the three numbers are parsed with the invariant
							// culture, so "|0|0.5|0" gives local position (0, 0.5, 0) whatever the
							// machine locale.
							string[] moveFxSkeleton = skillModel.skeleton_path.Split('|');
							string parentName = moveFxSkeleton[0];

							string px = moveFxSkeleton[1];
							string py = moveFxSkeleton[2];
							string pz = moveFxSkeleton[3];
							Transform parent = _myObj.transform.Find(parentName);
							startFxGo.transform.parent = parent;
							startFxGo.transform.localPosition = new Vector3(float.Parse(px, System.Globalization.CultureInfo.InvariantCulture),float.Parse(py, System.Globalization.CultureInfo.InvariantCulture),float.Parse(pz, System.Globalization.CultureInfo.InvariantCulture));
						}
					}
				

					effectGo =	(GameObject) GameObject.Instantiate(Resources.Load(skillModel.move_fx),
					                              _myObj.transform.position,
					                              Quaternion.identity);
					// This nested child's scale drives the hit radius used below.
					_circleFlashTrans = effectGo.transform.Find("luojiquan01/shandian01");
					isBig = true;
				}
			} 
		}
		// This latch makes sure the skill ends only after the action state has actually been
		// entered. Without it, the frames before the animator transitions would end the skill at
		// once.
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
		
		if(effectGo != null) {
			HashSet<int> _hashSet =  null;//存放id的对象

			if(isBig) {

				// At scale 13 (radius 6.5) the phase switches. The frame that switches still
				// records its hits into bigHurtGos.
				if(_circleFlashTrans.localScale.x >= 13) {
					isBig = false;
				}
				_hashSet = bigHurtGos;
			} else {
				_hashSet = smallHurtGos;
			}
			

			List<GameObject> candidates = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
			foreach(GameObject go in candidates) {
				VoStatusControll goControl = go.GetComponent<VoStatusControll>();

				if(_hashSet.Contains(go.GetInstanceID())) {
					continue;
				}

				// Hit test: with scale 10 the radius is 5, so a target 5.3 away gives 0.3 < 0.4
				// and is hit, while one 5.5 away is not.
				if(System.Math.Abs(Vector3.Distance(go.transform.position, _myObj.transform.position) - _circleFlashTrans.localScale.x / 2) < 0.4f) {
					OrcHurtRet ret = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), goControl, skillModel,_skillLevel);
					goControl.decreaseHp((int)ret.damage, qo, ret.crit);
					OrcSkillManager.beatBack(go, _myObj);
					// Recording the id stops the same phase from hitting this object again while
					// the ring sweeps past it.
					_hashSet.Add(go.GetInstanceID());
				}
			}
		}

	}

	public override void exit ()
	{
		if (startFxGo != null)
			GameObject.Destroy (startFxGo);

		if (effectGo != null)
			GameObject.Destroy (effectGo);

		// The sets are cleared so a later enter starts from empty; enter also rebuilds them.
		bigHurtGos.Clear ();
		smallHurtGos.Clear ();
		Animator _animator = _myObj.GetComponent<Animator> ();
		if (_animator != null) {
			_animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
