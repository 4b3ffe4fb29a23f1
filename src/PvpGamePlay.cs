/*
 * Handles pushed PVP messages by looking up player ids in PvpDataManager.pvpPlayerMap and
 * forwarding the work to each hero's PlayerStatusController. The messages cover movement, chase
 * and state switches, HP and SP changes, rebirth, score and buffs. Every id in a message must
 * already be in the map, because the dictionary indexer throws on a missing key.
 */
using game.module.battle;
using UnityEngine;



public class PvpGamePlay : Singleton<PvpGamePlay>
{

	public PvpGamePlay ()
	{
	}

	public void receivePlayerPositionUpdate(PushUpdatePlayerPosition msg)
	{
		int player_id = msg.player_id;

		bool is_move = msg.is_move;
		PvpPlayerBean pvpPlayer = Singleton<PvpDataManager>.Instance.pvpPlayerMap[player_id];
		// The push carries only target x and z; updateMoveInfo moves the hero at ground level or
		// just records a stop.
		pvpPlayer.heroGo.GetComponent<PlayerStatusController>().updateMoveInfo(is_move, msg.target_x, msg.target_z);
	}

	public void receivePushPvpChase(PushPvpChase msg)
	{
		int own_player_id = msg.own_player_id;

		int target_player_id = msg.target_player_id;
		PvpPlayerBean OwnerBean = Singleton<PvpDataManager>.Instance.pvpPlayerMap[own_player_id];
		PvpPlayerBean TargetBean = Singleton<PvpDataManager>.Instance.pvpPlayerMap[target_player_id];
		OwnerBean.heroGo.GetComponent<PlayerStatusController>().transferState(VO_STATE.CHASING, TargetBean.heroGo);
	}

	public void receivePushPvpSwitchState(PushPvpSwitchState msg)
	{
		int own_player_id = msg.own_player_id;

		int target_player_id = msg.target_player_id;

		PVP_STATE newState = msg.newState;

		PvpPlayerBean OwnerBean = Singleton<PvpDataManager>.Instance.pvpPlayerMap[own_player_id];
		switch(newState)
		{
		// The target id is looked up only for states that use it, so idle and die pushes do not
		// need a valid target.
		case PVP_STATE.PVP_STATE_PREPARE_ATTACK:
			PvpPlayerBean TargetBean_1 = Singleton<PvpDataManager>.Instance.pvpPlayerMap[target_player_id];
			OwnerBean.heroGo.GetComponent<PlayerStatusController>().transferState(VO_STATE.PREPARE_ATTACK, TargetBean_1.heroGo);
			break;
		// The cast uses the skill at the pushed slot index and a new skilling state made for this
		// cast; only the local player's slot cooldown is restarted.
		case PVP_STATE.PVP_STATE_CAST_SKILL:
			PvpPlayerBean TargetBean_2 = Singleton<PvpDataManager>.Instance.pvpPlayerMap[target_player_id];
			int skill_index = msg.skill_index;

			PlayerStatusController ownerCtrl = OwnerBean.heroGo.GetComponent<PlayerStatusController>();
			HeroSkillBase skillBase = ownerCtrl.skills[skill_index];

			ownerCtrl.transferState(new PvpStateSkilling(OwnerBean.heroGo, TargetBean_2.heroGo, skillBase, skill_index));
			// Resets PvpManager's next skill index to 0 after every cast.
			castSkillParse(ownerCtrl, skill_index);

			if(own_player_id == NetData.mPlayerData.mID)
			{
				ownerCtrl.pvp_skill_list[skill_index].resetCdTime();
			}
			break;
		case PVP_STATE.PVP_STATE_IDLE:
			OwnerBean.heroGo.GetComponent<PlayerStatusController>().transferState(VO_STATE.IDLE);
			break;
		// Death goes through doDie, so the knockback and the local skill lock happen too.
		case PVP_STATE.PVP_STATE_DIE:
			OwnerBean.heroGo.GetComponent<PlayerStatusController>().doDie();
			break;
		}

		// Cleared after every switch message, whether or not the switch handled its state.
		SingletonUnity<PvpManager>.Instance.IsSendSwitchState = false;
	}

	public void receivePushPushPvpPropChange(PushPvpPropChange msg)
	{
		int player_id = msg.player_id;

		PVP_PROPERTIES type = msg.prop_type;

		int val = msg.val;

		PvpPlayerBean OwnerBean = Singleton<PvpDataManager>.Instance.pvpPlayerMap[player_id];
		// Only HP and SP deltas are applied; other property types are ignored.
		switch(type)
		{
			case PVP_PROPERTIES.PVP_PROP_HP:
			OwnerBean.heroGo.GetComponent<PlayerStatusController>().doChangeHp(val, msg.is_crit);
			break;
			case PVP_PROPERTIES.PVP_PROP_SP:
			OwnerBean.heroGo.GetComponent<PlayerStatusController>().doChangeSp(val, msg.show_tip);
			break;
		}
	}
	public void receivePushHeroReborn (PushHeroReborn msg)
	{
		BeanPvpPlayerMoveInfo positionInfo = msg.position_info;

		int id = positionInfo.player_id;
		PvpPlayerBean OwnerBean = Singleton<PvpDataManager>.Instance.pvpPlayerMap[id];

		//显示复活界面
		UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).ShowReviveInfo(id);
		UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).enableGo(id, positionInfo.hp, positionInfo.sp);

		// For the local player, cd_time_label is hidden and the SceneGray effect on the main
		// camera is turned off.
		if(id == NetData.mPlayerData.mID)
		{
			UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).cd_time_label.gameObject.SetActive(false);
			Camera.main.GetComponent<SceneGray>().enabled = false;
		}
		
		GameObject curHeroGo = OwnerBean.heroGo;
		
		PlayerStatusController heroCtrl = curHeroGo.GetComponent<PlayerStatusController>();
		// The die flag is cleared and the move animation played before the switch to idle, so the
		// corpse pose does not remain.
		heroCtrl.GetComponent<Animator>().SetBool(ActionUtil.ACTION_DIE, false);
		heroCtrl.GetComponent<Animator>().Play(ActionUtil.ACTION_MOVE);
		heroCtrl.transferState(VO_STATE.IDLE);
		// HP and SP are set directly from the push, not through doChangeHp or doChangeSp, so they
		// are not clamped and show no floating number.
		heroCtrl.myHp = positionInfo.hp;
		heroCtrl.mySp = positionInfo.sp;
		curHeroGo.transform.position = new Vector3(positionInfo.start_position[0], 0, positionInfo.start_position[1]);

	}

	public void receivePushScoreChange (PushScoreChange msg)
	{
		UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).refreshScore(msg);
	}

	private void castSkillParse(PlayerStatusController targetCtrl, int skillIndex)
	{
		SingletonUnity<PvpManager>.Instance.NextSkillIndex = 0;
	}

	/// <summary>
	/// Looks up both players and the skill entry; action buffs are skipped when the target is
	/// already dead, while passive buffs are added regardless.
	/// </summary>
	public void receivePushAddBuff (PushAddBuff msg)
	{
		PvpPlayerBean attackeer = Singleton<PvpDataManager>.Instance.pvpPlayerMap[msg.attackee_id];
		PvpPlayerBean attacker = Singleton<PvpDataManager>.Instance.pvpPlayerMap[msg.attacker_id];
		OrcSkillModel skill = CTable<int,OrcSkillModel,OrcSkillList>.Find (msg.skill_id);
		switch(msg.buff_type)
		{
		case PVP_BUFF_TYPE.ACTION:
			VoStatusControll ctrl = attackeer.heroGo.GetComponent<VoStatusControll>();
			if(ctrl.voState is LiveStateDie)
			{
				return;
			}
			OrcBuffManager.addActionBuff(attackeer.heroGo, attacker.heroGo, skill, msg.skill_level, msg.hurt_val);
			break;
		case PVP_BUFF_TYPE.PASSIVE:
			OrcBuffManager.addBuff(attackeer.heroGo, attacker.heroGo, skill, msg.skill_level, msg.hurt_val);
			break;
		}
	}
}
