/*
 * Drives one battle unit in Unity. Awake builds a state machine. Start loads skills, skill levels
 * and passive buffs, from a monster table row when monsterModel.id is above zero and from hero
 * core data otherwise. Each frame then advances the current state, ranged attack flows, timed
 * buffs, long-lived buffs, the floating hp bar and every skill. Damage enters through decreaseHp,
 * which filters it through buffList, records it in the battle manager's hurt statistics and a
 * shared hp log, converts it into sp for this unit and its allies, and handles death. Max hp, cd
 * rate, damage rate and move speed are recomputed on each call from buffList, buffSkillList and
 * longBuffMap, which other units' passive skills also append to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VoStatusControll : MonoBehaviour {

	/// <summary>
	/// Step the trailing delta slider drops per frame in Update until it reaches the current hp
	/// fraction; it is applied per frame, not scaled by time, so the drain speed follows the frame
	/// rate.
	/// </summary>
	private float mDeltaFillAmountSpeed = 0.01f;
	public GameObject lowHpTipObj;
	/// <summary>
	/// Set by lowHpAlert and cleared by lowHpCheck, so the tip is hidden only after it was shown.
	/// </summary>
	private bool is_low_hp;
	/// <summary>
	/// Created on first damage by createHpBar, then reused and only toggled active; destroyed on
	/// death or in OnDestroy.
	/// </summary>
	private GameObject _hpBar;
	//被动技能
	public HeroSkillBase passiveSkill;
	/// <summary>
	/// Time the hp bar stays visible once the delta bar has caught up; reset to 1 by each
	/// createHpBar and counted down in Update only while hp is above 20 percent.
	/// </summary>
	private float hpBarLastTime = 1;
	/// <summary>
	/// Update removes flows once they report FINISH or INTERRUPT; interruptFarAttack and OnDestroy
	/// only switch their status.
	/// </summary>
	public List<FarAttackFlow> attackFlowList = new List<FarAttackFlow>();//非ai驱动起效
	//所有buff
	public List<OrcBuffBase> buffList = new List<OrcBuffBase>();
	//buff技能效果组 计算摧毁时的buff效果
	public List<Buff4Skill> buffSkillList = new List<Buff4Skill>();
	/// <summary>
	/// Holds at most one buff per type; Update ticks every entry, nothing here removes one, and the
	/// SPEED entry feeds getSkillCdRate.
	/// </summary>
	public Dictionary<LONG_BUFF_TYPE, LongBuffBase> longBuffMap = new Dictionary<LONG_BUFF_TYPE, LongBuffBase>();

	/// <summary>
	/// Start enters it, Update ticks it with the frame delta, and death replaces it through
	/// transferState with a LiveStateDie, which decreaseHp and initPassiveBuff test for.
	/// </summary>
	public VisibleObjectState voState{get;set;}
	public VisibleObjectState voStatePrev{get;set;}
	/// <summary>
	/// Filled by initStates during Awake and cleared in OnDestroy.
	/// </summary>
	public Dictionary<VO_STATE, VisibleObjectState>  stateMap{get;set;}
	public List<HeroSkillBase> skills{get;set;}
	public Dictionary<int, HeroSkillBase> skillMap{get;set;}

	public int raceType{get;set;}//0-my 1-enemy
	public OrcHeroModel heroModel{get;set;}
	public HeroCore heroCore{get;set;}
	public OrcHeroBean heroBean{get;set;}
	public MonsterModel monsterModel{get;set;}
	public int OwnPlayerId{get;set;}

	public int uuid{get;set;}
	/// <summary>
	/// Lowered by decreaseHp and raised by addHp, which caps it at getMaxHp; a killing blow can
	/// leave it below zero.
	/// </summary>
	public int myHp{get;set;}
	/// <summary>
	/// Within this class changed only through changeSp, which floors it at 0 but sets no upper
	/// limit.
	/// </summary>
	public int mySp{get;set;}
	public bool newGuideProtect{get;set;}//新手引导护佑



	public int skillIndex{get;set;}
	public List<int> skillOrders{get;set;}
	public int dropCount{get;set;}
	/// <summary>
	/// Built in Start; the damage, speed and cd getters delegate to it, so they can only be used
	/// after Start has run.
	/// </summary>
	protected VoDamageManager _damageManager;
	

	//For monsters 
	public int initSkillCount = 0;

	/// <summary>
	/// Virtual, so a subclass may register other states. The move-back state captures the unit's
	/// position at Awake with y forced to 0, so it returns to that spot and not to any later
	/// position.
	/// </summary>
	public virtual void initStates() {
		stateMap = new Dictionary<VO_STATE, VisibleObjectState>();
		stateMap.Add(VO_STATE.IDLE, new LiveStateIdle(gameObject));
		stateMap.Add(VO_STATE.PATHING, new LiveStatePathing(gameObject));
		stateMap.Add(VO_STATE.PREPARE_ATTACK, new LiveStatePrepareAttack(gameObject));
		stateMap.Add(VO_STATE.ATTACK, new LiveStateAttack(gameObject));
		LiveStateMoveBack moveBackState = new LiveStateMoveBack(gameObject,
			new Vector3(gameObject.transform.position.x, 0
			                           , gameObject.transform.position.z)
			);
		stateMap.Add(VO_STATE.MOVE_TO_BORN, moveBackState);
	}

	/// <summary>
	/// Runs before any Start, so stateMap exists before voState is entered.
	/// </summary>
	private void Awake() {
		initStates();
	}
	
	private void Start() {
		// If voState is still null at this point, no state is entered here.
		if(voState != null) {
			voState.enter();
		}

		// Every clip loops except Attack01 and Dead, which play once; both clips must exist on the
		// Animation component.
		if(gameObject.animation != null) {
			gameObject.animation.wrapMode = WrapMode.Loop;
			gameObject.animation["Attack01"].wrapMode = WrapMode.Once;
			gameObject.animation["Dead"].wrapMode = WrapMode.Once;
		}

		_damageManager = new VoDamageManager();
		// The animator speed is the inverse of the cd rate; a rate of 0.8 plays animations 1.25
		// times faster.
		float cdRate = getSkillCdRate();
		gameObject.GetComponent<Animator>().speed = 1 / cdRate;
		
		//初始化技能
		//根据品质确定技能数量
		int count = 5;
		// Monsters keep the limit of five skills, while heroes get 4, 3 or 2 by quality below.
		// Monsters also read a dash-separated level for each skill, matched to skilllist by
		// position.
		string skillList = string.Empty;
		string[] skillLvs = new string[0];
		// A monster id above zero selects the monster path; otherwise the unit is handled as a
		// hero, and heroCore is looked up by hero model id if it was not supplied.
		if(monsterModel.id > 0) {
			skillList = monsterModel.skilllist;
			skillLvs = monsterModel.skilllv.Split (new char[]{ '-' });
		} else {
			if(heroCore == null) {
				heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroModel.id);
			}
			
			// Quality 3 or more gives 4 skills, 1 to 2 gives 3, and anything lower gives 2;
			// quality 2 tries only the first three ids of skill_list.
			int qua = heroCore.mQuality;
			//技能数由品质确定
			if(qua >= 3)
				count = 4;
			else if(qua >= 1)
				count = 3;
			else
				count = 2;
			
			skillList = heroModel.skill_list;
		}
		
		skills = new List<HeroSkillBase>();
		skillMap = new Dictionary<int, HeroSkillBase> ();
		// Ids are dash-separated, and int.Parse throws on an empty or non-numeric entry.
		string[] temp = skillList.Split(new char[]{ '-' });
		// i counts list entries tried; k is the entry's position in the list. Levels are indexed
		// by k, so skipped ids do not shift the level lookup, and skilllv or heroCore.skillList
		// must have an entry for every tried position.
		int i = 0;
		int k = 0;
		foreach(string sid in temp) {
			if(i >= count)
				break;
			
			k = i ++;
			int id = int.Parse (sid);
			OrcSkillModel skillModel = CTable<int, OrcSkillModel, OrcSkillList>.Find(id);
			// A model with id 0 is skipped, but it has already used up one of the count slots
			// because i was advanced first.
			if(skillModel.id == 0)
				continue;
			
			//初始化技能
			HeroSkillBase skill = OrcSkillManager.initSkillByModel(this.gameObject, heroModel, skillModel, raceType);
			// A null skill is skipped the same way, after also consuming a slot.
			if(skill == null) {
				continue;
			}
			// With skilllv "2-5-1", the skill at the second list position gets level 5 even when
			// the first id was skipped.
			if(monsterModel.id > 0) {
				skill._skillLevel = int.Parse (skillLvs[k]);
			} else {
				skill._skillLevel = heroCore.skillList[k].level;
			}
			

			// Only skills with ui_show 1 are registered with the battle manager, into the player
			// or enemy UI list by raceType; other raceType values register nothing.
			if(skillModel.ui_show == 1) {
				if(raceType == 0) {
					OrcBattleManager.Instance.uiSkillList.Add(new HeroAndSkill(gameObject, skill));
				} else if(raceType == 1) {
					OrcBattleManager.Instance.enemyUiSkills.Add(new HeroAndSkill(gameObject, skill));
				}
			}
			preloadSkillFxs(skillModel);
			
			skills.Add(skill);
			// Dictionary.Add throws if the same id appears twice in the list, so the list must not
			// repeat ids.
			skillMap.Add(id, skill);
		}
		
		// Only heroes of quality 6 or more get passives. Every passive id shares the level of the
		// fifth entry of heroCore.skillList, so that entry must exist.
		if(monsterModel.id <= 0) {
			if(heroCore.mQuality >= 6) {
				int passiveLevel = heroCore.skillList[4].level;
				string[] passiveSkillStr = heroModel.passive_skill.Split(new char[]{ '-' });
				foreach(string pStr in passiveSkillStr) {
					int skillId = int.Parse (pStr);
					initPassiveBuff(skillId, passiveLevel);
				}
			}
		}
	}
	
	/// <summary>
	/// Builds one Buff4Skill from the passive table row and routes it by target_type. Types 1 and 3
	/// go to this unit, 2 and 4 send a clone to each living, non-dead ally or enemy, and 0 builds
	/// an active skill under the same id into passiveSkill. The value grows linearly with level:
	/// init 0.1 with level_value 0.05 at level 3 gives 0.1 + 2 × 0.05 = 0.2.
	/// </summary>
	protected void initPassiveBuff(int passiveSkillId, int skillLevel) {
		OrcPassiveSkillModel skillModel = CTable<int, OrcPassiveSkillModel, OrcPassiveSkillList>.Find(passiveSkillId);		
		Buff4Skill buff = new Buff4Skill();
		buff.causer_uuid = this.uuid;
		buff.is_percent = skillModel.is_percent > 0 ? true : false;
		buff.type = skillModel.type;
		buff.value = skillModel.init_value + (skillLevel - 1) * skillModel.level_value;
		buff.level = skillLevel;
		
		switch(skillModel.target_type) {
		case 1://自己
			buffSkillList.Add(buff);
			break;
		case 2://本方所有
		{
			// Each target gets its own clone, and this unit receives one as well if it is already
			// in the living set.
			HashSet<GameObject> livedObjs = OrcFindTargetManager.getLivingObjs(raceType);
			foreach(GameObject go in livedObjs) {
				if(go == null)
					continue;
				VoStatusControll status = go.GetComponent<VoStatusControll>();
				if(status.voState is LiveStateDie)
					continue;
				Buff4Skill _buff = buff.clone();
				status.buffSkillList.Add(_buff);
			}
			break;
		}
		case 3://指定对象暂时指自己
			buffSkillList.Add(buff);
			break;
		case 4://地方所有
		{
			// This local shadows the field and holds the opposite side: 0 becomes 1, and any other
			// value becomes 0.
			int raceType = 0;
			if(this.raceType == 0)
				raceType = 1;
			else
				raceType = 0;
			HashSet<GameObject> livedObjs = OrcFindTargetManager.getLivingObjs(raceType);
			if(livedObjs != null) {
				foreach(GameObject go in livedObjs) {
					if(go == null)
						continue;
					VoStatusControll status = go.GetComponent<VoStatusControll>();
					if(status.voState is LiveStateDie)
						continue;
					Buff4Skill _buff = buff.clone();
					status.buffSkillList.Add(_buff);
				}
			}
			break;
		}
		case 0:
		{
			// Case 0 looks the same id up in the active skill table, not the passive one.
			OrcSkillModel skillModel1 = CTable<int, OrcSkillModel, OrcSkillList>.Find(passiveSkillId);
			passiveSkill = OrcSkillManager.initSkillByModel(this.gameObject, heroModel, skillModel1, raceType);
			passiveSkill._skillLevel = skillLevel;
			break;
		}
		default:
			break;
		}
		// For passive type 1 the animator speed is recomputed as in Start, so it picks up the buff
		// just added.
		if(skillModel.type == 1) {
			float cdRate = getSkillCdRate();
			gameObject.GetComponent<Animator>().speed = 1 / cdRate;
		}
	}
	
	//处理 技能需要的预加载
	protected void preloadSkillFxs(OrcSkillModel skillModel) {
		// Each effect field is a '|'-separated list, and an empty string means none. Only one
		// entry per field is loaded: the first, except for move_fx, which uses the second when
		// there are two or more. The returned asset is not kept here.
		if(skillModel.start_fx.Length > 0) {
			string[] fxs = skillModel.start_fx.Split('|');
			Resources.Load(fxs[0]);
		}
		if(skillModel.move_fx.Length > 0) {
			string[] fxs = skillModel.move_fx.Split('|');
			string fx = fxs[0];
			if(fxs.Length >= 2) {
				fx = fxs[1];
			}
			
			Resources.Load(fx);
		}
		if(skillModel.hit_fx.Length > 0) {
			string[] fxs = skillModel.hit_fx.Split('|');
			string fx = fxs[0];
			
			Resources.Load(fx);
		}
		//现在buff特效在目标对象身上固定位置
		if(skillModel.buff_fx.Length > 0) {
			string[] fxs = skillModel.buff_fx.Split('|');
			string fx = fxs[0];
			
			Resources.Load(fx);
		}
	}

	/// <summary>
	/// Exits the current state, drops skills and UI objects, interrupts flows and exits buffs, then
	/// clears the lists. It uses voState and stateMap without null checks.
	/// </summary>
	private void OnDestroy() {
		Debug.Log("hero destory,id=" + heroModel.id);
		voState.exit();
		stateMap.Clear();
		if(skills != null) {
			skills.Clear();
		}
		if(lowHpTipObj != null) {
			Destroy(lowHpTipObj);
		}
		if(_hpBar != null) {
			Destroy(_hpBar);
		}
		for(int i = attackFlowList.Count - 1; i >= 0; i --) {
			FarAttackFlow flow = attackFlowList[i];
			flow.switchStatus(AttackFlowStatus.INTERRUPT);
		}
		attackFlowList.Clear();
		for(int i = buffList.Count - 1; i >= 0; i--) {
			OrcBuffBase buff = buffList[i];
			buff.exit();
		}
		buffList.Clear();
		buffSkillList.Clear();
	}

	/// <summary>
	/// Only marks flows as interrupted; Update removes them on its next pass.
	/// </summary>
	public void interruptFarAttack() {
		for(int i = attackFlowList.Count - 1; i >= 0; i --) {
			FarAttackFlow flow = attackFlowList[i];
			flow.switchStatus(AttackFlowStatus.INTERRUPT);
		}
	}

	/// <summary>
	/// If a bar already exists, it is reshown and its timer reset. Otherwise a bar is instantiated
	/// under the battle panel's hp bar group, placed 2.1 units above the unit in UI camera space,
	/// filled to myHp / getMaxHp and given sprites by the race_my or race_enemy tag.
	/// </summary>
	public virtual void createHpBar() {
		if(_hpBar != null)
		{
			_hpBar.SetActive(true);

			hpBarLastTime = 1;
			return;
		}

		_hpBar = GameObject.Instantiate(Resources.Load("orc/hpBar"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		_hpBar.GetComponent<UIWidget>().depth = 0;
		_hpBar.transform.parent = GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle/HeroHpBarGroup").transform;
		Vector3 pos = UiTools.WorldPositionTo2DCameraPosition(OrcUiManager.Instance.uiCamera, transform.position + Vector3.up * 2.1f);
		_hpBar.transform.position = pos;
		_hpBar.transform.localScale = Vector3.one;
	
		UISprite hpSp = _hpBar.transform.FindChild("HpValue").gameObject.GetComponent<UISprite>();
		UISprite hpDeltaSp = _hpBar.transform.FindChild("HpDeltaValue").gameObject.GetComponent<UISprite>();
		// Multiplying by 1.0f forces float division, so 300 of 1000 hp gives 0.3 instead of
		// integer 0.
		hpSp.fillAmount = myHp / (getMaxHp() * 1.0f);
		hpDeltaSp.fillAmount = hpSp.fillAmount;
		//设置血条图片
		if(gameObject.tag == "race_my") {
			hpSp.spriteName = "green tiao";
			hpDeltaSp.spriteName = "red tiao jianjin";
		} else if(gameObject.tag == "race_enemy") {
			hpSp.spriteName = "red tiao";
			hpDeltaSp.spriteName = "red tiao jianjin";
		}
		_hpBar.SetActive(true);
		hpBarLastTime = 1;
	}

	/// <summary>
	/// The steps run in order. Guide protection returns first, then each buff can shrink hurtVal,
	/// reflect damage or flag isRecoverable, and only after that are dead units and non-positive
	/// damage dropped. The remaining value is logged, applied, turned into sp and shown, and hp at
	/// or below zero starts death handling.
	/// </summary>
	public virtual void decreaseHp(int hurtVal, GameObject attackerGo, bool isCrit = false) {
		//有新手引导护佑
		if(newGuideProtect)
			return;
		bool isRecoverable = false;
		foreach(OrcBuffBase buff in buffList) {
			// Each matching buff receives the value left by the buffs before it, so the order of
			// buffList decides the result.
			if(buff is ImmunityDamageBuff) {
				hurtVal = ((ImmunityDamageBuff)buff).doAction(hurtVal);
			} else if(buff is AbsorbDamageAndHealBuff) {
				hurtVal = ((AbsorbDamageAndHealBuff)buff).doAbsorb(hurtVal);
			} else if(buff is AbsorbDamageAndHurtBuff) {
				hurtVal = ((AbsorbDamageAndHurtBuff)buff).doAbsorb(hurtVal);
			} else if(buff is ReduceDamageBuff) {
				hurtVal = ((ReduceDamageBuff)buff).doReduceHurt(hurtVal);
			} else if(buff is PropertyBuff) {
				List<AttributeBuffBean> beans = ((PropertyBuff)buff).getBuff();
				foreach(AttributeBuffBean bean in beans) {
					// One property bean of type 3 below 1 is enough to flag the hit; the flag
					// later applies skill 40002's effects from the attacker.
					if(bean.propertyType == 3 && bean.value < 1) {
						isRecoverable = true;
						break;
					}
				}
			}

			// Reflection uses hurtVal as reduced so far and recurses into the attacker's
			// decreaseHp: a rate of 0.2 on 150 damage sends 30 back. The attacker names this unit
			// as its attacker, so two reflecting units bounce smaller truncated amounts until one
			// reaches 0.
			if(buff is BeatBackBuff) {
				BeatBackBuff beatBackBuff = (BeatBackBuff)buff;
				int val = (int)(beatBackBuff.getBeatBackRate() * hurtVal);
				if(attackerGo != null && attackerGo.GetComponent<VoStatusControll>() != null && val > 0) {
					attackerGo.GetComponent<VoStatusControll>().decreaseHp(val, gameObject, false);
				}

			}
		}
		// Reflection already ran above, so even a dead unit or a fully absorbed hit can still
		// damage the attacker.
		if(voState is LiveStateDie || hurtVal <= 0)
			return;
		
		// Damage is credited to the attacker's uuid, which requires the attacker to carry a
		// VoStatusControll.
		if(attackerGo != null) {
			int casterUuid = attackerGo.GetComponent<VoStatusControll>().uuid;
			if(!OrcBattleManager.Instance.hurtStat.ContainsKey(casterUuid)) {
				OrcBattleManager.Instance.hurtStat.Add(casterUuid, hurtVal);
			} else {
				OrcBattleManager.Instance.hurtStat[casterUuid] += hurtVal;
			}
		}
		
		
		myHp -= hurtVal;

		//活动关boss特殊处理
		bool isActivityBoss = false;
		// In scene 101, a monster of type 2 sends its hp and the hit to message listeners and
		// skips the floating hp bar.
		if(LongExistManager.Instance.getSceneId() == 101) {
			if(monsterModel.type == 2) {
				SetPlayerMsg msg;
				msg.Hp = myHp;
				msg.MaxHp = getMaxHp ();
				Messenger<SetPlayerMsg>.Invoke(StageChannel.Get(StageMsg.set_player, uuid), msg);
				UpdateBossAttackMsg updateBossAttackMsg;
				updateBossAttackMsg = new UpdateBossAttackMsg();
				updateBossAttackMsg.attack = hurtVal;
				Messenger<UpdateBossAttackMsg>.Invoke(StageChannel.Get(StageMsg.update_boss_attack), updateBossAttackMsg);
				isActivityBoss = true;
			}
		}
		if(!isActivityBoss)
			createHpBar();
		// Each hp change is appended to a shared list created on first use: a is the owner player
		// id, b the hero model id, c the signed change (negative for damage), and d the hp
		// afterwards.
		if(LongExistManager.Instance.t2 == null) {
			LongExistManager.Instance.t2 = new List<game.module.battle.C2SC>();
		}
		
		game.module.battle.C2SC t2 = new game.module.battle.C2SC();
		t2.a = OwnPlayerId;
		t2.b = heroModel.id;
		t2.c = -hurtVal;
		t2.d = myHp;
		LongExistManager.Instance.t2.Add(t2);
		
		//buff效果(不常见的buff效果)
		foreach(Buff4Skill buff in buffSkillList) {
			if(buff.type == 8) {
				int healVal = (int)buff.value;
				addHp(healVal);
			}
		}
		
		// For hero model 3008, the speed-up rate grows as hp falls: 2.3 − 1.1 × hp/maxHp gives 1.2
		// at full hp, 1.75 at half and 2.3 at zero.
		if(heroModel.id == 3008) {
			float loss = (2.3f - 1.1f * (myHp) / (getMaxHp()));
			if(!longBuffMap.ContainsKey(LONG_BUFF_TYPE.SPEED)) {
				longBuffMap.Add(LONG_BUFF_TYPE.SPEED, new LongBuffSpeed(gameObject));
			}
			
			LongBuffSpeed buff = (LongBuffSpeed)longBuffMap[LONG_BUFF_TYPE.SPEED];
			buff.setSpeedUpRate(loss);
		}

		if(isRecoverable && attackerGo != null) {
			OrcSkillModel skillModel = CTable<int, OrcSkillModel, OrcSkillList>.Find(40002);
			OrcBuffManager.afterSkillFx(attackerGo, gameObject, skillModel, 200);
		}
		// Sp gained is hurtVal × rate / maxHp × 1000, truncated. Rate is 0.85 or 0.8 for positions
		// 2 and 3 and 1 otherwise, so 250 damage on a 1000 hp unit at rate 1 gives 250.
		int maxHp = getMaxHp();
		int heroId = heroModel.id;
		HeroModel temHeroModel = CTable<int, HeroModel, HeroList>.Find(heroId);
		float rate = 1;
		switch(temHeroModel.position) {
		case 1:
		{
			rate = 1;
			break;
		}
		case 2:
		{
			rate = 0.85f;
			break;
		}
		case 3:
		{
			rate = 0.8f;
			break;
		}
		}
        int addSpRate = (int)(hurtVal * rate / maxHp * 1000);
		changeSp(addSpRate);
		// The other living units of this race get a share: 35 percent when the set has 3 or fewer
		// members, 25 at 4, 15 at 5, and none at 6 or more. With 250 sp and 4 living, each gets
		// 62.
		HashSet<GameObject> objs = (HashSet<GameObject>)OrcBattleManager.Instance.livingObjs.Get(raceType);
		float spRate = 0;
		if(objs.Count <= 3)
			spRate = 0.35f;
		else if(objs.Count == 4)
			spRate = 0.25f;
		else if(objs.Count == 5)
			spRate = 0.15f;
		
		foreach(GameObject temGo in objs) {
			if(temGo == null || temGo == gameObject)
				continue;
			VoStatusControll vo = temGo.GetComponent<VoStatusControll>();
			if(vo != null) {
				vo.changeSp((int)(addSpRate * spRate));
			}
		}
		
		// The popup shows the damage after buffs, not the raw hit.
		if(isCrit)
			OrcUiManager.Instance.showUiCrit(hurtVal, transform.position, false);
		else
			OrcUiManager.Instance.showUiNumber(hurtVal, transform.position, false);
		if (myHp <= 0)
		{
			// When the dying unit is the camera's master, the living race-0 unit with the shortest
			// attack distance under 10 becomes master and camera target; if none qualifies,
			// masterGo stays unchanged.
			if(gameObject == OrcBattleManager.Instance.masterGo) {
				HashSet<GameObject> raceObjs = (HashSet<GameObject>)OrcBattleManager.Instance.livingObjs.Get(0);
				GameObject nextMaster = null;
				float distance = 10;
				foreach(GameObject go in raceObjs) {
					if(go == gameObject)
						continue;
					if(go == null)
						continue;
					VoStatusControll voi = go.GetComponent<VoStatusControll>();
					if(voi.myHp > 0 && voi.getAttackDistance() < distance) {
						nextMaster = go;
						distance = voi.getAttackDistance();
					}
				}
				if(nextMaster != null) {
					OrcBattleManager.Instance.masterGo = nextMaster;
					string cameraOffset = OrcBattleManager.Instance.camera_set;
					string[] xyzoffset = cameraOffset.Split(new char[]{ '_' });
					MouseFollow_ForRPG_CSharp camParam = Camera.main.gameObject.GetComponent<MouseFollow_ForRPG_CSharp>();
					camParam.target = nextMaster;
				}
			}
			// Once the state is LiveStateDie, later hits stop at the dead check above.
			PanelBattleScript.Instance.removeMinimapObj(uuid);
			diableSkills();
			voState.transferState(new LiveStateDie(gameObject));
			StartCoroutine(Disappear(gameObject));
			//击杀获得SP
			if(attackerGo != null && attackerGo.GetComponent<VoStatusControll>() != null) {
				if(attackerGo.GetComponent<VoStatusControll>().monsterModel.id == 0) {
					int addSp = _damageManager.dieAddSp(attackerGo.GetComponent<VoStatusControll>().buffSkillList);
					attackerGo.GetComponent<VoStatusControll>().changeSp(addSp);
					OrcUiManager.Instance.showUiEnergy(addSp, attackerGo.transform.position);
				}
			}
			
			// Coins are credited only for enemy-side monsters with a positive money value.
			if(raceType == 1) {
				if(monsterModel.id > 0) {
					//掉金币
					int coinNumber = monsterModel.money;
					if(coinNumber > 0) {
						PanelBattleScript.mInstance.endGoldCount += coinNumber;
						OrcUiManager.Instance.showUiGold(coinNumber, transform.position); 
					}
				}
			}
			if(_hpBar != null) {
				Destroy(_hpBar);
			}
		}
	}

	/// <summary>
	/// Under guide protection sp changes in neither direction; otherwise it is floored at 0, so 10
	/// − 25 gives 0.
	/// </summary>
	public virtual void changeSp(int changeValue) {
		//有新手引导护佑
		if(newGuideProtect)
			return;
		mySp += changeValue;
		mySp = mySp  < 0 ? 0 : mySp;
	} 
	
	/// <summary>
	/// Called on death; it relies on skills having been built in Start.
	/// </summary>
	public void diableSkills() {
		foreach(HeroSkillBase skill in skills) {
			skill.disableSkillButton();
		}
	}

	/// <summary>
	/// These getters pass the current buff collections to _damageManager, so each call reflects the
	/// buffs present at that moment.
	/// </summary>
	public float getDamageRate() {
		return _damageManager.getDamageRate(buffList, buffSkillList);
	}

	public float getMoveSpeed() {
		return _damageManager.getMoveSpeed(heroModel.move_speed, buffList);
	}

	public float getSkillCdRate() {
		// The SPEED long buff is passed when present and null otherwise.
		return _damageManager.getSkillCdRate(buffList, longBuffMap.ContainsKey(LONG_BUFF_TYPE.SPEED) ? (LongBuffSpeed)longBuffMap[LONG_BUFF_TYPE.SPEED] : null, buffSkillList, heroBean);
	}

	// Update is called once per frame
	void Update() {
		// Each frame advances, in order, the state, the ranged flows, the timed buffs, the long
		// buffs, the hp bar and the skills.
		if(voState != null) {
			voState.update(Time.deltaTime);
		}
		
		// The list is walked from the end so that RemoveAt does not skip the next element; removed
		// flows get no further update.
		for(int i = attackFlowList.Count - 1; i >= 0; i --) {
			FarAttackFlow flow = attackFlowList[i];
			if(flow.mFlowStatus == AttackFlowStatus.FINISH || flow.mFlowStatus == AttackFlowStatus.INTERRUPT) {
				attackFlowList.RemoveAt(i);
			} else {
				flow.update();
			}
		}
		
		for(int i = buffList.Count - 1; i >= 0; i--) {
			OrcBuffBase buff = buffList[i];
			// A finished buff gets exit before it is removed; every other buff gets update.
			if(buff.isFinish) {
				buff.exit();
				buffList.RemoveAt(i);
			} else {
				buff.update();
			}
		}
		
		foreach(LongBuffBase buff in longBuffMap.Values) {
			buff.update();
		}
		// The bar follows the unit each frame. The delta slider drains toward the hp fraction, and
		// only after it has caught up with hp above 20 percent does the timer run and then hide
		// the bar. At 20 percent or below it stays visible.
		if(_hpBar && _hpBar.activeSelf) {
			Vector3 sc = UiTools.WorldPositionTo2DCameraPosition(OrcUiManager.Instance.uiCamera, transform.position + Vector3.up * 2.1f); 
			_hpBar.transform.position = sc;
			_hpBar.transform.localScale = Vector3.one;
			
			UISlider hpSlider = _hpBar.transform.FindChild("HpValue").GetComponent<UISlider>();
			UISlider hpDeltaSlider = _hpBar.transform.FindChild("HpDeltaValue").GetComponent<UISlider>();
			int maxHp = getMaxHp();
			// Casting maxHp to float avoids integer division.
			hpSlider.value = myHp / (float)maxHp;
			if(hpDeltaSlider.value > hpSlider.value) {
				hpDeltaSlider.value -= mDeltaFillAmountSpeed;
			} else if(hpSlider.value > 0.2f) {
				hpBarLastTime -= Time.deltaTime;
				if(hpBarLastTime <= 0) {
					_hpBar.SetActive(false);
				}
			}
		}

		if(skills != null) {
			foreach(HeroSkillBase skill in skills) {
				skill.updateBase();
			}
		}
	}

	private void lowHpAlert() {
		// Only hero model id 1 shows the tip, at 15 percent of max hp or less, so 150 of 1000
		// triggers it.
		if(heroModel.id != 1)
			return;
		int maxHp = getMaxHp();
		float val = myHp * 1.0f / maxHp;
		if(val <= 0.15) {
			lowHpTipObj.SetActive(true);
			is_low_hp = true;
		}
	}
	
	public void lowHpCheck() {
		if(heroModel.id != 1)
			return;
		// Hides the tip only once hp is back above 15 percent, and only if lowHpAlert had shown
		// it.
		if(is_low_hp) {
			int maxHp = getMaxHp();
			float val = myHp * 1.0f / maxHp;
			if(val > 0.15) {
				lowHpTipObj.SetActive(false);
				is_low_hp = false;
			}
		}
	}

	//协程
	protected IEnumerator Disappear(GameObject go)
	{
		// Only enemy-side units are pushed, away from the master unit taken from the battle
		// manager, or from the craft manager when there is none. A ray cast 0.2 above ground for
		// up to 5 units shortens the 2.5 push when it hits: a hit 1.8 away stops the push at 1.3,
		// and a hit closer than 0.5 cancels it.
		if(raceType == 1)
		{
			Vector3 rayOrigin = new Vector3(go.transform.position.x, 0.2f, go.transform.position.z);
			GameObject masterGo = OrcBattleManager.Instance != null ? OrcBattleManager.Instance.masterGo : CraftManager.Instance.masterGo;
			Vector3 rayDirection = go.transform.position - masterGo.transform.position;//此处表示这个弹飞的方向
			Ray ray = new Ray(rayOrigin, rayDirection);

			float beatBackDistance = 2.5f;
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 5.0f)) {
				Vector3 hitPoint = hit.point;
				float rayDistance = Vector3.Distance(hitPoint, rayOrigin);
				if(rayDistance < beatBackDistance) {
					rayDistance -= 0.5f;
					rayDistance = rayDistance < 0 ? 0 : rayDistance;
					beatBackDistance = rayDistance;
				}
			}



			// The end point is flattened to y 0, and the unit moves there at four times its model
			// move speed, one step per frame, until within 0.1.
			Vector3 endPosition = rayOrigin + beatBackDistance * rayDirection.normalized;
			endPosition.y = 0;
            while (Vector3.Distance(endPosition, go.transform.position) > 0.1f)
			{
				float moveSpeed = heroModel.move_speed;
				go.transform.position = Vector3.MoveTowards(go.transform.position, endPosition, Time.deltaTime * moveSpeed * 4);
				yield return null;
			}

		}
	}

	/// <summary>
	/// Adds 0.4 of cooldown only to skills that are ready, so skills already cooling are not
	/// extended; UI skills also reset their common cd display.
	/// </summary>
	public void addCommonCd() {
		if(skills != null) {
			float cd = 0.4f;
			foreach(HeroSkillBase skill in skills) {
				if(skill.getCdLeftTime() <= 0) {
					skill.addCdTime(cd);
					if(skill is HeroSkillUi) {
						((HeroSkillUi)skill).resetCommonCd(cd);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Waits initWaite seconds, then spawns the box 1 unit up at the unit's position plus the
	/// offset and tweens it toward a point 1 along +z at height 0.2. After 0.4 seconds it flies the
	/// box to the box UI icon, re-projecting the target each frame as the camera moves. On arrival
	/// the box is destroyed and the count raised.
	/// </summary>
	private IEnumerator itemDrop(Transform goTrans, Vector3 offsetXZ, GameObject boxPrefab, float initWaite) {
		yield return new WaitForSeconds(initWaite);
		Vector3 baoXiangPosition= new Vector3(goTrans.position.x, 1.0f, goTrans.position.z)+ offsetXZ;
		
		GameObject baoXiangInstance = Instantiate(boxPrefab, baoXiangPosition, Quaternion.identity) as GameObject;
		baoXiangInstance.GetComponent<TweenPosition>().from = baoXiangPosition;
		baoXiangInstance.GetComponent<TweenPosition>().to =  new Vector3(goTrans.position.x, 0.2f, goTrans.position.z + 1.0f);
		yield return new WaitForSeconds(0.4f);
		//向宝箱界面移动
		GameObject baoXiangUi = AssetsBundleManager.mInstance.baoXiangUi;
		Vector3 baoXiangUiWorldPosition = UiTools.twoDCameraPositionToWorldPosition(UICamera.currentCamera, baoXiangUi.transform.position);
		Vector3 cameraPosition = Camera.main.transform.position;
		// zRate scales the camera-to-icon vector so the target lies on the box's z plane: camera z
		// −10, box z 0 and icon z −9 give zRate 10 and a target at z 0.
		float zRate = (baoXiangPosition.z - cameraPosition.z) / (baoXiangUiWorldPosition.z - cameraPosition.z);//校正值
		Vector3 towardVector3 = (baoXiangUiWorldPosition - cameraPosition) * zRate;
		Vector3 moveTargetPosition = cameraPosition + towardVector3;
		while(Vector3.Distance(moveTargetPosition, baoXiangInstance.transform.position) > 0.1f) {
			baoXiangInstance.transform.position = Vector3.MoveTowards(baoXiangInstance.transform.position, moveTargetPosition, Time.deltaTime * 10);
			yield return null;
			baoXiangUiWorldPosition = UiTools.twoDCameraPositionToWorldPosition(UICamera.currentCamera, baoXiangUi.transform.position);
			cameraPosition = Camera.main.transform.position;
			zRate = (baoXiangPosition.z - cameraPosition.z) / (baoXiangUiWorldPosition.z - cameraPosition.z);
			towardVector3 = (baoXiangUiWorldPosition - cameraPosition) * zRate;
			moveTargetPosition = cameraPosition + towardVector3;
		}
		Destroy(baoXiangInstance);
		
		//并增加宝箱数量
		PanelBattleScript.mInstance.addBaoXiangCount();
	}
	
	/// <summary>
	/// Starts from the monster hp or the hero bean hp, then applies type 4 buff-skills in list
	/// order, truncating after each one: percent buffs multiply by 1 + value and others add. 1000
	/// with +0.1 percent then +50 gives 1150; the reverse order gives 1155.
	/// </summary>
	public int getMaxHp() {
		int oldHp = 0;
		if(monsterModel.id > 0) {
			oldHp = monsterModel.hp;
		} else {
			oldHp = heroBean.hp;
		}		
		foreach(Buff4Skill buff in buffSkillList) {
			if(buff.type == 4) {
				if(buff.is_percent) {
					oldHp = (int)(oldHp * (1 + buff.value));
				} else {
					oldHp = (int)(oldHp + buff.value);
				}
			}
		}
		return oldHp;
	}

	/// <summary>
	/// Ignores non-positive amounts and clamps hp at getMaxHp. The log entry and popup still carry
	/// the requested amount, not the amount actually gained.
	/// </summary>
	public virtual void addHp(int hpVal) {
		if(hpVal <= 0)
			return;
		myHp += hpVal;
		int maxHp = getMaxHp();
		if(myHp > maxHp)
			myHp = maxHp;
		if(LongExistManager.Instance.t2 == null) {
			LongExistManager.Instance.t2 = new List<game.module.battle.C2SC>();
		}
		
		game.module.battle.C2SC t2 = new game.module.battle.C2SC();
		t2.a = OwnPlayerId;
		t2.b = heroModel.id;
		t2.c = hpVal;
		t2.d = myHp;
		LongExistManager.Instance.t2.Add(t2);
		
		OrcUiManager.Instance.showUiNumber(hpVal, transform.position, true);
	}

	public float getAttackDistance() {
		float distance = heroModel.attack_distance;
		//活动战斗针对自己修改攻击距离
		if(LongExistManager.Instance.getSceneId() == 101) {
			return distance + 2.0f;
		}
		return distance;
	}

	public float getDaDistance() {
		float distance = heroModel.da_distance;
		//活动战斗针对自己修改攻击距离
		if(LongExistManager.Instance.getSceneId() == 101) {
			return distance + 2.0f;
		}
		return distance;
	}
	
	public float getAlertDistance() {
		float distance = heroModel.alert_distance;
		// In scene 103, units with a hero bean halve their alert distance and all others double
		// it, so 8 becomes 4 or 16.
		if(LongExistManager.Instance.getSceneId() == 103) {
			if(heroBean != null) {
				distance /= 2;
			} else {
				distance *= 2;
			}
		}
		return distance;
	}
}
