/*
 * Runs a multi-strike dash skill. enter teleports the hero beside a random nearby enemy of the
 * first target's race. updateCasting then lands up to five hits at set points of the skill
 * animation, picking a random enemy within range after each hit and jumping beside it. enter
 * resets the per-cast state, so it must run before updateCasting. The cast ends when the animator
 * leaves the skill state after having entered it, or earlier when no enemy is left; exit destroys
 * the effects, puts the hero back at _startPosition and restores camera follow.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;


/**
 * 赛门铁克 技能2
 */
public class Skill24 : HeroSkillBase
{

    private GameObject _myObj;
    private OrcSkillModel _skillModel;
	private float _elapseTime;
	private float _attackCostTime; 
    private bool isDoHurt = false;
    private GameObject lightObj = null;
    private GameObject effectObj = null;
	private GameObject startFxGo = null;
    private Vector3 _startPosition;

    /// <summary>
    /// Normalized animation times at which each strike lands, in rising order, so there are five
    /// strikes per cast. Only timeList[actionIndex] is compared, so at most one strike fires per
    /// frame: if one frame jumps from 0.1 to 0.3, the 0.13 strike fires that frame and the 0.255
    /// strike fires on the next.
    /// </summary>
    private float[] timeList = { 0.13f, 0.255f, 0.407f, 0.711f, 0.975f};
    private int _targetRace;
    private Vector3 _moveTowards;
    private bool animatorPlaying = false;

    private GameObject _tmpTarget;
    private int actionIndex = 0;
    public Skill24(GameObject pMyObj, OrcSkillModel skillModel)
        : base(pMyObj, skillModel)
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

        Animator ator = _myObj.GetComponent<Animator>();

        if (ator != null)
        {
            ActionUtil.PlayAction(ator, skillModel);
        }
        _elapseTime = 0;
        if (_myObj.animation != null && _myObj.animation["Attack01"] != null)
        {
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
        }
        else
        {
            _attackCostTime = skillModel.attack_cost; ;
        }
        isDoHurt = false;
        animatorPlaying = false;

        // Saved before any teleport so that exit can return the hero here and every jump in
        // updateCasting takes its direction from this fixed point.
        _startPosition = new Vector3(_myObj.transform.position.x, _myObj.transform.position.y, _myObj.transform.position.z);
        Debug.Log("skill24 1,_startPosition=" + _startPosition);
        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
        actionIndex = 0;



		startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx), _myObj.transform.position, Quaternion.identity);

        lightObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.move_fx), _myObj.transform.position, Quaternion.identity);

        lightObj.transform.parent = _myObj.transform;
        lightObj.transform.localPosition = Vector3.zero;
        //关键计算初始目标
        //搜寻附近所有敌对目标
        List<GameObject> enemyList = OrcFindTargetManager.searchLiveTargets(_myObj.transform.position, _targetRace, 15.0f);
        // Removing the current target first means a different enemy is chosen whenever one is
        // within 15 units; if there is none, the original target is kept.
        enemyList.Remove(_targetGo);
        if (enemyList.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, enemyList.Count);
            _targetGo = enemyList[index];
        }
        VoStatusControll viewStatus = _myObj.GetComponent<VoStatusControll>();
        float distance = viewStatus.getAttackDistance();
        // The hero lands on the line from the target toward where it stood, at its attack
        // distance. Example: hero at (0,0,0), target at (10,0,0) and distance 2 give a direction
        // of (-10,0,0) and a new position of (8,0,0).
        Vector3 direction = _myObj.transform.position - _targetGo.transform.position;
        _myObj.transform.position = _targetGo.transform.position + direction.normalized * distance;
        OrcCameraManager.Instance.disableCameraFollow(_myObj);
        OrcBuffManager.afterSkillFx(_myObj, _myObj, _skillModel, _skillLevel);

        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;
        Animator ator = _myObj.GetComponent<Animator>();
        AnimatorStateInfo animaInfo = ator.GetCurrentAnimatorStateInfo(0);
        if (actionIndex < timeList.Length)
        {
            if (animaInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                // A strike happens only while the animator is in the skill's state and past the
                // current threshold; a missing or dead target gets no damage, but the search and
                // jump below still run.
                if (animaInfo.normalizedTime >= timeList[actionIndex])
                {
                    if (_targetGo != null)
                    {
                        VoStatusControll status = _targetGo.GetComponent<VoStatusControll>();
                        if (status != null)
                        {
                            if (status.myHp > 0)
                            {
                                OrcHurtRet ret = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), status, skillModel, _skillLevel);

                                status.decreaseHp((int)ret.damage, qo, ret.crit);
                                OrcSkillManager.beatBack(_targetGo, _myObj);
                                VoStatusControll voStatus = qo.GetComponent<VoStatusControll>();
                                //吸血
                                float bloodSuck = BattleFormula.bloodGet(voStatus, ret.damage);
                                // Life steal: the amount BattleFormula.bloodGet returns for the
                                // damage just dealt is added, truncated to int, to qo's
                                // VoStatusControll.
                                voStatus.addHp((int)bloodSuck);
                                voStatus.createHpBar();
                            }

                        }




                    }
                    //查找新的目标
                    //搜寻附近所有敌对目标
                    List<GameObject> enemyList = OrcFindTargetManager.searchLiveTargets(_myObj.transform.position, _targetRace, 10.0f);
                    // This search uses a 10 unit radius around the hero's current spot, smaller
                    // than the 15 used in enter.
                    enemyList.Remove(_targetGo);
                    if (enemyList.Count > 0)
                    {
                        int index = UnityEngine.Random.Range(0, enemyList.Count);
                        _targetGo = enemyList[index];
                    }
                    else if (_targetGo == null || _targetGo.GetComponent<VoStatusControll>().voState is LiveStateDie)
                    {
                        //判断目标是否死亡
                        isFinish = true;
                        // Reached only when no other enemy is within 10 units and the current
                        // target is missing or dead; a living target with no rivals is struck
                        // again at the next threshold. The return skips the jump and the animator
                        // check.
                        nextState = VO_STATE.PREPARE_ATTACK;
                        nextTarget = _targetGo;
                        return;
                    }
                    float distance2 = _myObj.GetComponent<VoStatusControll>().getAttackDistance();
                    // The direction comes from _startPosition, so the hero always lands on the
                    // side of the target that faces the original spot. If the target stands
                    // exactly on _startPosition, the direction and its normalized form are zero
                    // and the hero lands on the target itself.
                    Vector3 direction2 = _startPosition - _targetGo.transform.position;
                    _myObj.transform.position = _targetGo.transform.position + direction2.normalized * distance2;
                    actionIndex++;
                }
            }
        }
        // animatorPlaying latches once the skill state is seen, so the frames before the animator
        // enters that state are not taken as the animation having ended.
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
        Animator ator = _myObj.GetComponent<Animator>();

        if (ator != null)
        {
            ator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }


        _myObj.transform.position = _startPosition;
        Debug.Log("skill24 2,_startPosition=" + _startPosition);
        OrcCameraManager.Instance.enableCameraFollow(_myObj);
        OrcBuffManager.removeBuff(_myObj.GetComponent<VoStatusControll>(), _skillModel);
    }
}
