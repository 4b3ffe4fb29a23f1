/*
 * Connects the craft battle mode to the network in both directions. Init registers Messenger
 * listeners keyed by ClientNetEvent names, which forward each request payload to
 * NetWorkManager.SendMessage. It also registers MessageDispatcher handlers that cast each incoming
 * server payload to its message type and republish it on Messenger under the ServerNetEvent name,
 * so game code only ever listens by string key. A separate set of public send methods builds
 * battle messages from hero objects and plain values; game code calls these directly on the
 * singleton, as CraftStatusController does. Nothing passes in either direction until Init has run.
 */
using System.Collections.Generic;
using game.module.battle;
using UnityEngine;

/// <summary>
/// Reached through Singleton&lt;CraftNet&gt;.Instance; it holds no fields, so all of its state is
/// the messenger and dispatcher registrations made in Init.
/// </summary>
public class CraftNet : Singleton<CraftNet>, INet
{
    //客户端先向服务端发起的请求
    public void Init()
    {
        //游戏斗技
        Messenger<C2SCraftViewPanel>.AddListener(ClientNetEvent.C2SCraftViewPanel.ToString(), SendC2SCraftViewPanel);
        // Each key is the enum member's ToString, so a publisher must invoke Messenger with the
        // same generic message type and the same name string, or the matching Send method never
        // fires.
        Messenger<C2SBeginMatch>.AddListener(ClientNetEvent.C2SBeginMatch.ToString(), SendC2SBeginMatch);
        Messenger<C2SCraftSelectHero>.AddListener(ClientNetEvent.C2SCraftSelectHero.ToString(), SendC2SCraftSelectHero);
        Messenger<C2SCraftCancelMatch>.AddListener(ClientNetEvent.C2SCraftCancelMatch.ToString(), SendC2SCraftCancelMatch);
        Messenger<C2SCraftSelectHeroConfirm>.AddListener(ClientNetEvent.C2SCraftSelectHeroConfirm.ToString(), SendC2SCraftSelectHeroConfirm);
        Messenger<C2SCraftRecord>.AddListener(ClientNetEvent.C2SCraftRecord.ToString(), SendC2SCraftRecord);
        Messenger<C2SCraftInvite>.AddListener(ClientNetEvent.C2SCraftInvite.ToString(), SendC2SCraftInvite);
        Messenger<C2SCraftParseInvite>.AddListener(ClientNetEvent.C2SCraftParseInvite.ToString(), SendC2SCraftParseInvite);
        Messenger<C2SCraftRank>.AddListener(ClientNetEvent.C2SCraftRank.ToString(), SendC2SCraftRank);
        
        //服务端先向客戶端发起的推送
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftMatch, ReceivePushCraftMatch);
        // Server messages are keyed by ServerNetEvent value; each handler receives the payload as
        // object and relays it to Messenger.
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftStart, ReceivePushCraftStart);
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftSwitchStatus, ReceivePushCraftSwitchStatus);
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftAddBuff, ReceivePushCraftAddBuff);
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftPropChange, ReceivePushCraftPropChange);
        
        //服务端对客戶端请求的回应
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCraftViewPanel, ReceiveS2CCraftViewPanel);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CBeginMatch, ReceiveS2CBeginMatch);
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftMatchPlayer, ReceivePushCraftMatchPlayer);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCraftSelectHero, ReceiveS2CCraftSelectHero);
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftSelectHero, ReceivePushCraftSelectHero);
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftMatchStatus, ReceivePushCraftMatchStatus);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCraftCancelMatch, ReceiveS2CCraftCancelMatch);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCraftSelectHeroConfirm, ReceiveS2CCraftSelectHeroConfirm);
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftSelectHeroConfirm, ReceivePushCraftSelectHeroConfirm);
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftBattleFinish, ReceivePushCraftBattleFinish);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCraftRecord, ReceiveS2CCraftRecord);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCraftInvite, ReceiveS2CCraftInvite);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCraftParseInvite, ReceiveS2CCraftParseInvite);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCraftRank, ReceiveS2CCraftRank);
    }
    #region 发消息
    //游戏斗技
    private void SendC2SCraftViewPanel(C2SCraftViewPanel msg)
    {
        // The Messenger payload goes out unchanged, paired with the event id the network layer
        // uses to tell the messages apart.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftViewPanel);
    }

    private void SendC2SBeginMatch(C2SBeginMatch msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SBeginMatch);
    }

    private void SendC2SCraftSelectHero(C2SCraftSelectHero msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftSelectHero);
    }

    private void SendC2SCraftCancelMatch(C2SCraftCancelMatch msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftCancelMatch);
    }

    private void SendC2SCraftSelectHeroConfirm(C2SCraftSelectHeroConfirm msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftSelectHeroConfirm);
    }
    
    private void SendC2SCraftRecord(C2SCraftRecord msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftRecord);
    }

    private void SendC2SCraftInvite(C2SCraftInvite msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftInvite);
    }

    private void SendC2SCraftParseInvite(C2SCraftParseInvite msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftParseInvite);
    }

    private void SendC2SCraftRank(C2SCraftRank msg)
    {
        // A new request type needs both a forwarding method of this shape and its AddListener line
        // in Init.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftRank);
    }

    //--------- pvp自定义消息 ----------
    public void sendJoinCraft(List<HeroCore> heroList)
    {
        // Only each chosen hero's proto id is sent, in list order; an empty list still sends a
        // join message with no heroes.
        C2SCraftJoin msg = new C2SCraftJoin();
        foreach (HeroCore heroCore in heroList)
        {
            msg.selected_hero.Add(heroCore.mProtoId);
           
        }

        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftJoin);
    }

    public void sendCraftLoadingFinish(HashSet<GameObject> heros)
    {
        // Each object in the set must carry a VoStatusControll, whose uuid, current hp and sp are
        // reported. Every entry names its hero explicitly, because a HashSet's enumeration order
        // is unspecified.
        C2SCraftReady msg = new C2SCraftReady();
        foreach (GameObject heroGo in heros)
        {
            VoStatusControll ctrl = heroGo.GetComponent<VoStatusControll>();
            BeanCraftHeroInit bean = new BeanCraftHeroInit();
            bean.hero_id = ctrl.uuid;
            bean.init_hp = ctrl.myHp;
            bean.init_sp = ctrl.mySp;
            msg.hero_info.Add(bean);
        }
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftReady);
    }

    

    public void sendSwitchStatus(GameObject myGo, PVP_STATE newState,
        List<int> targetHeroIds = null, int skillId = 0, bool autoSwitchTarget = true, float d = 0)
    {
        // The object must carry a CraftStatusController, whose uuid names the hero changing state.
        // With only a state given, as on death, the message goes out with no targets, skill 0,
        // auto target switching on and d at 0.
        CraftStatusController ctrl = myGo.GetComponent<CraftStatusController>();

        C2SCraftSwitchStatus msg = new C2SCraftSwitchStatus();
        msg.hero_id = ctrl.uuid;
        msg.target_state = newState;
        msg.skill_id = skillId;
        msg.auto_switch_target = autoSwitchTarget;
        msg.d = d;
        // A null target list leaves target_hero empty instead of failing.
        if (targetHeroIds != null)
        {
            msg.target_hero.AddRange(targetHeroIds);
        }
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCraftSwitchStatus);
    }

    //发送属性妖改变通知
    public void sendPropChange(int playerId, int heroId, int castPlayerId, int castHeroId, PVP_PROPERTIES propType,
        int val, bool isCrit)
    {
        // val is signed: CraftStatusController reports damage as a negative hp change and heals as
        // positive, and passes 0 for both cast ids when a change has no separate caster.
        NetWorkManager.SendMessage(new C2SCraftPropChange()
        {
            target_player_id = playerId,
            target_hero_id = heroId,
            cast_player_id = castPlayerId,
            cast_hero_id = castHeroId,
            prop_type = propType,
            val = val,
            is_crit = isCrit,
        }, ClientNetEvent.C2SCraftPropChange);
    }

    public void sendAfterSkillEffect(int attackerId, int attackeeId, int attacker_hero_id, int attackee_hero_id, int skillId, int pSkillLevel, int hurtVal)
    {
        // Arguments are copied field by field into the skill effect message, with no checks.
        NetWorkManager.SendMessage(new C2SCraftSkillEffect()
        {
            attacker__id = attackerId,
            attackee_id = attackeeId,
            attacker_hero_id = attacker_hero_id,
            attackee_hero_id = attackee_hero_id,
            skill_id = skillId,
            skill_level = pSkillLevel,
            hurt_val = hurtVal,
        }, ClientNetEvent.C2SCraftSkillEffect);
    }
#endregion
	
    
    
    
    #region 收消息

    /// <summary>
    /// Every receiver follows this pattern: the as-cast yields null if the payload is of another
    /// type, and that null is still published, so Messenger listeners must handle a null message.
    /// </summary>
    void ReceivePushCraftMatch(object arg1)
    {
        var result = arg1 as PushCraftMatch;
        Messenger<PushCraftMatch>.Invoke(ServerNetEvent.PushCraftMatch.ToString(), result);
    }

    void ReceivePushCraftStart(object arg1)
    {
        var result = arg1 as PushCraftStart;
        Messenger<PushCraftStart>.Invoke(ServerNetEvent.PushCraftStart.ToString(), result);
    }

    void ReceivePushCraftSwitchStatus(object arg1)
    {
        var result = arg1 as PushCraftSwitchStatus;
        Messenger<PushCraftSwitchStatus>.Invoke(ServerNetEvent.PushCraftSwitchStatus.ToString(), result);
    }

    void ReceivePushCraftAddBuff(object arg1)
    {
        var result = arg1 as PushCraftAddBuff;
        Messenger<PushCraftAddBuff>.Invoke(ServerNetEvent.PushCraftAddBuff.ToString(), result);
    }
    #endregion 收消息
    
    #region pvp自定义消息
    /// <summary>
    /// Listeners registered under the PushCraftPropChange name get the payload; nothing in this
    /// class applies the change to a fighter.
    /// </summary>
    void ReceivePushCraftPropChange(object arg1)
    {
        PushCraftPropChange bean = arg1 as PushCraftPropChange;
        Messenger<PushCraftPropChange>.Invoke(ServerNetEvent.PushCraftPropChange.ToString(), bean);
    }


    #endregion //pvp自定义消息
    
    #region 游戏斗技消息 

    void ReceiveS2CCraftViewPanel(object arg1)
    {
        S2CCraftViewPanel bean = arg1 as S2CCraftViewPanel;
        Messenger<S2CCraftViewPanel>.Invoke(ServerNetEvent.S2CCraftViewPanel.ToString(), bean);
    }

    void ReceiveS2CBeginMatch(object arg1)
    {
        S2CBeginMatch bean = arg1 as S2CBeginMatch;
        Messenger<S2CBeginMatch>.Invoke(ServerNetEvent.S2CBeginMatch.ToString(), bean);
    }

    void ReceivePushCraftMatchPlayer(object arg1)
    {
        PushCraftMatchPlayer bean = arg1 as PushCraftMatchPlayer;
        Messenger<PushCraftMatchPlayer>.Invoke(ServerNetEvent.PushCraftMatchPlayer.ToString(), bean);
    }

    void ReceiveS2CCraftSelectHero(object arg1)
    {
        S2CCraftSelectHero bean = arg1 as S2CCraftSelectHero;
        Messenger<S2CCraftSelectHero>.Invoke(ServerNetEvent.S2CCraftSelectHero.ToString(), bean);
    }

    void ReceivePushCraftSelectHero(object arg1)
    {
        PushCraftSelectHero bean = arg1 as PushCraftSelectHero;
        Messenger<PushCraftSelectHero>.Invoke(ServerNetEvent.PushCraftSelectHero.ToString(), bean);
    }

    void ReceivePushCraftMatchStatus(object arg1)
    {
        PushCraftMatchStatus bean = arg1 as PushCraftMatchStatus;
        Messenger<PushCraftMatchStatus>.Invoke(ServerNetEvent.PushCraftMatchStatus.ToString(), bean);
    }
       
    void ReceiveS2CCraftCancelMatch(object arg1)
    {
        S2CCraftCancelMatch bean = arg1 as S2CCraftCancelMatch;
        Messenger<S2CCraftCancelMatch>.Invoke(ServerNetEvent.S2CCraftCancelMatch.ToString(), bean);
    }

    void ReceiveS2CCraftSelectHeroConfirm(object arg1)
    {
        S2CCraftSelectHeroConfirm bean = arg1 as S2CCraftSelectHeroConfirm;
        Messenger<S2CCraftSelectHeroConfirm>.Invoke(ServerNetEvent.S2CCraftSelectHeroConfirm.ToString(), bean);
    }

    void ReceivePushCraftSelectHeroConfirm(object arg1)
    {
        PushCraftSelectHeroConfirm bean = arg1 as PushCraftSelectHeroConfirm;
        Messenger<PushCraftSelectHeroConfirm>.Invoke(ServerNetEvent.PushCraftSelectHeroConfirm.ToString(), bean);
    }

    /// <summary>
    /// Relayed like the rest; any end-of-match handling lives in the Messenger listeners for this
    /// name.
    /// </summary>
    void ReceivePushCraftBattleFinish(object arg1)
    {
        PushCraftBattleFinish bean = arg1 as PushCraftBattleFinish;
        Messenger<PushCraftBattleFinish>.Invoke(ServerNetEvent.PushCraftBattleFinish.ToString(), bean);
    }
       
    void ReceiveS2CCraftRecord(object arg1)
    {
        S2CCraftRecord bean = arg1 as S2CCraftRecord;
        Messenger<S2CCraftRecord>.Invoke(ServerNetEvent.S2CCraftRecord.ToString(), bean);
    }
       
    void ReceiveS2CCraftInvite(object arg1)
    {
        S2CCraftInvite bean = arg1 as S2CCraftInvite;
        Messenger<S2CCraftInvite>.Invoke(ServerNetEvent.S2CCraftInvite.ToString(), bean);
    }

    void ReceiveS2CCraftParseInvite(object arg1)
    {
        S2CCraftParseInvite bean = arg1 as S2CCraftParseInvite;
        Messenger<S2CCraftParseInvite>.Invoke(ServerNetEvent.S2CCraftParseInvite.ToString(), bean);
    }
    
    /// <summary>
    /// A new server message needs a handler of this shape plus its MessageDispatcher.AddEvent line
    /// in Init; without both it is never republished.
    /// </summary>
    void ReceiveS2CCraftRank(object arg1)
    {
        S2CCraftRank bean = arg1 as S2CCraftRank;
        Messenger<S2CCraftRank>.Invoke(ServerNetEvent.S2CCraftRank.ToString(), bean);
    }
	
    #endregion //游戏斗技消息
}
