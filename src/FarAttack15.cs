/*
 * Runs a skill that summons a gun beside the attacker. enter plays the attacker's skill action,
 * and when that action reaches the skill's delay, BULLET_FLY places the gun prefab named by
 * extra_param and the start effect at a random point beside the attacker, aims the gun at the
 * target, and hands it to a FarAttackFlowSlave added to the attacker's attackFlowList. This flow
 * then only waits for the gun's animation to leave the skill's action state before finishing.
 * FINISH and INTERRUPT destroy the start and explosion effects, and either unit vanishing or 10
 * seconds overall interrupts the flow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FarAttack15 : FarAttackFlow
{

    HashSet<int> doAttackList;
    private int _targetRace;
    Dictionary<int, int> playerStatusMap = new Dictionary<int, int>();

    private GameObject gunGo;
    private bool animatorPlaying;
    public FarAttack15(GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel)
        : base(pAttacker, pAttackee, skillModel, skillLevel)
    {

    }

    public override void enter()
    {
        Animator animator = mAttacker.GetComponent<Animator>();
        if (animator != null)
        {
            ActionUtil.PlayAction(animator, _skillModel);
        }
         _targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
         switchStatus(AttackFlowStatus.CAST_SKILL);

        doAttackList = new HashSet<int>();

        animatorPlaying = false;

    }

    public override void switchStatus(AttackFlowStatus targetStatus)
    {
        this.mFlowStatus = targetStatus;
        this._elapseTime = 0;
        switch (targetStatus)
        {
            case AttackFlowStatus.CAST_SKILL://攻击动作
                break;

            case AttackFlowStatus.BULLET_FLY:
                Vector3 dir1 = mAttacker.transform.forward.normalized*UnityEngine.Random.Range(1.5f,3.0f);
                // Random.Range(0,2) returns 0 or 1, choosing -90 (left) or 90 (right) about Y.
                // With forward (0,0,1), a forward scale of 2 and a side scale of 3 on the left,
                // pos is the attacker's position plus (-3, 0, 2).
                Vector3 dir2 = Quaternion.Euler(new Vector3(0,(UnityEngine.Random.Range(0,2)%2==0)?-90:90,0)) * mAttacker.transform.forward.normalized*UnityEngine.Random.Range(2.0f,3.6f);
                Vector3 pos = mAttacker.transform.position+ dir1 + dir2;
                gunGo = GameObject.Instantiate(Resources.Load(_skillModel.extra_param), pos , Quaternion.identity) as GameObject;
                gunGo.transform.forward = mAttackee.transform.position - gunGo.transform.position;
                _elapseTime = 0;
                startFxGo = GameObject.Instantiate(Resources.Load(_skillModel.start_fx), pos, Quaternion.identity) as GameObject;
                
                VoStatusControll att15 = mAttacker.GetComponent<VoStatusControll>();
                // The slave flow receives gunGo, and nothing in this class destroys the gun.
                att15.attackFlowList.Add(new FarAttackFlowSlave(mAttacker, mAttackee, _skillModel, _skillLevel,gunGo));
                

                break;

            case AttackFlowStatus.TARGET_EXPLOSION:
                break;

            case AttackFlowStatus.FINISH:
                if (startFxGo != null)
                {
                    GameObject.Destroy(startFxGo);
                }
                if (explosionGo != null)
                {
                    GameObject.Destroy(explosionGo);
                }
                playerStatusMap.Clear();
                break;
            case AttackFlowStatus.INTERRUPT:
                if (startFxGo != null)
                {
                    GameObject.Destroy(startFxGo);
                }
                if (explosionGo != null)
                {
                    GameObject.Destroy(explosionGo);
                }
                playerStatusMap.Clear();
                break;
        }

    }

    public override void update()
    {
        _sumElapseTime += Time.deltaTime;
        if (mAttackee == null || mAttacker == null || _sumElapseTime > 10)
        {
            switchStatus(AttackFlowStatus.INTERRUPT);
            return;
        }

        switch (mFlowStatus)
        {
            case AttackFlowStatus.CAST_SKILL:
                //检查是否播放动画完毕
                Animator animator = mAttacker.GetComponent<Animator>();
                AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

                // The transition fires only while normalizedTime is in [delay, delay + 0.15); a
                // frame that skips that window leaves the flow in CAST_SKILL.
                if (info.IsName("Base Layer." + (ActionUtil.getActionById(_skillModel.action_index))) && info.normalizedTime >= _skillModel.delay && info.normalizedTime < (_skillModel.delay + 0.15f))
                {
                    switchStatus(AttackFlowStatus.BULLET_FLY);
                }
                else
                {
                    _elapseTime += Time.deltaTime;
                }
                break;

            case AttackFlowStatus.BULLET_FLY:
                Animator animator2 = gunGo.GetComponent<Animator>();
                AnimatorStateInfo info2 = animator2.GetCurrentAnimatorStateInfo(0);
                // If the gun's current animator state is not named after the skill's action on the
                // first BULLET_FLY update, the flow finishes at once.
                if (!info2.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)))
                {
                    switchStatus(AttackFlowStatus.FINISH);
                }
                break;


        }
    }




    public override void exit()
    {
        playerStatusMap.Clear();
    }
}
