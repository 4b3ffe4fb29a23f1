/*
 * Fires a projectile effect that travels out and back, damaging the enemies it passes. enter only
 * resets the per-cast state and spawns the start effect. updateCasting launches the projectile
 * once at the skill's delay point, then each frame checks whether its child "lizi" is moving away
 * from or toward the launch point and hits enemies within 0.5 units of it. Two sets of instance
 * IDs give each enemy one hit on the way out and one on the way back, and the hit effects are kept
 * in _hitFxSet for exit to destroy.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;


/**
 * 赛门铁克增益技能 
 * 关键技能3
 */
public class Skill25 : HeroSkillBase
{

    private GameObject _myObj;
    private OrcSkillModel _skillModel;
    private float _elapseTime;
	private float _attackCostTime;
    private bool isDoHurt = false;
    private GameObject lightObj = null;
    private Transform effectObjTrans = null;
	private GameObject startFxGo = null;
    private Vector3 _startPosition;
    private bool isGo = false;
    private bool isBack = false;
    /// <summary>
    /// Instance IDs of enemies already hit during the current phase; both sets are recreated in
    /// enter and cleared in exit.
    /// </summary>
    private HashSet<int> goHutSet;
    private HashSet<int> backHutSet;
    private HashSet<GameObject> _hitFxSet;
    /// <summary>
    /// Projectile position from the previous frame, compared with the current one to tell outward
    /// motion from return.
    /// </summary>
    private Vector3 bulletLastPosition;
    private bool animatorPlaying = false;//动画是否播放中各个小段之间切换会有瞬间置为0，因此需要该变量标识

    public Skill25(GameObject pMyObj, OrcSkillModel skillModel)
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
            _attackCostTime = _myObj.animation["Attack01"].length/_myObj.animation["Attack01"].speed;
        }
        else
        {
            _attackCostTime = skillModel.attack_cost; ;
        }
        isDoHurt = false;
        isGo = false;
        isBack = false;
        _hitFxSet = new HashSet<GameObject>();
        animatorPlaying = false;
		startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
        goHutSet = new HashSet<int>();
        backHutSet = new HashSet<int>();
        return true;
   }

   public override void updateCasting()
   {
       _elapseTime += Time.deltaTime;
       Animator ator = _myObj.GetComponent<Animator>();
       AnimatorStateInfo animaInfo = ator.GetCurrentAnimatorStateInfo(0);
       if (animaInfo.IsName("Base Layer."+ActionUtil.getActionById(skillModel.action_index)))
       {
           // The launch fires on the first frame whose normalized time lies in [delay, delay +
           // 0.15), and only once per cast because isDoHurt then stays true; a frame that skips
           // the whole window launches nothing.
           if (animaInfo.normalizedTime >= skillModel.delay)
           {
               if (animaInfo.normalizedTime < skillModel.delay + 0.15f && !isDoHurt)
               {
                    if (_skillModel.move_fx.Length > 0)
                    {
                        lightObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.move_fx), _myObj.transform.position + new Vector3(0, 0.9f, 0), Quaternion.identity);
                        lightObj.transform.forward = _myObj.transform.forward;
                        // Hit detection follows this child transform, not the root of the spawned
                        // effect; without a child of that name effectObjTrans stays null and no
                        // enemy is hit.
                        effectObjTrans = lightObj.transform.Find("lizi");
                    }
                    isDoHurt = true;
                    // The launch point is taken at firing time, not in enter, so distances are
                    // measured from where the hero stands when the projectile leaves.
                    _startPosition = _myObj.transform.position;
                    bulletLastPosition = _startPosition;
               }
           }
       }
       if (isDoHurt && effectObjTrans != null) 
       {
            bool isGo=false;
            // Only x and z count, so height changes of the projectile do not affect the phase.
            // Example: 3.0 units from the launch point last frame and 3.4 now counts as outward;
            // 2.9 now counts as return.
            if (Vector2.Distance(new Vector2(effectObjTrans.position.x,effectObjTrans.position.z),new Vector2(_startPosition.x,_startPosition.z)) >
                Vector2.Distance(new Vector2(bulletLastPosition.x,bulletLastPosition.z),new Vector2(_startPosition.x,_startPosition.z)))
            {
                isGo = true;
            }
            bulletLastPosition = effectObjTrans.position;
            // The race is read from _targetGo every frame, so the projectile searches for the
            // original target's race.
            List<GameObject> enemyList = OrcFindTargetManager.searchTargets(effectObjTrans.position, _targetGo.GetComponent<VoStatusControll>().raceType,0.5f);
            foreach (GameObject go in enemyList)
            {
                VoStatusControll status = go.GetComponent<VoStatusControll>();
                //根据子弹远去和回来的过程进行判断，因为存在轨迹的摆动，不是均匀的随着距离拉长或缩短
                if (isGo)
                {
                    //该英雄被集中击中判断

                    if (goHutSet.Contains(go.GetInstanceID())) 
                    {
                        continue;
                    }
                    else
                    {
                        goHutSet.Add(go.GetInstanceID());
                    }
                }
                else 
                {
                    if (backHutSet.Contains(go.GetInstanceID()))
                    {
                        continue;
                    }
                    else
                    {
                        backHutSet.Add(go.GetInstanceID());
                    }
                }
                // The ID is recorded before the HP check, so a target already at zero HP is marked
                // and is not tried again in the same phase.
                if (status.myHp > 0)
                {
                    OrcHurtRet ret=BattleFormula.attack(qo.GetComponent<VoStatusControll>(), status, skillModel, _skillLevel);

                    status.decreaseHp((int)ret.damage, qo, ret.crit);
                    OrcSkillManager.beatBack(go, _myObj);
					GameObject hitFxGo = GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), go.transform.position, Quaternion.identity) as GameObject;
                    _hitFxSet.Add(hitFxGo);
                }
            }
       }
       // animatorPlaying latches once the skill state has been entered, so the frames before it do
       // not end the cast.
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
       else
       {

       }
   }

   public override void exit()
   {
       if (effectObjTrans != null)
       {
           GameObject.Destroy(effectObjTrans.gameObject);
       }
       if (startFxGo != null)
       {
           GameObject.Destroy(startFxGo);
       }
       if (lightObj != null)
       {
           GameObject.Destroy(lightObj);
       }
       // Destroyed Unity objects compare equal to null, and the per-entry check below skips them.
       if (_hitFxSet != null && _hitFxSet.Count > 0)
       {
           foreach (GameObject go in _hitFxSet)
           {
               if (go != null)
               {
                   GameObject.Destroy(go);
               }
           }
           _hitFxSet.Clear();
       }
       goHutSet.Clear();
       backHutSet.Clear();
       Animator ator = _myObj.GetComponent<Animator>();

       if (ator != null)
       {
           ator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
       }
	}
}
