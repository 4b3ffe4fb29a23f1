/*
 * Runs one skill cast as a per-frame state. enter starts the skill animation, can attach a start
 * effect to a named bone, and records the target's race. Each frame, updateCasting reads layer 0
 * of the Animator. Once the skill state's normalized time reaches skillModel.delay, it hides the
 * renderers of qo's direct children, spawns move and hit effects, damages each live target found
 * other than the caster, and heals the caster from the average damage. The cast ends when the
 * skill state has been seen and then left; until then the caster turns toward the target. exit
 * destroys the effects, clears the animator bool and turns those child renderers back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skill31 : HeroSkillBase
{
    /// <summary>
    /// Same GameObject passed to the base constructor, kept here for the Animator, transform and
    /// status lookups.
    /// </summary>
    private GameObject _myObj;

    private OrcSkillModel _skillModel;

    private float _elapseTime;

    private float _attackCostTime;

    /// <summary>
    /// Set on the hit frame so the damage block runs once per cast, even though the 0.15 window
    /// spans several frames.
    /// </summary>
    private bool isDoHurt;

    private GameObject lightObj;

    private GameObject effectObj;

    private GameObject startFxGo;

    /// <summary>
    /// Becomes true once the skill state is seen on layer 0. The end check needs it so the cast
    /// doesn't finish on the frames before the Animator has entered the state.
    /// </summary>
    private bool animatorPlaying;

    /// <summary>
    /// Captured in enter and passed to the target search on the hit frame.
    /// </summary>
    private int _targetRace;

    public Skill31(GameObject pMyObj ,OrcSkillModel skillModel):
        base(pMyObj,skillModel)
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

        //找到施法者并且播放对应的动画
        Animator ator = _myObj.GetComponent<Animator>();
        if (ator != null)
        {
            ActionUtil.PlayAction(ator, skillModel);
        }

        _elapseTime = 0;

        // Play time of the legacy Attack01 clip is length divided by speed, e.g. a 1.2 s clip at
        // speed 2 gives 0.6 s. With no such clip, the model's attack_cost is used.
        if(_myObj.animation != null && _myObj.animation["Attack01"] != null){
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
        }else{
            _attackCostTime = skillModel.attack_cost;
        }

        // Both flags must start false for each cast: a stale isDoHurt would skip the hit, and a
        // stale animatorPlaying could end the cast before the animation starts.
        isDoHurt = false;

        animatorPlaying = false;

        // skeleton_path is read as bone|x|y|z. The effect is parented to the child named bone and
        // offset by x, y, z, parsed with the invariant culture so "0.5" reads the same on any
        // locale. Both strings must be non-empty, and fewer than four parts would throw on
        // indexing.
        if (_skillModel.skeleton_path.Length > 0 && _skillModel.start_fx.Length > 0) {
            string[] pList = _skillModel.skeleton_path.Split('|');
            string pObjName = pList[0];
            string px = pList[1];
            string py = pList[2];
            string pz = pList[3];
            Transform target = _myObj.transform.Find(pObjName);
            startFxGo = (GameObject) GameObject.Instantiate(Resources.Load(_skillModel.start_fx));
            // If Find returns null the effect becomes a scene root, and localPosition then acts as
            // a world position.
            startFxGo.transform.parent = target;
            startFxGo.transform.localPosition = new Vector3(float.Parse(px, System.Globalization.CultureInfo.InvariantCulture), float.Parse(py, System.Globalization.CultureInfo.InvariantCulture), float.Parse(pz, System.Globalization.CultureInfo.InvariantCulture));
            startFxGo.transform.forward = _myObj.transform.forward;
        }

        // _targetGo must be set and carry a VoStatusControll here, or this line throws.
        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;

        // Buff effects are applied with the caster as both arguments, at cast start rather than on
        // the hit frame.
        OrcBuffManager.afterSkillFx(_myObj, _myObj, _skillModel, _skillLevel);

        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;

        //函数触发
        Animator ator = _myObj.GetComponent<Animator>();
        // Only layer 0 and the full "Base Layer.<action>" name are checked; the same name is built
        // from action_index in each state check below.
        AnimatorStateInfo tAnimatorStateInfo = ator.GetCurrentAnimatorStateInfo(0);
        if (tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
        {
            if (tAnimatorStateInfo.normalizedTime >= skillModel.delay)
            {
                // The hit fires on the first frame whose normalized time falls in [delay, delay +
                // 0.15), e.g. delay 0.4 gives 0.4 to 0.55. If no frame lands in that window, no
                // hit happens in this cast.
                if (tAnimatorStateInfo.normalizedTime < skillModel.delay + 0.15f && !isDoHurt)
                {
                    // Only direct children are hidden; exit re-enables the same set.
                    int count = qo.transform.childCount;
                    for (int i = 0; i < count; ++i)
                    {
                        Renderer r = qo.transform.GetChild(i).gameObject.renderer;
                        if (r != null)
                        {
                            r.enabled = false;
                        }
                    }
                    
                    if (_skillModel.move_fx.Length > 0)
                    {
                        // Spawned half a unit above the caster, facing the caster's forward and
                        // unparented, so it stays where it appeared.
                        lightObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.move_fx), _myObj.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
                        lightObj.transform.forward = _myObj.transform.forward;
                    }

                    if (_skillModel.hit_fx.Length > 0)
                    {
                        effectObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), _targetGo.transform.position, Quaternion.identity);
                        effectObj.transform.forward = _myObj.transform.forward;
                    }

                    isDoHurt = true;

                    //去搜到目标
                    VoStatusControll myStatus = _myObj.GetComponent<VoStatusControll>();
                    // Entries without a status, already at 0 HP, or equal to the caster are
                    // skipped below.
                    List<GameObject> tGos = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
                    float allDamage = 0;
                    int totalCount = 0;
                    foreach (GameObject targetGo in tGos)
                    {
                        VoStatusControll targetStatus = targetGo.GetComponent<VoStatusControll>();
                        if (targetStatus != null && targetStatus.myHp > 0 && targetGo != _myObj)
                        {
                            // Damage is truncated to int when applied, but the float value is
                            // summed for the lifesteal average.
                            OrcHurtRet ret = BattleFormula.attack(myStatus, targetStatus, _skillModel, _skillLevel);
                            targetStatus.decreaseHp((int)ret.damage, qo, ret.crit);
                            OrcSkillManager.beatBack(targetGo, qo);
                            allDamage += ret.damage;
                            totalCount++;
                        }
                    }

                    //吸血
                    if (totalCount > 0)
                    {
                        // Lifesteal uses the mean damage per hit target: hits of 100 and 50 pass
                        // 75 to bloodGet. The totalCount check avoids dividing by zero when
                        // nothing was hit.
                        float blood = BattleFormula.bloodGet(myStatus, allDamage / totalCount);
                        myStatus.addHp((int)blood);
                    }
                }
            }
        }

        if (!animatorPlaying)
        {
            if (tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }

        // Finishes only after the state was seen and is no longer current, handing PREPARE_ATTACK
        // and the same target to whatever reads these base fields.
        if (!tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
        {
            isFinish = true;
            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetGo;
        }
		else if(_targetGo)
		{
			Quaternion targetRotation = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
			// Slerp with deltaTime × 5 turns a share of the remaining angle each frame, e.g. 10%
			// at 50 fps.
			_myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, targetRotation, Time.deltaTime * 5);
		}
    }

    public override void exit()
    {
        // Each effect may be null when its fx string was empty or the hit frame never came.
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
        
        //恢复动作
        Animator ator = _myObj.GetComponent<Animator>();
        if (ator != null)
        {
            // Clears the bool named by action_index, the same name the state checks use.
            ator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }

        // Restores the renderers hidden on the hit frame; if the hit never happened they are
        // simply set enabled.
        int count1 = qo.transform.childCount;
        for (int i = 0; i < count1; ++i)
        {
            Renderer r = qo.transform.GetChild(i).gameObject.renderer;
            if (r != null)
            {
                r.enabled = true;
            }
        }
    }
}
