/*
 * Applies battle events pushed by the server to the hero controllers held in
 * CraftManager.heroDataMap. It handles state switches, buffs, HP and SP changes and the end of a
 * battle. Each public Receive method gets one message type from CraftManager's listeners and finds
 * the affected heroes by ID. A state switch changes the hero's state machine through
 * voState.transferState. When a targeted hero is gone, the local player's own hero asks the server
 * for a new chase target. When the battle ends, the surviving HP is saved in CraftManager, and the
 * result panel opens after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CraftGamePlay : Singleton<CraftGamePlay> {

	/// <summary>
	/// Unknown heroes and heroes already in LiveStateDie ignore every state switch, so a late
	/// message cannot bring a dead hero back to life.
	/// </summary>
	public void ReceivePushCraftSwitchStatus(game.module.battle.PushCraftSwitchStatus arg1) {
		int player_id = arg1.player_id;
		int hero_id = arg1.hero_id;
		CraftStatusController myCtrl = CraftManager.Instance.heroDataMap.Get(hero_id);
		game.module.battle.PVP_STATE target_state = arg1.target_state;

		if (myCtrl == null || myCtrl.voState is LiveStateDie)
		{
			return;
		}


		switch(target_state)
		{
		case game.module.battle.PVP_STATE.PVP_STATE_CHASE:
		{
				// Only targets that are known and not dead are passed to LiveStateChase, as
				// GameObjects.
				ArrayList targetList = new ArrayList();
				foreach(int targetUUID in arg1.target_hero)
				{
					CraftStatusController target = CraftManager.Instance.heroDataMap.Get(targetUUID);

					if( target != null && !(target.GetComponent<VoStatusControll>().voState is LiveStateDie))
					{
						targetList.Add(target.gameObject);
					}
				}

				// The branch uses the count of IDs in the message, not the count of live targets,
				// so a message whose targets are all dead still starts a chase with an empty list.
				if (arg1.target_hero.Count > 0) {
					myCtrl.voState.transferState(new LiveStateChase(myCtrl.gameObject, targetList,arg1.auto_switch_target));
				} else {
					myCtrl.voState.transferState(VO_STATE.IDLE);
				}
			}
			break;
		case game.module.battle.PVP_STATE.PVP_STATE_PREPARE_ATTACK:
			{
				// Only the first target ID is used. If that hero is unknown, the hero goes idle
				// and may retarget through targetDieParse.
				CraftStatusController target = CraftManager.Instance.heroDataMap.Get(arg1.target_hero[0]);
				if( target == null )
				{
					targetDieParse (myCtrl);
					return;
				}
				
				// The state object already stored in stateMap is reused with a new attackee set on
				// it, instead of creating a new state.
				LiveStatePrepareAttack state = (LiveStatePrepareAttack)myCtrl.stateMap[VO_STATE.PREPARE_ATTACK];
				state.setAttackee(target.gameObject);

				myCtrl.voState.transferState(state);
			}
			break;
		case game.module.battle.PVP_STATE.PVP_STATE_CAST_SKILL:
		{
				CraftStatusController target = CraftManager.Instance.heroDataMap.Get(arg1.target_hero[0]);
				if( target == null )
				{
					targetDieParse (myCtrl);
					return;
				}
				
				// The skill ID from the message is the key into the hero's skillMap.
				int skillCastType = (int)arg1.skill_id;
				HeroSkillBase skillBase = myCtrl.skillMap[skillCastType];
				
				myCtrl.voState.transferState(
					new LiveStateSkilling(
						myCtrl.gameObject,
						target.gameObject,
						skillBase
					)
				);
			}
			break;
		case game.module.battle.PVP_STATE.PVP_STATE_IDLE:
			myCtrl.voState.transferState(VO_STATE.IDLE);
			break;
		}
	}

	/// <summary>
	/// Sets the hero to idle. Only when the hero belongs to the local player does it collect the
	/// uuids of all living, non-dead objects from getLivingObjs(1) and send one chase request for
	/// all of them with auto-switch on. Heroes of other players just stay idle until the server
	/// sends the next switch.
	/// </summary>
	private void targetDieParse(CraftStatusController myCtrl) {
		myCtrl.voState.transferState(VO_STATE.IDLE);
		if (myCtrl.PlayerId == NetData.mPlayerData.mID)
		{
			List<int> targetList = new List<int>();
			HashSet<GameObject> livingObjs = OrcFindTargetManager.getLivingObjs(1);
			foreach (GameObject obj in livingObjs)
			{
				if (obj != null && !(obj.GetComponent<VoStatusControll>().voState is LiveStateDie))
				{
					targetList.Add(obj.GetComponent<CraftStatusController>().uuid);
				}
			}

			// If no living targets are found, no request is sent.
			if (targetList.Count > 0)
			{
				Singleton<CraftNet>.Instance.sendSwitchStatus(myCtrl.gameObject,
				                                              game.module.battle.PVP_STATE.PVP_STATE_CHASE,
				                                              targetList, 0, true, 0f);
			}
		}
	}

	/// <summary>
	/// The attackee receives the buff and the attacker is passed as its source. The skill data
	/// comes from the OrcSkillList table by skill_id.
	/// </summary>
	public void ReceivePushCraftAddBuff(game.module.battle.PushCraftAddBuff arg1) {
		int attackeeUUID = arg1.attackee_hero_id;
		int attackerUUID = arg1.attacker_hero_id;
		
		CraftStatusController myCtrl = CraftManager.Instance.heroDataMap.Get(attackeeUUID);
		CraftStatusController transCtrl = CraftManager.Instance.heroDataMap.Get(attackerUUID);
		
		OrcSkillModel skillModel = CTable<int,OrcSkillModel,OrcSkillList>.Find(arg1.skill_id);
		
		switch(arg1.buff_type)
		{
		// Action buffs are skipped on a dead attackee, but passive buffs are added whatever the
		// attackee's state.
		case game.module.battle.PVP_BUFF_TYPE.ACTION:
			if(!(myCtrl.voState is LiveStateDie))
			{
				OrcBuffManager.addActionBuff(
					myCtrl.gameObject,
					transCtrl.gameObject,
					skillModel,
					arg1.skill_level,
					arg1.hurt_val);
			}
			break;
		case game.module.battle.PVP_BUFF_TYPE.PASSIVE:
			OrcBuffManager.addBuff(
				myCtrl.gameObject,
				transCtrl.gameObject,
				skillModel,
				arg1.skill_level,
				arg1.hurt_val
				);
			break;
		}
	}

	/// <summary>
	/// Only HP and SP changes are handled; any other property type is ignored.
	/// </summary>
	public void ReceivePushCraftPropChange(game.module.battle.PushCraftPropChange msg) {
		int uuid = msg.target_hero_id;
		game.module.battle.PVP_PROPERTIES prop_type = msg.prop_type;
		int val = msg.val;
		
		CraftStatusController heroCtrl = CraftManager.Instance.heroDataMap.Get(uuid);
		switch(prop_type)
		{
		case game.module.battle.PVP_PROPERTIES.PVP_PROP_HP:
			int casterUUID = msg.cast_hero_id;
			
			//enemy direction
			CraftStatusController casterCtrl = null;
			// A cast_hero_id of zero or less means no caster, so doChangeHp receives null as the
			// source.
			if(casterUUID > 0 )
			{
				casterCtrl=CraftManager.Instance.heroDataMap.Get (casterUUID);
			}
			
			heroCtrl.doChangeHp (val, msg.is_crit, casterCtrl);
			break;
		case game.module.battle.PVP_PROPERTIES.PVP_PROP_SP:
			heroCtrl.doChangeSp (val,msg.show_tip);
			break;
		}
	}

	/// <summary>
	/// Marks the battle as ended and rebuilds leftHpInfo from scratch.
	/// </summary>
	public void ReceivePushCraftBattleFinish(game.module.battle.PushCraftBattleFinish arg1) {
		CraftManager.Instance.BattleStatus = BattleStatus.END;

		CraftManager.Instance.leftHpInfo = new Map<int, Map<int, CraftHeroStatBean>>();

		// Heroes that are null or have HP of zero or less are left out, so only survivors are
		// recorded.
		foreach(CraftStatusController craftCtrl in CraftManager.Instance.heroDataMap.Values)
		{
			if(craftCtrl == null || craftCtrl.myHp <= 0 ) {
				continue;
			}
			
			int playerId = craftCtrl.PlayerId;
			int heroId   = craftCtrl.heroModel.id;
			int hp  	 = craftCtrl.myHp;
			int maxHp    = craftCtrl.getMaxHp();
			
			// Groups the survivors by player, then by heroModel.id. For example, two live heroes
			// of player 7 end up as two entries under key 7.
			Map<int, CraftHeroStatBean> playerLeftHpInfo = CraftManager.Instance.leftHpInfo.Get(playerId);
			if(playerLeftHpInfo == null)
			{
				playerLeftHpInfo = new Map<int, CraftHeroStatBean>();
				CraftManager.Instance.leftHpInfo.Bind(playerId, playerLeftHpInfo);
			}
			
			playerLeftHpInfo.Bind(heroId, new CraftHeroStatBean(hp, maxHp));
		}

		CraftManager.Instance.pushCraftBattleFinish = arg1;
		// The finish message is stored first, because the result panel opens two seconds later
		// through TimerAction and may read it then.
		SingletonUnity<TimerAction>.Instance.DoAction (2f, WaitTime);
	}
	
	private void WaitTime(){
		UIManager.mInstance.Open (HudType.GodsWarBattleResultPanel, PanelCloseType.None);
	}
}
