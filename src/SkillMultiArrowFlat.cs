using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues flat-bow attack flows at two living units of the target's race, once per cast. This
/// happens inside a short window after the animation's delay point. The flows are added to the
/// caster's attack flow list, which delivers the arrows. The skill finishes when the Animator
/// leaves the skill state, and the next state is PREPARE_ATTACK, targeting the same unit.
/// </summary>
public class SkillMultiArrowFlat : HeroSkillBase
{
    private GameObject _myObj;
    private bool actionStart = false;
    private float startTime = 0;
    private int effectCount = 0;

    private Vector3 _centralPosition;

    private float _elapseTime;
    private bool isDoHurt;

    private bool animatorPlaying = false;

    public SkillMultiArrowFlat(GameObject pMyObj, OrcSkillModel skillModel)
        : base(pMyObj, skillModel)
    {
        _myObj = pMyObj;
    }

    public override bool castCondition()
    {
        VoStatusControll tmpVo = _myObj.GetComponent<VoStatusControll>();

        // Casting is allowed only while preparing to attack or already skilling.
        if (tmpVo.voState is LiveStatePrepareAttack || tmpVo.voState is LiveStateSkilling) { return true; }
        return false;
    }

    public override bool castCondition(GameObject pTarget)
    {
        VoStatusControll tmpVo = _myObj.GetComponent<VoStatusControll>();

        if (tmpVo.voState is LiveStatePrepareAttack || tmpVo.voState is LiveStateSkilling) { return true; }
        return false;
    }

    public override bool enter()
    {
        base.enter();

        Animator animator = _myObj.GetComponent<Animator>();
        if (animator != null)
        {
            ActionUtil.PlayAction(animator, skillModel);
        }

        VoStatusControll myVo = _myObj.GetComponent<VoStatusControll>();


        _elapseTime = 0f;
        isDoHurt = false;
        startTime = 0;
        actionStart = true;
        effectCount = 0;

        animatorPlaying = false;

        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;

        Animator animator = _myObj.GetComponent<Animator>();
        AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (actionStart)
        {
            if (aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
             {
                // The volley fires once, on the first frame with normalized time in [delay, delay
                // + 0.15).
                if (aniStateInfo.normalizedTime >= skillModel.delay && aniStateInfo.normalizedTime < skillModel.delay + 0.15f)
                {
                    if (!isDoHurt)
                    {
                        isDoHurt = true;
                        startTime = 0;


                        // Without a target, isDoHurt is still set, so this cast fires no arrows.
                        if (_targetGo != null)
                        {
                            VoStatusControll attackObjVO = this._myObj.GetComponent<VoStatusControll>();
                            // Candidates are all living units of the target's race, with no
                            // distance filter. The two chosen are simply the first ones the set
                            // enumerates, so _targetGo itself may not be one of them.
                            HashSet<GameObject> tmpObjs = OrcFindTargetManager.getLivingObjs(_targetGo.GetComponent<VoStatusControll>().raceType);

                            List<GameObject> tmpSelectedObjs = new List<GameObject>();

                            foreach (GameObject tmpObj in tmpObjs)
                            {
                                if (tmpObj == null)
                                {
                                    continue;
                                }

                                // The loop keeps running after two picks, but it adds nothing
                                // more.
                                if (tmpSelectedObjs.Count < 2)
                                {
                                    tmpSelectedObjs.Add(tmpObj);
                                }
                            }

                            foreach (GameObject tmpObj in tmpSelectedObjs)
                            {
                                attackObjVO.attackFlowList.Add(new FarAttackFlowFlatBow(_myObj, tmpObj, skillModel, AttackFlowStatus.BULLET_FLY, _skillLevel));
                            }
                        }

                        effectCount++;
                    }
                }
            }
        }



        //处理过程持续播放问题
        if (!animatorPlaying)
        {
            if (aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }
        if ((!aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) && animatorPlaying)
        {
            isFinish = true;

            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetGo;
        }

    }

    public override void exit()
    {
        Animator animator = qo.GetComponent<Animator>();
        if (animator != null)
        {
            // Clears the Animator bool named after the skill action, which ends the cast animation
            // flag.
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
    }
}
