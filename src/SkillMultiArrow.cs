/*
 * Fires a volley of up to six arrows by queuing FarAttackFlowBow entries on qo's attack flow list.
 * The skill does not deal damage directly. enter builds a schedule of animation times spread
 * evenly from the skill delay to 0.85. Once the animation reaches the delay, updateCasting
 * releases one scheduled arrow per frame whose time has passed, each at a random living enemy
 * within 12 units. The skill finishes when the Animator leaves the skill state.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillMultiArrow : HeroSkillBase
{
    private GameObject _myObj;
    private bool actionStart = false;
    private float startTime = 0;
    private int effectCount = 0;

    private Vector3 _centralPosition;

    private float _elapseTime;
    private bool isDoHurt;

    private bool animatorPlaying = false;
    /// <summary>
    /// Normalized animation times at which arrows are released, consumed in order through
    /// _timeIndex.
    /// </summary>
    private List<float> hurtTimeSequence;
    private int _timeIndex;

    public SkillMultiArrow(GameObject pMyObj, OrcSkillModel skillModel)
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

        hurtTimeSequence = new List<float>();
        float localTime;
        // Six evenly spaced times, since i runs from 0 to 5. Example: delay 0.35 gives localTime
        // 0.5 and delta 0.1, so the times are 0.35, 0.45, 0.55, 0.65, 0.75 and 0.85.
        localTime = 0.85f - skillModel.delay;
        int localPieces = 5;
        float delta = localTime/localPieces;

        for (int i = 0; i <= localPieces; i ++)
        {
            hurtTimeSequence.Add(skillModel.delay + delta * i);
        }

        _timeIndex = 0;

        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;

        Animator animator = _myObj.GetComponent<Animator>();
        AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);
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


        if (actionStart)
        {
            if (aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                // Arrows start only once the animation is in the skill state with normalized time
                // in [delay, 0.8). Once set, isDoHurt stays true for the rest of the cast.
                if (aniStateInfo.normalizedTime >= skillModel.delay && aniStateInfo.normalizedTime < 0.8f)
                {

                    if (!isDoHurt)
                    {
                        isDoHurt = true;
                    }
                }
            }

            // At most one arrow is released per frame. If a frame skips past several scheduled
            // times, the remaining arrows follow on later frames.
            if (isDoHurt && _timeIndex < hurtTimeSequence.Count && aniStateInfo.normalizedTime >= hurtTimeSequence[_timeIndex]) {

                _timeIndex ++;

                int tmpTargetRace;
                // Race 0 targets race 1, and any other race targets race 0.
                if (qo.GetComponent<VoStatusControll>().raceType == 0) {
                    tmpTargetRace = 1;
                } else {
                    tmpTargetRace = 0;
                }

                List<GameObject> tmpAroundObjs = OrcFindTargetManager.searchLiveTargets(qo.transform.position, tmpTargetRace, 12f);
                if (tmpAroundObjs.Count > 0) {
                    // Each arrow draws its target independently, so one enemy can receive several
                    // arrows.
                    int targetIndex = Random.Range(0, tmpAroundObjs.Count);
                    qo.GetComponent<VoStatusControll>().attackFlowList.Add(new FarAttackFlowBow(_myObj, tmpAroundObjs[targetIndex], skillModel, AttackFlowStatus.BULLET_FLY, _skillLevel, true));
                }

            }
        }
    }

    public override void exit()
    {
        Animator animator = qo.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
    }
}
