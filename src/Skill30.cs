/*
 * Forces every target found by the skill's target search into the PREPARE_ATTACK state aimed at
 * qo, once per cast, when the skill animation reaches skillModel.delay. enter plays the action and
 * spawns the start effect at qo's position. updateCasting makes the state change and ends the cast
 * when the animator leaves the skill state after having entered it. Targets that are dead, or that
 * are casting a skill marked immune, are left alone.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;


/**
 * 擎天柱增益技能 
 * 关键技能3 群居 
 */
public class Skill30 : HeroSkillBase
{
    private float _elapseTime;
    private bool _isCastFlash;
    private bool _hitTarget;
    private GameObject _startFxGo;
    private float _hitElapseTime;//击中后的表现时间
    private bool animatorPlaying = false;//动画是否播放中各个小段之间切换会有瞬间置为0，因此需要该变量标识
    private int _targetRace;

    public Skill30(GameObject pMyObj, OrcSkillModel skillModel)
        : base(pMyObj, skillModel)
    {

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

        Animator ator = qo.GetComponent<Animator>();

        if (ator != null)
        {
            ActionUtil.PlayAction(ator, skillModel);
        }
        _elapseTime = 0;
        _isCastFlash = false;
        _hitTarget = false;
        animatorPlaying = false;
        // The first target's race is fixed here and used for the search in updateCasting.
        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;

        _startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.start_fx), qo.transform.position, Quaternion.identity);

        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;
        Animator ator = qo.GetComponent<Animator>();
        AnimatorStateInfo animaInfo = ator.GetCurrentAnimatorStateInfo(0);
        if (animaInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
        {
            if (animaInfo.normalizedTime >= skillModel.delay)
            {
                // The window [delay, delay + 0.15) together with _isCastFlash makes the effect
                // fire once per cast; a frame that skips the whole window fires nothing.
                if (animaInfo.normalizedTime < skillModel.delay + 0.15f && !_isCastFlash)
                {
                    _isCastFlash = true;
                    //目标搜寻
                    List<GameObject> allTarget = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, qo, _targetRace);

                    foreach (GameObject go in allTarget)
                    {
                        VoStatusControll tmpTarget = go.GetComponent<VoStatusControll>();
                        bool isImmunity = false;
                        //判断抗性
                        if (tmpTarget.voState is LiveStateSkilling)
                        {
                            // Immunity applies only while the target is casting a skill, and only
                            // when that skill's immunity_buff equals 1; any other value leaves the
                            // target open to the effect.
                            int _controllType = ((LiveStateSkilling)tmpTarget.voState).getSkillInfo().skillModel.immunity_buff;
                            if (_controllType == 1)
                            {
                                isImmunity = true;
                            }
                        }
                        if (!isImmunity && !(tmpTarget.voState is LiveStateDie))
                        {
                            // The state change passes qo as its argument.
                            tmpTarget.voState.transferState(VO_STATE.PREPARE_ATTACK, qo);
                        }
                    }
                    // Buff effects are applied once, to the original target only, after the whole
                    // list has been processed.
                    OrcBuffManager.afterSkillFx(_targetGo, qo, skillModel, _skillLevel);
                }
            }
        }

        if (!animatorPlaying)
        {
            if (animaInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }
        if (!animaInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
        {
            isFinish = true;
            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetGo;

        }
    }

    public override void exit()
    {
        if (_startFxGo != null)
        {
            GameObject.Destroy(_startFxGo);
        }
        Animator ator = qo.GetComponent<Animator>();
        if (ator != null)
        {
            ator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
    }
}
