/*
 * Drives one hero in PVP as a state machine over idle, click-move, chase, prepare-attack and die,
 * and ticks its attack flows, buffs and per-skill PVP entries each frame. Damage, healing and SP
 * gains are not applied locally: when the master object is involved, decreaseHp, addHp and
 * changeSp send property changes through PvpNet. Pushed changes come back through doChangeHp and
 * doChangeSp, which update myHp, mySp and the HUD. Awake builds the state map, InitFirst builds
 * the skills, and server pushes drive transferState, updateMoveInfo and doDie.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using game.module.battle;


public class PlayerStatusController : VoStatusControll
{
	public Vector3 moveTargetPosition { get; set; }

	public bool isMoving { get; set; }

	/// <summary>
	/// Target id for property-change messages and the key for this hero's HP and SP bars on the
	/// HUD.
	/// </summary>
	public int PlayerId { get; set; }

	/// <summary>
	/// Same order as skills, since InitFirst adds to both together; ticked in Update and its
	/// cooldown is reset when the local player casts.
	/// </summary>
	public List<PvpHeroSkillBase> pvp_skill_list { get; set; }
	
	public PVP_SIDE MyPvpSide { get; set; }

	/// <summary>
	/// One instance per state is created here and reused by every later transferState lookup, so
	/// targets set on chase or prepare-attack persist between uses.
	/// </summary>
	public override void initStates()
	{
		stateMap = new Dictionary<VO_STATE, VisibleObjectState> ();
		stateMap.Add (VO_STATE.IDLE, new PvpStateIdle (gameObject));
		stateMap.Add (VO_STATE.CLICK_MOVE, new PvpStateClickMove (gameObject));
		stateMap.Add (VO_STATE.CHASING, new PvpStateChase (gameObject));
		stateMap.Add (VO_STATE.PREPARE_ATTACK, new PvpStatePrepareAttack (gameObject));
		stateMap.Add (VO_STATE.DIE, new PvpStateDie(gameObject));
	}

	/// <summary>
	/// Built in Awake so the map exists before any transferState lookup.
	/// </summary>
	private void Awake()
	{
		initStates ();
	}

	/// <summary>
	/// Builds skills from the hero model's '-'-separated id list, with the slot count set by
	/// quality: 3 or more gives 4, 1 or 2 gives 3, anything lower gives 2. For example quality 2
	/// with ids "101-102-103-104" keeps the first three that build.
	/// </summary>
	public void InitFirst ()
	{
		_damageManager = new VoDamageManager ();
		int skill_num = 4;
		int qualityType = heroCore.mQuality;
		if(qualityType >= 3)
		{
			skill_num = 4;
		}
		else if(qualityType >= 1)
		{
			skill_num = 3;
		}
		else
		{
			skill_num = 2;
		}
		pvp_skill_list = new List<PvpHeroSkillBase>();
		skills = new List<HeroSkillBase>();
		skillMap = new Dictionary<int, HeroSkillBase>();
		string skill_str = heroModel.skill_list;
		string[] skill_str_list = skill_str.Split(new char[]{'-'});
		int index = 0;
		foreach (var pre in skill_str_list)
		{
			// index counts only kept skills, so an id whose table entry has id 0 or whose skill
			// fails to build is skipped and the next id takes that slot.
			if(index >= skill_num) break;
			int skill_id = int.Parse(pre);
			OrcSkillModel model = CTable<int,OrcSkillModel,OrcSkillList>.Find (skill_id);
			if(model.id == 0) continue;

			HeroSkillBase newSkill = OrcSkillManager.initSkillByModel(gameObject, heroModel, model, raceType);
			if(newSkill == null) continue;

			// The level is read from heroCore.skillList at the slot index, not at the id's
			// position in the string.
			newSkill._skillLevel = heroCore.skillList[index].level; //初始化技能等级
			PvpHeroSkillBase pvp_skill_base = new PvpHeroSkillBase(this, model, heroCore.skillList[index].level, index);

			preloadSkillFxs(model);

			skills.Add(newSkill);
			skillMap.Add(skill_id, newSkill);
			pvp_skill_list.Add(pvp_skill_base);

			index ++;
		}
	}

	void Start ()
	{
		if(voState != null) //初始化英雄的初始状态
		{
			voState.enter();
		}

		// Heroes of quality 6 or more get every passive buff in the '-'-separated passive list,
		// all at the level of skillList[4].
		int qualityType = heroCore.mQuality;
		if(qualityType >= 6)
		{
			int skill_level = heroCore.skillList[4].level;
			//初始化英雄的被动技能
			string[] str = heroModel.passive_skill.Split(new char[]{'-'});
			foreach(var pre in str)
			{
				int buff_id = int.Parse(pre);
				initPassiveBuff(buff_id, skill_level); //初始化被动技能
			}
		}
	}

	void Update ()
	{
		// Nothing ticks once the PVP battle has ended.
		if(SingletonUnity<PvpManager>.Instance.BattleStatus == BattleStatus.END)
		{
			return;
		}
		if(voState != null)
		{
			voState.update(Time.deltaTime);
		}
		// Walks backwards so RemoveAt does not skip the next element; finished or interrupted
		// flows are dropped without another update.
		for(int i = attackFlowList.Count - 1; i >= 0;i --)
		{
			FarAttackFlow thisflow = attackFlowList[i];
			if(thisflow.mFlowStatus == AttackFlowStatus.FINISH || thisflow.mFlowStatus == AttackFlowStatus.INTERRUPT)
			{
				attackFlowList.RemoveAt(i);
				continue;
			}
			thisflow.update();
		}
		//计算BUFF
		for(int i = buffList.Count - 1; i >= 0;i --)
		{
			OrcBuffBase thisBuff = buffList[i];
			// A buff that reports finished is exited and removed in the same frame, so it never
			// updates again.
			if(thisBuff.isFinish)
			{
				thisBuff.exit();
				buffList.RemoveAt(i);
				continue;
			}
			thisBuff.update();
		}
		// Long buffs are never removed here; each ticks every frame.
		foreach(var buff in longBuffMap.Values)
		{
			buff.update();
		}
		if(pvp_skill_list != null)
		{
			foreach(var skill in pvp_skill_list)
			{
				skill.update();
			}
		}
	}

	public override void decreaseHp (int hurtVal, GameObject attackerGo, bool isCrit = false)
	{
		if(newGuideProtect) //新手引导英雄无敌
		{
			return;
		}

		// Set when any property buff has an attack-speed entry (type 3) below 1; later triggers
		// skill 40002's effect with the attacker.
		bool speedDown = false;
		//计算buff
		foreach(var buff in buffList)
		{
			// Buffs run in list order, each rewriting hurtVal, so reflection from a BeatBackBuff
			// uses the value left by buffs earlier in the list.
			if(buff is ImmunityDamageBuff)
			{
				ImmunityDamageBuff curImmunityDamageBuff = (ImmunityDamageBuff)buff;
				hurtVal = curImmunityDamageBuff.doAction(hurtVal);
			}
			else if(buff is AbsorbDamageAndHealBuff)
			{
				AbsorbDamageAndHealBuff curBuff = (AbsorbDamageAndHealBuff)buff;
				hurtVal = curBuff.doAbsorb(hurtVal);
			}
			else if(buff is AbsorbDamageAndHurtBuff)
			{
				AbsorbDamageAndHurtBuff curAbsorbDamageAndHurtBuff = (AbsorbDamageAndHurtBuff)buff;
				hurtVal = curAbsorbDamageAndHurtBuff.doAbsorb(hurtVal);
			}
			else if(buff is ReduceDamageBuff)
			{
				ReduceDamageBuff curReduceDamageBuff = (ReduceDamageBuff)buff;
				hurtVal = curReduceDamageBuff.doReduceHurt(hurtVal);
			}
			else if(buff is PropertyBuff)
			{
				List<AttributeBuffBean> thisPropertyBuff = ((PropertyBuff)buff).getBuff();
				foreach(AttributeBuffBean thisAttributeBuffBean in thisPropertyBuff)
				{
					if(thisAttributeBuffBean.propertyType == 3 && thisAttributeBuffBean.value < 1) //攻击速度减慢
					{
						speedDown = true;
						break;
					}
				}
			}
			if(buff is BeatBackBuff)
			{
				BeatBackBuff curBuff = (BeatBackBuff)buff;
				// Reflected damage is the rate times the current hurtVal, truncated; for example
				// rate 0.2 on 57 gives 11. It is sent only when positive and the attacker has a
				// VoStatusControll.
				int backVal = (int)(curBuff.getBeatBackRate() * hurtVal);
				if(attackerGo != null && attackerGo.GetComponent<VoStatusControll>() != null && backVal > 0)
				{
					attackerGo.GetComponent<VoStatusControll>().decreaseHp(backVal, gameObject);
				}
			}
		}

		
		// Buffs and reflection still run on a dead hero, but nothing below runs when it is in a
		// LiveStateDie state or the damage was fully absorbed.
		if(voState is LiveStateDie || hurtVal <= 0)
		{
			return;
		}

		// Damage is summed per attacker uuid in PvpManager.hurtStat, with a new entry on the
		// attacker's first hit.
		if(attackerGo != null) //战报处理
		{
			int attackerId = attackerGo.GetComponent<VoStatusControll>().uuid;
			if(!SingletonUnity<PvpManager>.Instance.hurtStat.ContainsKey(attackerId))
			{
				SingletonUnity<PvpManager>.Instance.hurtStat.Add(attackerId, hurtVal);
			}
			else
			{
				SingletonUnity<PvpManager>.Instance.hurtStat[attackerId] += hurtVal;
			}
		}


		// Only the client whose master object dealt the hit reports the loss, as a negative HP
		// delta; myHp itself changes only in doChangeHp.
		if(attackerGo == SingletonUnity<PvpManager>.Instance.masterGo)
		{
			Singleton<PvpNet>.Instance.sendPropChange(
				PlayerId, -hurtVal, 
				PVP_PROPERTIES.PVP_PROP_HP, 
				isCrit,
				(attackerGo.GetComponent<PlayerStatusController>()).PlayerId);
		}
	
		// The value is truncated to int, and addHp ignores amounts that are not positive.
		foreach(var skillPassive in buffSkillList)
		{
			if(skillPassive.type == 8)  //受击回复
			{
				int healHp = (int) skillPassive.value;
				addHp(healHp);
			}
		}

		// 白群教主特殊处理
		if(heroModel.id == 3008)
		{
			// The rate grows as HP falls: 2.3 minus 1.1 times the HP fraction, so full HP gives
			// 1.2 and half HP gives 1.75. myHp has not been reduced by this hit yet.
			float speed_up_rate = 2.3f - 1.1f*myHp/getMaxHp();
			// The speed long buff is created on the first hit; later hits only update its rate.
			if(!longBuffMap.ContainsKey(LONG_BUFF_TYPE.SPEED))
			{
				longBuffMap.Add(LONG_BUFF_TYPE.SPEED, new LongBuffSpeed(gameObject));
			}
			LongBuffSpeed curlbs = (LongBuffSpeed)longBuffMap[LONG_BUFF_TYPE.SPEED];
			curlbs.setSpeedUpRate(speed_up_rate);
		}

		if(speedDown == true && attackerGo != null)
		{
			
			OrcSkillModel model = CTable<int,OrcSkillModel,OrcSkillList>.Find (40002);
			OrcBuffManager.afterSkillFx(attackerGo, gameObject, model , 200);
		}


		int maxHp = getMaxHp();
		int heroId = heroModel.id;
		HeroModel positionModel = CTable<int, HeroModel, HeroList>.Find (heroId);
		float position_rate = 1;
		// Position scales the SP gained from damage: 2 gives 0.85, 3 gives 0.8, and 1 or any other
		// value keeps 1.
		switch(positionModel.position)
		{
			case 1:
			position_rate = 1;
			break;
			case 2:
			position_rate = .85f;
			break;
			case 3:
			position_rate = .8f;
			break;
		}
		// SP gained is per-mille of max HP lost; for example 150 damage on 1000 max HP at position
		// 2 gives (int)(127.5/1000*1000) = 127.
		int changeValue = (int)((hurtVal*position_rate)/maxHp * 1000);
		changeSp(changeValue);
		// When this hero is the master object, each other living object of its race also gets a
		// share of that SP, set by the team count: 35% for three or fewer, 25% for four, 15% for
		// five and zero above five. For example 127 at 35% sends 44.
		if(gameObject == SingletonUnity<PvpManager>.Instance.masterGo)
		{
			HashSet<GameObject> teamList = Singleton<PvpDataManager>.Instance.livingObjs.Get(raceType);
			float rate = 0;
			if(teamList.Count <= 3)
			{
				rate = 0.35f;
			}
			else if(teamList.Count == 4)
			{
				rate = 0.25f;
			}
			else if(teamList.Count == 5)
			{
				rate = 0.15f;
			}
			foreach(var pre in teamList)
			{
				if(pre == null || pre == gameObject)
				{
					continue;
				}
				PlayerStatusController tempctrl = pre.GetComponent<PlayerStatusController>();
				if(tempctrl != null)
				{
					Singleton<PvpNet>.Instance.sendPropChange(tempctrl.PlayerId, (int)(changeValue*rate), PVP_PROPERTIES.PVP_PROP_SP, false, 0);
				}
			}
		}


	}

	/// <summary>
	/// Only the master object's client reports the heal; HP changes when the push reaches
	/// doChangeHp.
	/// </summary>
	public override void addHp (int hpVal)
	{
		if(hpVal <= 0) return;
		if(gameObject == SingletonUnity<PvpManager>.Instance.masterGo)
		{
			Singleton<PvpNet>.Instance.sendPropChange(
				PlayerId, hpVal, 
				PVP_PROPERTIES.PVP_PROP_HP, 
				false, 0);
		}
	}

	/// <summary>
	/// Only the master object's client reports; the value is clamped when the push reaches
	/// doChangeSp.
	/// </summary>
	public override void changeSp (int changeValue)
	{
		if(gameObject == SingletonUnity<PvpManager>.Instance.masterGo)
		{
			Singleton<PvpNet>.Instance.sendPropChange(
				PlayerId, changeValue, 
				PVP_PROPERTIES.PVP_PROP_SP, 
				false, 0);
		}
	}

	public override void createHpBar ()//PVP中不显示血条
	{
	}

	/// <summary>
	/// Applies a pushed HP delta. A gain is clamped to max HP, but a loss has no floor here. It
	/// then shows a floating number, in crit style only for damage, and refreshes this player's HUD
	/// bar.
	/// </summary>
	public void doChangeHp (int val, bool isCrit)
	{
		myHp += val;
		Debug.Log("------------------------------currentHp:"+myHp+",change="+val+";maxHp="+getMaxHp());
		if(val > 0)
		{
			int maxHp = getMaxHp();
			if(myHp > maxHp)
			{
				myHp = maxHp;
			}
			UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(val, transform.position, true);
		}
		else
		{
			if(isCrit == false)
			{
				UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(val, transform.position, false);
			}
			else
			{
				UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiCrit(val, transform.position, false);
			}
		}

		UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).changeHp(PlayerId, myHp, getMaxHp());
	}

	/// <summary>
	/// Switches to the die state and starts the knockback; skill buttons are disabled only when
	/// this hero is the local player's.
	/// </summary>
	public void doDie ()
	{
		transferState(VO_STATE.DIE);
		StartCoroutine(DieBeatBack(gameObject));
		if(PlayerId == NetData.mPlayerData.mID)
		{
			UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).disableSkills();
		}
	}
	
	//特殊处理弓箭射线到场景再结束效果
	IEnumerator DieBeatBack (GameObject go)
	{
		// Only raceType 1 is knocked back, away from the master object, with the ray cast from 0.2
		// height. An obstacle closer than the default 2.5 shortens the distance to the hit
		// distance minus 0.5, floored at 0, so a hit at 1.8 gives 1.3.
		if(raceType == 1)
		{
			Vector3 rayOrigin = new Vector3(go.transform.position.x, 0.2f, go.transform.position.z);
			Vector3 rayDirection = go.transform.position - SingletonUnity<PvpManager>.Instance.masterGo.transform.position;
			Ray ray = new Ray(rayOrigin, rayDirection);
			float beatBackDistance = 2.5f;
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 5f))
			{
				Vector3 hitPoint = hit.point;
				float rayDistance = Vector3.Distance(hitPoint, rayOrigin);
				if(rayDistance < beatBackDistance)
				{
					rayDistance -= 0.5f;
					rayDistance = rayDistance < 0 ? 0 : rayDistance;
					beatBackDistance = rayDistance;
				}
			}
			Vector3 endPosition = rayOrigin + beatBackDistance*rayDirection.normalized;
			endPosition.y = 0;
			// Moves at four times the hero's move speed per second until within 0.1 of the end
			// point, which was set to ground level above.
			while(Vector3.Distance(endPosition, go.transform.position) > 0.1)
			{
				float moveSpeed = heroModel.move_speed;
				go.transform.position = Vector3.MoveTowards(go.transform.position, endPosition, Time.deltaTime * moveSpeed * 4);
				yield return null;
			}
		}
	}

	/// <summary>
	/// SP is clamped to 0..1000, so 950 plus 127 gives 1000; the tip shows the requested change,
	/// not the clamped amount.
	/// </summary>
	public void doChangeSp (int changeValue, bool isShowTip)
	{
		mySp += changeValue;
		if(mySp > 1000)
		{
			mySp = 1000;
		}
		else if(mySp < 0)
		{
			mySp = 0;
		}
		PvpUiMain tempProgressBar = UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel);
		if(isShowTip)
		{
			tempProgressBar.showUiEnergy(changeValue, transform.position);
		}
		tempProgressBar.changeSp(PlayerId, mySp, 1000);

	}

	/// <summary>
	/// Exits the current state, interrupts every pending attack flow and exits every buff before
	/// the lists are cleared.
	/// </summary>
	void OnDestroy ()
	{
		Debug.Log("hero destory,id="+heroModel.id);
		voState.exit();
		stateMap.Clear();
		if(pvp_skill_list != null)
		{
			pvp_skill_list.Clear();
		}
		for(int i = attackFlowList.Count - 1; i >= 0;i --)
		{
			FarAttackFlow thisflow = attackFlowList[i];
			thisflow.switchStatus(AttackFlowStatus.INTERRUPT);
		}
		attackFlowList.Clear();
		
		for(int i = buffList.Count - 1; i >= 0;i --)
		{
			OrcBuffBase thisBuff = buffList[i];
			thisBuff.exit();
		}
		buffList.Clear();
		buffSkillList.Clear();
	}

	/// <summary>
	/// A stop update only clears isMoving and leaves the current state. A move update retargets
	/// click-move in place, switching into it first if needed, with y fixed at 0.
	/// </summary>
	public void updateMoveInfo (bool isMove, float target_x, float target_z)
	{
		isMoving = isMove;
		if(isMoving)
		{
			if(voState is PvpStateClickMove)
			{
				(voState as PvpStateClickMove).EndPosition = new Vector3(target_x, 0, target_z);
			}
			else
			{
				transferState(VO_STATE.CLICK_MOVE);
				(voState as PvpStateClickMove).EndPosition = new Vector3(target_x, 0, target_z);
			}
		}
	}

	/// <summary>
	/// Exits the current state and enters the new one before voState is reassigned; the key must be
	/// one of the five added in initStates.
	/// </summary>
	public VisibleObjectState transferState (VO_STATE newState_enum)
	{
		VisibleObjectState newState = stateMap[newState_enum];
		Debug.Log("pvp obj transfer state,id="+heroModel.id+";old state="+voState+";newState="+newState);

		voState.exit();

		if(newState != null)
		{
			newState.enter();
		}

		voState = newState;
		return voState;
	}

	/// <summary>
	/// Performs the same exit-then-enter switch on a state built by the caller, such as a skilling
	/// state made for each cast.
	/// </summary>
	public VisibleObjectState transferState(VisibleObjectState newState)
	{
		Debug.Log("pvp obj transfer state,id="+heroModel.id+";old state="+voState+";newState="+newState);

		voState.exit();

		newState.enter();

		voState = newState;
		
		return voState;

	}

	/// <summary>
	/// Sets the target on the shared prepare-attack or chase instance before switching; any other
	/// state makes no transition and returns null.
	/// </summary>
	public VisibleObjectState transferState (VO_STATE newState, GameObject targetHero)
	{
		switch(newState)
		{
		case VO_STATE.PREPARE_ATTACK:
			PvpStatePrepareAttack newPrepareAttack = (PvpStatePrepareAttack)stateMap[newState];
			newPrepareAttack.setAttackee(targetHero);
			return transferState(newPrepareAttack);
		case VO_STATE.CHASING:
			PvpStateChase newChaseState = (PvpStateChase)stateMap[newState];
			newChaseState.ChaseTarget = targetHero;
			return transferState(newChaseState);
		}
		return null;
	}

	public float getAttackDistance() {
		float attackDistance = heroModel.attack_distance;
		return attackDistance;
	}

}
