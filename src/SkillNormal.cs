/*
 * Runs one basic attack skill inside the hero skill state machine. `enter` starts the skill's
 * animator action, records clip timing and can attach a start effect to a bone. `updateCasting`
 * then runs each frame and watches the animator's base layer. On the first frame that falls in a
 * short window after `skillModel.delay`, it spawns effects, hits the targets found by
 * `OrcFindTargetManager`, applies buffs, a possible push and lifesteal. The cast ends when the
 * animator leaves the skill state, and `exit` destroys the effects and clears the action's
 * animator bool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SkillNormal : HeroSkillBase
{
    private GameObject _myObj;
    private OrcSkillModel _skillModel;

    private float _elapseTime;
    private float _attackCostTime;
    /// <summary>
    /// Set once the hit for this cast has run, so the delay window cannot deal damage twice; enter
    /// clears it.
    /// </summary>
    private bool isDoHurt;
    private GameObject lightObj;
    private GameObject effectObj;
    private GameObject startFxGo;
    private bool animatorPlaying = false;	//动画是否已经在执行
    /// <summary>
    /// Race of the primary target, read in enter and handed to every target search.
    /// </summary>
    private int _targetRace;

    public SkillNormal(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel)
    {
        _myObj = pMyObj;
        _skillModel = skillModel;
    }


    /// <summary>
    /// Both overloads accept every call, so this skill never refuses a cast by itself.
    /// </summary>
    public override bool castCondition()
    {
        return true;
    }

    public override bool castCondition(GameObject pTarget)
    {
        return true;
    }

    public override bool enter()
    {
        base.enter();

        // Starts the skill's action on the Animator; updateCasting also reads this component every
        // frame.
        Animator animator = _myObj.GetComponent<Animator>();
        if (animator != null)
        {
            ActionUtil.PlayAction(animator, skillModel);
        }

        _elapseTime = 0;
        // Playback duration of the legacy Attack01 clip, e.g. length 1.2 s at speed 2 gives 0.6 s;
        // otherwise the model's attack_cost.
        if (_myObj.animation != null && _myObj.animation["Attack01"] != null)
        {
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
        }
        else
        {
            _attackCostTime = skillModel.attack_cost;
        }

        // Cleared on each entry so a reused instance hits again and waits again for its animator
        // state.
        isDoHurt = false;
        animatorPlaying = false;

        // skeleton_path is "bone|x|y|z". It must have four parts or the indexing below throws.
        // float.Parse reads the offsets in the invariant culture.
        if (_skillModel.skeleton_path.Length > 0 && _skillModel.start_fx.Length > 0)
        {
            // The effect is parented to the bone so it follows the bone's motion; if Find returns
            // null it sits under the scene root instead.
            string[] skeletonPathSplit = _skillModel.skeleton_path.Split('|');
            string boneName = skeletonPathSplit[0];
            string offsetX = skeletonPathSplit[1];
            string offsetY = skeletonPathSplit[2];
            string offsetZ = skeletonPathSplit[3];
            Transform trans = _myObj.transform.Find(boneName);
            startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx));
            startFxGo.transform.parent = trans;
            startFxGo.transform.localPosition = new Vector3(float.Parse(offsetX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetZ, System.Globalization.CultureInfo.InvariantCulture));
            startFxGo.transform.forward = _myObj.transform.forward;
        }

        // Entry requires a target carrying VoStatusControll; its race is passed to each target
        // search.
        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;

        Animator animator = _myObj.GetComponent<Animator>();
        AnimatorStateInfo animatorState = animator.GetCurrentAnimatorStateInfo(0);
        // The hit is gated on the base-layer state named after the skill's action, so it cannot
        // fire while the animator still reports the previous state.
        if (animatorState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
        {
            if (animatorState.normalizedTime >= skillModel.delay)
            {
                // The window spans 0.15 of the clip: delay 0.4 hits on the first frame with
                // normalized time in [0.4, 0.55); isDoHurt blocks later frames, and a frame that
                // jumps over the whole window means no hit this cast.
                if (animatorState.normalizedTime < skillModel.delay + 0.15f && !isDoHurt)
                {
                    if (_skillModel.move_fx.Length > 0)
                    {
                        // The move effect spawns half a unit above the caster's position, facing
                        // where the caster faces.
                        lightObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.move_fx), _myObj.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
                        lightObj.transform.forward = _myObj.transform.forward;
                    }

                    if (_skillModel.hit_fx.Length > 0)
                    {
                        effectObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), _targetGo.transform.position, Quaternion.identity);
                        effectObj.transform.forward = _myObj.transform.forward;
                    }

                    isDoHurt = true;

					VoStatusControll attackerStatusCtrl = _myObj.GetComponent<VoStatusControll>();
					bool useMultiBuff = false;
					int multiBuffSkillLevel = 0;
					// Only the first buff of type 13 is used: its value is a chance compared with
					// a roll in [0, 1], and its level is kept even when the roll fails, e.g. value
					// 0.25 succeeds on about a quarter of casts.
					foreach (Buff4Skill tmpBuffSkill in attackerStatusCtrl.buffSkillList)
					{
						if (tmpBuffSkill.type == 13)
						{
							float ratio = tmpBuffSkill.value;
							multiBuffSkillLevel = tmpBuffSkill.level;
							if (UnityEngine.Random.Range(0.0f, 1.0f) < ratio)
							{
								useMultiBuff = true;
							}
							break;
						}
					}


                    // Targets come from the model's target_type around the primary target; the
                    // list may include the caster, which is skipped for damage below.
                    List<GameObject> targets = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);

					float sumDamage = 0;
					int sumNum = 0;
                    foreach (GameObject tmpTargetGo in targets)
                    {
                        VoStatusControll victimStatusCtrl = tmpTargetGo.GetComponent<VoStatusControll>();
                        // Targets at zero HP get no damage but still reach the push check and buff
                        // application below.
                        if (victimStatusCtrl != null && victimStatusCtrl.myHp > 0)
                        {
                            if (tmpTargetGo != _myObj)
                            {
                                //具体计算
								if (_skillModel.attack_type > 0 && _skillModel.attack_type <= 2)
								{
	                                // Only attack types 1 and 2 deal damage here; other types get
	                                // buff effects alone. Damage is truncated to int when applied
	                                // but summed unrounded.
	                                OrcHurtRet ret = BattleFormula.attack(attackerStatusCtrl, victimStatusCtrl, _skillModel, _skillLevel);
									victimStatusCtrl.decreaseHp((int)ret.damage, qo, ret.crit);
									
									OrcSkillManager.beatBack(tmpTargetGo, qo);

									sumDamage += ret.damage;
									sumNum++;
									// A hurt reaction interrupts only a victim that is idle or
									// preparing to attack; victims in other states keep theirs.
									if (victimStatusCtrl.voState is LiveStatePrepareAttack || victimStatusCtrl.voState is LiveStateIdle)
									{
										victimStatusCtrl.voState.transferState(new LiveStateHurt(tmpTargetGo, _myObj));
									}
								}
                            }
						}
						//反击
						if (attackerStatusCtrl.voState is LiveStateDie == false && victimStatusCtrl.voState is LiveStatePrepareAttack && tmpTargetGo != _myObj
						    && SingletonUnity<LongExistManager>.Instance.getSceneId() != ConstGame.PVP_ID)
						{
							// Skipped in the PVP scene and when the caster is dead; the coroutine
							// runs on the victim's component, so it stops if the victim's object
							// is deactivated or destroyed.
							victimStatusCtrl.StartCoroutine(attackAndMove(_myObj, tmpTargetGo));
						}
						OrcBuffManager.afterSkillFx(tmpTargetGo, _myObj, _skillModel, _skillLevel);


						// On a successful roll, and only for models with buff_type 0, each target
						// also gets the buff effects of the table model 40001 at the rolled buff's
						// level.
						if (useMultiBuff == true && _skillModel.buff_type == 0)
						{
							OrcSkillModel skillModel_normal = CTable<int, OrcSkillModel, OrcSkillList>.Find(40001);
							OrcBuffManager.afterSkillFx(tmpTargetGo, _myObj, skillModel_normal, multiBuffSkillLevel); 
						}
                    }
					// Lifesteal uses the average hit, not the total: hits of 100 and 60 pass 80 to
					// bloodGet.
					if (sumNum > 0) //有人才计算
					{
						float bloodGetNum = BattleFormula.bloodGet(attackerStatusCtrl, sumDamage / sumNum);
						attackerStatusCtrl.addHp((int)bloodGetNum);
					}

                }
            }
        }

        if (animatorPlaying == false)
        {
            if (animatorState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }

        // animatorPlaying latches once the skill state is seen, so frames before the animator
        // enters it cannot end the cast; leaving it afterwards finishes the cast and queues
        // PREPARE_ATTACK on the same target.
        if (animatorPlaying == true && animatorState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) == false)
        {
            isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
        }
        else
        {
            if (_targetGo)
            {
                // Turns toward the target by deltaTime*5 of the remaining angle each frame, e.g. a
                // 0.02 s frame covers 10%.
                Quaternion tmpSkillTargetDir = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
                _myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, tmpSkillTargetDir, Time.deltaTime * 5);
            }
        }
    }

	/// <summary>
	/// Pushes the target for five frames (frameCount 0 to 4) toward a point one unit beyond it
	/// along the caster-to-target line, at 5 units per second. The caster follows at 2 units per
	/// second only if the two started more than 1.5 apart. Direction and distance are taken once at
	/// the start. At 60 fps the target moves about 0.42 units in total.
	/// </summary>
	private IEnumerator attackAndMove(GameObject attacker, GameObject attackee)
	{
		Vector3 towardVec = (attackee.transform.position - attacker.transform.position);
		Vector3 moveTarget = towardVec.normalized + attackee.transform.position;
		int frameCount = 0;
		while (frameCount <= 4)
		{
			if (towardVec.magnitude > 1.5f)
			{
				attacker.transform.position = Vector3.MoveTowards(attacker.transform.position, moveTarget, Time.deltaTime * 2f);
			}
			attackee.transform.position = Vector3.MoveTowards(attackee.transform.position, moveTarget, Time.deltaTime * 5f);
			frameCount++;
			yield return null;
		}
	}

    /// <summary>
    /// Destroys each effect this cast created and sets the action's animator bool false; the same
    /// action name serves as both state name and bool parameter.
    /// </summary>
    public override void exit()
    {
        if (effectObj != null)
        {
            GameObject.Destroy(effectObj);
        }

        if (startFxGo != null)
        {
            GameObject.Destroy(startFxGo);
        }

        if (lightObj != null)
        {
            GameObject.Destroy(lightObj);
        }

        Animator animator = _myObj.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
    }
}
