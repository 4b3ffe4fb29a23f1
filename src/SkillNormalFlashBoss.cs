/*
 * Runs a boss skill that keeps hitting at a fixed interval once triggered. `enter` plays the
 * animator action, can attach a start effect to a bone, and reads a trigger time and flash prefab
 * path from `move_fx`. On the first frame in the 0.15 window after that time, `updateCasting`
 * spawns the flash and hit effects at the caster and records the start time. From then on, the
 * found targets are hit every 0.3 seconds until the animator leaves the skill state, which
 * finishes the cast. `exit` destroys the effects and clears the action's bool, and `hurtTimes`,
 * reset in `enter`, counts the hits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SkillNormalFlashBoss : HeroSkillBase
{
    private GameObject _myObj;
    private OrcSkillModel _skillModel;

    private float _elapseTime;
    private float _attackCostTime;
    private bool isDoHurt;
    private GameObject lightObj;
    private GameObject effectGo;
    private GameObject startFxGo;
    private float flashNormalizedTime;
    private string flashFxPath;
    /// <summary>
    /// Value of _elapseTime on the trigger frame; hit times are measured from it.
    /// </summary>
    private float doHurtStartTime;
    /// <summary>
    /// Hits done this cast; hit n is due once _elapseTime passes doHurtStartTime + 0.3 n.
    /// </summary>
    private int hurtTimes;
    private bool animatorPlaying = false;	//动画是否已经在执行
    private int _targetRace;

    public SkillNormalFlashBoss(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel)
    {
        _myObj = pMyObj;
        _skillModel = skillModel;
    }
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

        hurtTimes = 0;

        Animator animator = _myObj.GetComponent<Animator>();
        if (animator != null)
        {
            ActionUtil.PlayAction(animator, skillModel);
        }

        _elapseTime = 0;
        if (_myObj.animation != null && _myObj.animation["Attack01"] != null)
        {
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
        }
        else
        {
            _attackCostTime = skillModel.attack_cost;
        }

        isDoHurt = false;
        animatorPlaying = false;

        if (_skillModel.skeleton_path.Length > 0 && _skillModel.start_fx.Length > 0)
        {
            string[] skeletonPathSplit = _skillModel.skeleton_path.Split('|');
            string boneName = skeletonPathSplit[0];
            string offsetX = skeletonPathSplit[1];
            string offsetY = skeletonPathSplit[2];
            string offsetZ = skeletonPathSplit[3];
            Transform trans = _myObj.transform.Find(boneName);
            startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx));
            startFxGo.transform.parent = trans;
            startFxGo.transform.localPosition = new Vector3(float.Parse(offsetX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetZ, System.Globalization.CultureInfo.InvariantCulture));
        }

        // move_fx must hold at least time|path; any later parts are ignored here.
        string[] move_fx_array = _skillModel.move_fx.Split('|');
        flashNormalizedTime = float.Parse(move_fx_array[0], System.Globalization.CultureInfo.InvariantCulture);
        flashFxPath = move_fx_array[1];

        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;

        Animator animator = _myObj.GetComponent<Animator>();

        AnimatorStateInfo animatorState = animator.GetCurrentAnimatorStateInfo(0);
        if (animatorState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorState.normalizedTime >= flashNormalizedTime
            && animatorState.normalizedTime < flashNormalizedTime + 0.15f && !isDoHurt)
        {
            if (_skillModel.move_fx.Length > 0)
            {
                // Both effects spawn at the caster's position facing its forward direction, not at
                // the target.
                lightObj = (GameObject)GameObject.Instantiate(Resources.Load(flashFxPath), _myObj.transform.position, Quaternion.identity);
                lightObj.transform.forward = _myObj.transform.forward;
            }

            if (_skillModel.hit_fx.Length > 0)
            {
                effectGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), _myObj.transform.position, Quaternion.identity);
                effectGo.transform.forward = _myObj.transform.forward;
            }

            // isDoHurt is not cleared during the cast, so the flash spawns once while damage keeps
            // repeating.
            isDoHurt = true;
            doHurtStartTime = _elapseTime;
        }

        // A lost target marks the cast finished toward PREPARE_ATTACK, but the rest of this frame
        // still runs.
        if (_targetGo == null)
        {
            isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
        }

        // The strict > puts the first hit on the frame after the trigger: a trigger at 1.0 s gives
        // hits after 1.0, 1.3 and 1.6 s. At most one hit runs per frame, so a slow frame delays
        // hits rather than merging them.
        if (isDoHurt && _elapseTime > doHurtStartTime + hurtTimes * 0.3f)
        {
            VoStatusControll attackerStatusCtrl = _myObj.GetComponent<VoStatusControll>();
            List<GameObject> targets = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);

            // Each hit strikes every found target with HP left; there is no lifesteal, buff or SP
            // step here.
            foreach (GameObject tmpTargetGo in targets)
            {
                VoStatusControll victimStatusCtrl = tmpTargetGo.GetComponent<VoStatusControll>();
                if (victimStatusCtrl != null && victimStatusCtrl.myHp > 0)
                {
                    //具体计算
                    OrcHurtRet ret = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), victimStatusCtrl, skillModel, _skillLevel);
                    victimStatusCtrl.decreaseHp((int)ret.damage, qo, ret.crit);
                    OrcSkillManager.beatBack(tmpTargetGo, qo);
                    if (victimStatusCtrl.voState is LiveStatePrepareAttack || victimStatusCtrl.voState is LiveStateIdle)
                    {
						victimStatusCtrl.voState.transferState(new LiveStateHurt(tmpTargetGo, _myObj));
                    }
                }
				 //反击
				if (attackerStatusCtrl.voState is LiveStateDie == false && victimStatusCtrl.voState is LiveStatePrepareAttack
				    && SingletonUnity<LongExistManager>.Instance.getSceneId() != ConstGame.PVP_ID)
				{
					// A push can start again on every hit for a victim preparing to attack,
					// outside PVP and while the caster lives.
					victimStatusCtrl.StartCoroutine(attackAndMove(_myObj, tmpTargetGo));
				}
            }
            hurtTimes++;
        }

        if (animatorPlaying == false)
        {
            if (animatorState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }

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
                Quaternion tmpSkillTargetDir = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
                _myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, tmpSkillTargetDir, Time.deltaTime * 5);
            }
        }
    }

	/// <summary>
	/// Pushes the target for five frames toward a point one unit beyond it at 5 units per second;
	/// the caster moves at 2 units per second only if it started more than 1.5 away.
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
    /// Destroys the trigger and start effects, then sets the action's animator bool false.
    /// </summary>
    public override void exit()
    {
        if (effectGo != null)
        {
            GameObject.Destroy(effectGo);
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
