/*
 * Lands three half-strength hits on the current target at fixed points of the skill animation,
 * without moving the hero. updateCasting spawns the move effect once, parented to the hero, when
 * normalized time reaches skillModel.delay. It then fires a hit each time normalized time passes
 * the next entry in timeList and advances actionIndex. enter resets that index and the flags, and
 * exit destroys the effect and clears the action flag on the animator.
 */
using System.Xml.Serialization;
using UnityEngine;


/**
 * 超人 技能2
 */
public class Skill28 : HeroSkillBase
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
    private int _targetRace;
    private Vector3 _moveTowards;
    private bool animatorPlaying = false;
    /// <summary>
    /// Normalized times of the three hits, in rising order; at most one hit fires per frame, so
    /// thresholds passed in the same frame fire on successive frames.
    /// </summary>
    private float[] timeList = { 0.168f, 0.317f, 0.665f };



    private GameObject _tmpTarget;
    private int actionIndex = 0;
    public Skill28(GameObject pMyObj, OrcSkillModel skillModel)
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

        _startPosition = _myObj.transform.position;
        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
        actionIndex = 0;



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
                if (animaInfo.normalizedTime >= _skillModel.delay)
                {
                    // isDoHurt marks that the effect has been spawned, so it is created only once
                    // per cast and only while hits remain.
                    if (!isDoHurt)
                    {
                        lightObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.move_fx), _myObj.transform.position, Quaternion.identity);

                        lightObj.transform.parent = _myObj.transform;
                        // With the hero as parent and a zero local position, the effect moves and
                        // turns with the hero.
                        lightObj.transform.localPosition = Vector3.zero;
                        lightObj.transform.forward = _myObj.transform.forward;
                        isDoHurt = true;
                    }
                }
            }
        }
        if (actionIndex < timeList.Length)
        {
            if (animaInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                if (animaInfo.normalizedTime >= timeList[actionIndex])
                {
                    // A missing or dead target gets no damage, but actionIndex still advances, so
                    // every threshold is used up.
                    if (_targetGo != null)
                    {
                        VoStatusControll status = _targetGo.GetComponent<VoStatusControll>();
                        if (status != null)
                        {
                            if (status.myHp > 0)
                            {
                                OrcHurtRet ret = BattleFormula.attack(_myObj.GetComponent<VoStatusControll>(), status, _skillModel, _skillLevel);

                                // Each hit applies half of the formula's damage, truncated: 101
                                // becomes (int)50.5 = 50. The formula runs again for each hit, so
                                // a crit can differ from hit to hit.
                                status.decreaseHp((int)(ret.damage * 0.5f), qo, ret.crit);
                                OrcSkillManager.beatBack(_targetGo, _myObj);
                                // Buff effects are applied once per damaging hit, so up to three
                                // times per cast.
                                OrcBuffManager.afterSkillFx(_targetGo, _myObj, _skillModel, _skillLevel);
                            }
                        }
                    }
                    actionIndex++;
                }
            }
        }
        // animatorPlaying latches once the skill state has been entered, so the frames before it
        // do not end the cast.
        if (!animatorPlaying)
        {
            if (animaInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }
        //播放结束，让动画播完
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
		
    }
}
