/*
 * Keeps the local hero facing its target while it waits to attack, and decides its next step. Each
 * frame it asks the server for idle if the target is gone, dead or out of attack range. Otherwise
 * it asks for a skill cast once the skill at PvpManager.NextSkillIndex is off cooldown. After any
 * request it does nothing more until entered again. For heroes other than the local one, update
 * does nothing.
 */
using System;
using game.module.battle;
using UnityEngine;
using Random = UnityEngine.Random;

public class PvpStatePrepareAttack : LiveStatePrepareAttack
{
    private GameObject _attackee;
    private float qiShenTime;
    private bool isMoveBack;
    public float skillCastDelay;
    private float passiveSkillCd;
    /// <summary>
    /// Set to true after a request is sent; enter sets it back to false.
    /// </summary>
    private bool isSendStatusChange;

    public PvpStatePrepareAttack(GameObject myHero) : base(myHero)
    {
    }

    public PvpStatePrepareAttack(GameObject myHero, GameObject targetHero) : base(myHero)
    {
        _attackee = targetHero;
    }

    public void setAttackee(GameObject pAttackee)
    {
        this._attackee = pAttackee;
    }

    public GameObject getAttackee()
    {
        return this._attackee;
    }

    public override void enter()
    {
        isSendStatusChange = false;
        Animator animator = _gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetFloat(ActionUtil.ACTION_MOVE, 0f);
        }
        qiShenTime = 0;
        isMoveBack = false;
    }

    public override void update(float dt)
    {
        if (_gameObject != SingletonUnity<PvpManager>.Instance.masterGo)
        {
            return;
        }

        // 主角发送状态改变
        if (isSendStatusChange)
        {
            return;
        }
        if (_attackee == null || _attackee.GetComponent<PlayerStatusController>().voState is LiveStateDie)
        {
            Singleton<PvpNet>.Instance.sendSwitchState(_gameObject.transform.position.x, _gameObject.transform.position.z,
                     PVP_STATE.PVP_STATE_IDLE, null, 0);
            isSendStatusChange = true;
            return;
        }

        PlayerStatusController statusCtrl = _gameObject.GetComponent<PlayerStatusController>();
        float tmpDist = Vector3.Distance(_gameObject.transform.position, _attackee.transform.position);
        // Out of range sends idle, not a new chase.
        if (tmpDist > statusCtrl.getAttackDistance() + 0.01f)
        {
            Singleton<PvpNet>.Instance.sendSwitchState(_gameObject.transform.position.x, _gameObject.transform.position.z, 
                PVP_STATE.PVP_STATE_IDLE, null, 0);
            isSendStatusChange = true;
            return;
        }
        // NextSkillIndex must be a valid index into pvp_skill_list.
        PvpHeroSkillBase targetSkill = statusCtrl.pvp_skill_list[SingletonUnity<PvpManager>.Instance.NextSkillIndex];
        if (targetSkill.cdCondition())
        {
            sendCastSkill(SingletonUnity<PvpManager>.Instance.NextSkillIndex, targetSkill);
        }
        // The hero still turns toward the target on the frame a request is sent.
        Quaternion targetRotation = Quaternion.LookRotation(_attackee.transform.position - _gameObject.transform.position, Vector3.up);
        _gameObject.transform.rotation = Quaternion.Slerp(_gameObject.transform.rotation, targetRotation, Time.deltaTime*6);
    }

    private void sendCastSkill(int skillIndex, PvpHeroSkillBase targetSkill)
    {
        // The delay sent is the full cooldown adjusted by the cooldown rate, as returned by
        // getCdTime, not the time remaining.
        float d = targetSkill.getCdTime();
        Singleton<PvpNet>.Instance.sendSwitchState(_gameObject.transform.position.x, _gameObject.transform.position.z,
                PVP_STATE.PVP_STATE_CAST_SKILL, _attackee, skillIndex, d);
        isSendStatusChange = true;
    }

    public override void exit()
    {
        qiShenTime = 0;
    }
}
