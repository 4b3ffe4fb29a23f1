/*
 * Relays the PvP part of the client protocol in both directions. Init registers one
 * MessageDispatcher callback for each push event. Each callback casts the payload to its message
 * type and republishes it through Messenger under the event's name, which is where PvpManager
 * listens. The send methods build client messages from plain arguments and hand them to
 * NetWorkManager. sendSwitchState reads and sets PvpManager.IsSendSwitchState, so after one state
 * switch no other goes out until that flag is set back to false.
 */
using game.module.battle;
using UnityEngine;

public class PvpNet : Singleton<PvpNet>, INet
{
    /// <summary>
    /// Must run before pushes arrive, because none of the seven push events is relayed until it has
    /// run.
    /// </summary>
    public void Init()
    {
        MessageDispatcher.AddEvent(ServerNetEvent.PushUpdatePlayerPosition, new Callback<object>(this.ReceivePushUpdatePlayerPosition));
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpChase, new Callback<object>(this.ReceivePushPvpChase));
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpSwitchState, new Callback<object>(this.ReceivePushPvpSwitchState));
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpPropChange, new Callback<object>(this.ReceivePushPvpPropChange));

        MessageDispatcher.AddEvent(ServerNetEvent.PushHeroReborn, new Callback<object>(this.ReceivePushHeroReborn));
        MessageDispatcher.AddEvent(ServerNetEvent.PushScoreChange, new Callback<object>(this.ReceivePushScoreChange));
        MessageDispatcher.AddEvent(ServerNetEvent.PushAddBuff, new Callback<object>(this.ReceivePushAddBuff));
    }

    #region 发送消息

    //C2SSyncPosition同步点击位置信息
    public void sendSyncPosition(bool isMove, float posX, float posZ, float targetX, float targetZ)
    {      
        // is_move is passed through unchanged; PvpManager always passes true.
        C2SSyncPosition msg = new C2SSyncPosition
        {
            is_move = isMove,
            new_pos_x = posX,
            new_pos_z = posZ,
            target_x = targetX,
            target_z = targetZ
        };
        NetWorkManager.SendMessage<C2SSyncPosition>(msg, ClientNetEvent.C2SSyncPosition);
    }

    #endregion


    #region 处理接收消息


    private void ReceivePushUpdatePlayerPosition(object arg1)
    {
        // The as-cast yields null when the payload is a different type, and that null is still
        // republished; the other handlers below work the same way.
        var msg = arg1 as PushUpdatePlayerPosition;
        Messenger<PushUpdatePlayerPosition>.Invoke(ServerNetEvent.PushUpdatePlayerPosition.ToString(), msg);
    }

    private void ReceivePushPvpChase(object arg1)
    {
        var msg = arg1 as PushPvpChase;
        Messenger<PushPvpChase>.Invoke(ServerNetEvent.PushPvpChase.ToString(), msg);
    }

    private void ReceivePushPvpSwitchState(object arg1)
    {
        var msg = arg1 as PushPvpSwitchState;
        Messenger<PushPvpSwitchState>.Invoke(ServerNetEvent.PushPvpSwitchState.ToString(), msg);
    }

    private void ReceivePushPvpPropChange(object arg1)
    {
        var msg = arg1 as PushPvpPropChange;
        Messenger<PushPvpPropChange>.Invoke(ServerNetEvent.PushPvpPropChange.ToString(), msg);
    }

    private void ReceivePushHeroReborn(object arg1)
    {
        var msg = arg1 as PushHeroReborn;
        Messenger<PushHeroReborn>.Invoke(ServerNetEvent.PushHeroReborn.ToString(), msg);
    }

    private void ReceivePushScoreChange(object arg1)
    {
        var msg = arg1 as PushScoreChange;
        Messenger<PushScoreChange>.Invoke(ServerNetEvent.PushScoreChange.ToString(), msg);
    }

    private void ReceivePushAddBuff(object arg1)
    {
        var msg = arg1 as PushAddBuff;
        Messenger<PushAddBuff>.Invoke(ServerNetEvent.PushAddBuff.ToString(), msg);
    }

    #endregion


    public void sendPvpChase(float posX, float posZ, int targetPlayerId) 
    {
        // The target is identified only by its id; target_x and target_z are sent as zero.
        C2SPvpChase msg = new C2SPvpChase 
        {
            new_pos_x = posX,
            new_pos_z = posZ,
            target_player_id = targetPlayerId,
            target_x = 0,
            target_z = 0
        };
        NetWorkManager.SendMessage<C2SPvpChase>(msg, ClientNetEvent.C2SPvpChase);       
    }

    /// <summary>
    /// 切换状态 sendSwitchState
    /// </summary>
    public void sendSwitchState(float posX, float posZ, game.module.battle.PVP_STATE pVP_STATE_PREPARE_ATTACK, GameObject _chaseTarget, int pSkillIndex, float d = 0f)
    {
        // While IsSendSwitchState is true, the request is dropped without sending.
        if (SingletonUnity<PvpManager>.Instance.IsSendSwitchState) 
        {
            return;
        }
        C2SPvpSwitchState msg = new C2SPvpSwitchState();
        // With no chase target, target_player_id keeps its default value.
        if (_chaseTarget != null) 
        {
            PlayerStatusController targetStatus = _chaseTarget.GetComponent<PlayerStatusController>();
            int targetPlayerId = targetStatus.PlayerId;
            msg.target_player_id = targetPlayerId;
        }

        msg.new_pos_x = posX;
        msg.new_pos_z = posZ;
        // Callers pass idle, prepare-attack and cast-skill states through this parameter.
        msg.newState = pVP_STATE_PREPARE_ATTACK;
        msg.skill_index = pSkillIndex;
        // PvpStatePrepareAttack passes the skill's adjusted cooldown as d; the other callers leave
        // it at 0.
        msg.client_delay = d;
        NetWorkManager.SendMessage<C2SPvpSwitchState>(msg, ClientNetEvent.C2SPvpSwitchState);
        // Setting the flag after sending blocks further switch requests from every caller until it
        // is reset.
        SingletonUnity<PvpManager>.Instance.IsSendSwitchState = true;
    }

    /// <summary>
    /// 改变属性值
    /// </summary>
    public void sendPropChange(int playerId, int changeValue, game.module.battle.PVP_PROPERTIES pVP_PROP_SP, bool isCrit, int castPlayerId)
    {
        C2SPvpPropChange msg = new C2SPvpPropChange();
        msg.target_player_id = playerId;
        msg.val = changeValue;
        msg.prop_type = pVP_PROP_SP;
        // is_crit and cast_player_id are filled in only for HP changes; other property types leave
        // them at their defaults.
        if (pVP_PROP_SP == game.module.battle.PVP_PROPERTIES.PVP_PROP_HP)
        {
            msg.is_crit = isCrit;
            msg.cast_player_id = castPlayerId;
        }
        NetWorkManager.SendMessage<C2SPvpPropChange>(msg, ClientNetEvent.C2SPvpPropChange);
    }

    /// <summary>
    /// 通知后台重生
    /// </summary>
    public void sendReborn() 
    {
        // The message carries no fields; its type alone is the rebirth request.
        C2SHeroReborn msg = new C2SHeroReborn();
        NetWorkManager.SendMessage<C2SHeroReborn>(msg, ClientNetEvent.C2SHeroReborn);
    }

    public void sendAfterSkillEffect(int attackerId, int attackeeId, int skillId, int skillLevel, int hurtVal) 
    {
        // Reports one skill hit: attacker and target ids, skill id and level, and the damage
        // value.
        C2SSkillEffect msg = new C2SSkillEffect 
        {
            attacker_id = attackerId,
            attackee_id = attackeeId,
            skill_id = skillId,
            skill_level = skillLevel,
            hurt_val = hurtVal
        };
        NetWorkManager.SendMessage<C2SSkillEffect>(msg, ClientNetEvent.C2SSkillEffect);
    }
}
