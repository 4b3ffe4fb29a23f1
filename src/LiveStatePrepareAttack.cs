/*
 * Runs a unit's per-frame choice of what to do next around a current target. With no live target
 * it searches for new ones and hands off to a chase, idle, follow, pathing or return-to-birth
 * state. If the target stays out of range long enough, it searches again and chases. In range, it
 * fires the passive skill on its own cooldown and waits out skillCastDelay, during which own-side
 * units may step back. It then takes the next usable id from skillOrders and moves to
 * LiveStateSkilling. On the craft stage, the local player's unit reports each choice through
 * CraftNet and every unit drops to IDLE instead of acting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using game.module.battle;

public class LiveStatePrepareAttack: VisibleObjectState {
	
	/// <summary>
	/// Seconds spent out of attack range. It only grows in update and is reset only in enter and
	/// exit, so a moment back in range does not clear it.
	/// </summary>
	private float qiShenTime = 0;
	private GameObject _attackee;
	
	/// <summary>
	/// Wait before the next active skill. It is set after each cast and is not reset by enter, so
	/// it carries over when the same instance is entered again.
	/// </summary>
	public float skillCastDelay = 0f;
	/// <summary>
	/// Passive skill cooldown. At 0 or below with a passive skill present, the passive fires and
	/// this is reloaded from cd_time; with no passive skill it stays at 0 and is checked every
	/// frame.
	/// </summary>
	private float passiveSkillCd = 0f;
	
	/// <summary>
	/// Set once the target gets closer than the back-off threshold, and cleared when the unit is
	/// back at distance d or leaves attack range.
	/// </summary>
	private bool isMoveBack = false;//自己目标单位靠近一定距离，往后退几步
	
	// two constructor
	// first is normal turn, second is attack
	public LiveStatePrepareAttack(GameObject myHero): base(myHero) {
		
	}
	
	public LiveStatePrepareAttack(GameObject myHero, GameObject targetHero): base(myHero) {
		_attackee = targetHero;
	}
		
	public void setAttackee(GameObject pAttackee) {
		_attackee = pAttackee;
	}
	
	public GameObject getAttackee() {
		return _attackee;
	}
	
	public override void enter(){
		if(_gameObject.animation != null){//idle
			_gameObject.animation.Stop();
			_gameObject.animation.CrossFade("Idle");
		}
		
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null) {
			animator.SetFloat(ActionUtil.ACTION_MOVE, 0);
		}
		
		qiShenTime = 0;
		
		isMoveBack = false;
	}
	
	public override void update(float dt) {
		VoStatusControll statusControll = _gameObject.GetComponent<VoStatusControll>();
		
		// Entered when there is no target or the target is dead, for example after dieTarget
		// cleared it. Every path through this block returns before any attack logic runs.
		if(_attackee == null || _attackee.GetComponent<VoStatusControll>().voState is LiveStateDie) {//寻找更近数量占优的单位攻击
			if(statusControll.raceType == VO_CAMP_TYPE.TYPE_ENEMY) {
				if(SingletonUnity<LongExistManager>.Instance.getSceneId() == SchemeManager.STAGE.CRAFT_STAGE) {
					transferState(VO_STATE.IDLE);
				} else {
					transferState(new LiveStateIdle(_gameObject));
				}
			} else {
				
				// 精英关卡扩大怪物搜索距离
				float radius = 1f;
				// The search radius is the alert distance times this factor, so an alert distance
				// of 5 searches 5 units normally and 20 on the elite stage.
				if(SingletonUnity<LongExistManager>.Instance.getSceneId() == SchemeManager.STAGE.ELITE_STAGE) {
					radius = 4f;
				}
				
				Vector3 birthPos = _gameObject.transform.position;
				int raceType = statusControll.raceType == VO_CAMP_TYPE.TYPE_MY ?1:0;//1、搜索对方阵营
				List<GameObject> lists = OrcFindTargetManager.searchTargets(birthPos,raceType, statusControll.getAlertDistance()*radius);//2、由近及远搜索怪物分类1
				ArrayList aliveList = new ArrayList();
				foreach (GameObject go in lists) {
					if(!(go.GetComponent<VoStatusControll>().voState is LiveStateDie)) {//过滤掉死亡的单位
						aliveList.Add(go);
					}
				}

				// With nothing alive nearby the unit picks a fallback by stage: return to birth on
				// the elite stage, idle on the craft stage, and otherwise pathing for masterGo or
				// following masterGo.
				if(aliveList.Count==0)//如果没有目标
				{
						
					if(SingletonUnity<LongExistManager>.Instance.getSceneId() == SchemeManager.STAGE.ELITE_STAGE) {
						if(statusControll.raceType == VO_CAMP_TYPE.TYPE_ENEMY) {
							transferState(new LiveStateIdle(_gameObject));
						} else {
							transferState(VO_STATE.MOVE_TO_BORN);
						}
					} else if(SingletonUnity<LongExistManager>.Instance.getSceneId()==SchemeManager.STAGE.CRAFT_STAGE){
						if(_gameObject.GetComponent<CraftStatusController>().PlayerId==NetData.mPlayerData.mID){
							Singleton<CraftNet>.Instance.sendSwitchStatus(_gameObject, PVP_STATE.PVP_STATE_IDLE, null,0);
						}
						transferState (VO_STATE.IDLE);
					}
					else {
						//如果自己是指引箭头代言英雄，则回到跟随玩家的状态
						if(_gameObject==OrcBattleManager.Instance.masterGo)
						{
							transferState (VO_STATE.PATHING);
						}
						else
						{
							// Own-side units other than masterGo follow it. A unit of any other
							// camp gets no transfer here, so it stays in this state and searches
							// again next frame.
							if(statusControll.raceType == VO_CAMP_TYPE.TYPE_MY ) {
								transferState(new LiveStateFollow(_gameObject, OrcBattleManager.Instance.masterGo));
							}
						}
					}
				}
				else {//2、如果有单位追踷
					// On the craft stage there is no local chase. Only the unit owned by the local
					// player sends the candidates' uuids, but every unit goes IDLE. Elsewhere the
					// whole alive list goes to LiveStateChase.
					if(SingletonUnity<LongExistManager>.Instance.getSceneId()==SchemeManager.STAGE.CRAFT_STAGE){
						//pvp无追击
						if(_gameObject.GetComponent<CraftStatusController>().PlayerId==NetData.mPlayerData.mID){
							List<int> tMonsters=new List<int>();
							foreach (GameObject go in aliveList) {
								tMonsters.Add(go.GetComponent<CraftStatusController>().uuid);
							}
							Singleton<CraftNet>.Instance.sendSwitchStatus(_gameObject, PVP_STATE.PVP_STATE_CHASE, tMonsters,0);
						}
						transferState(VO_STATE.IDLE);
					}else{
						//单人副本追击
						transferState(new LiveStateChase(_gameObject, aliveList, true));
					}
				}
			}	
			return;
		}

		VoStatusControll selfStatusControll = _gameObject.GetComponent<VoStatusControll>();
				
		float attackDistance = selfStatusControll.getAttackDistance();
		float distance = Vector3.Distance(_gameObject.transform.position, _attackee.transform.position);
		
		float shenTime = 0.2f;
		
		// masterGo gets a zero threshold, so a single out-of-range frame makes it search again;
		// other units need more than 0.2 seconds in total.
		if(OrcBattleManager.Instance != null && _gameObject == OrcBattleManager.Instance.masterGo) {
			shenTime = 0f;
		}
		
		// The 0.02 margin means a unit at exactly 3.01 with attack distance 3 still counts as in
		// range; this same test gates the attack branch below.
		if(distance > attackDistance+0.02f) {
			qiShenTime += dt;
			
		}
		// 从未知怪物追击过程中改换目标
		if(qiShenTime > shenTime) {
			// Example: with frames of 0.05 seconds spent out of range, the fifth frame brings
			// qiShenTime to 0.25, which passes 0.2. The unit then searches within 12 units and
			// chases whatever is alive, possibly a new target.
			Vector3 birthPos = _gameObject.transform.position;
			int raceType = selfStatusControll.raceType == VO_CAMP_TYPE.TYPE_MY ? VO_CAMP_TYPE.TYPE_ENEMY : VO_CAMP_TYPE.TYPE_MY;
			List<GameObject> lists = OrcFindTargetManager.searchLiveTargets(birthPos,raceType, 12f);
			ArrayList aliveList = new ArrayList();
			foreach (GameObject go in lists) {
				if(go==null||go.GetComponent<VoStatusControll>().voState is LiveStateDie) {
					
				}else{
				
				aliveList.Add(go);
				}
			}
			
			if(SingletonUnity<LongExistManager>.Instance.getSceneId()==SchemeManager.STAGE.CRAFT_STAGE){
					//pvp追击
					if(_gameObject.GetComponent<CraftStatusController>().PlayerId==NetData.mPlayerData.mID){
						List<int> tMonsters=new List<int>();
						foreach (GameObject go in aliveList) {
							tMonsters.Add(go.GetComponent<CraftStatusController>().uuid);
						}
						Singleton<CraftNet>.Instance.sendSwitchStatus(_gameObject, PVP_STATE.PVP_STATE_CHASE, tMonsters,0);
					}
					transferState(VO_STATE.IDLE);
			}else{	
					//单人追击
					transferState(new LiveStateChase(_gameObject, aliveList, true));
			}
			return;
		}
		
		if(distance <= attackDistance+0.02f) {
		
			
			// The passive is queued as a FarAttackFlowSpiderMine on attackFlowList, not cast
			// through a state change, so the normal skill sequence below still runs this frame.
			if(passiveSkillCd<=0){//触发被动技
				if(selfStatusControll.passiveSkill!=null){
					passiveSkillCd=selfStatusControll.passiveSkill.skillModel.cd_time;
					selfStatusControll.attackFlowList.Add(new FarAttackFlowSpiderMine(_gameObject,this._attackee, selfStatusControll.passiveSkill.skillModel, selfStatusControll.passiveSkill._skillLevel));
				}
			}else{
				passiveSkillCd-=dt;
			}
			
			
			if(skillCastDelay > 0) {
				// 邪恶兽人在攻击过程中判断距离
				skillCastDelay -= dt;
				// Only own-side units back away while waiting. d is the attack distance capped at
				// 2.6. Backing starts below d minus 0.6 and continues until the unit is at d or
				// farther.
				if(selfStatusControll.raceType == VO_CAMP_TYPE.TYPE_MY) {
					
					// Example: with attack distance 3, d becomes 2.6. The unit starts backing when
					// the target is nearer than 2.0 and stops once it is 2.6 away.
					float d = attackDistance;
					if(attackDistance > 2.6f) {
						d = 2.6f;//防止群体技能往回跑
					}
					
					if(distance<d-0.6f && !isMoveBack) {
						isMoveBack =true;
					}
					
					if(isMoveBack) {
						if(distance<d) {
							Vector3 backVector = this._gameObject.transform.position - _attackee.transform.position;
							// The unit retreats straight away from the target at 80% of its move
							// speed, faces away while doing so, and drives the move animation.
							this._gameObject.transform.position += backVector.normalized * dt * selfStatusControll.getMoveSpeed()*0.8f;
							this._gameObject.transform.forward = backVector;
							Animator animator = this._gameObject.GetComponent<Animator>();
							if(animator != null) {
								animator.SetFloat(ActionUtil.ACTION_MOVE, 1);
							}
						} else {
							isMoveBack = false;
							
							Vector3 forwordVector = _attackee.transform.position - this._gameObject.transform.position;
							this._gameObject.transform.forward = forwordVector;
							
							Animator animator = _gameObject.GetComponent<Animator>();
							if(animator != null) {
								animator.SetFloat(ActionUtil.ACTION_MOVE, 0);
							}
						}
					}
				}
				
			} 
			else {
				// Indexes past the end wrap to initSkillCount, not 0, so entries before
				// initSkillCount are only reached on the first pass. Example: with 5 orders and
				// initSkillCount 2, index 5 becomes 2.
				int skillIndex = statusControll.skillIndex;
				if (skillIndex >= statusControll.skillOrders.Count){
					skillIndex = statusControll.initSkillCount;
				}
				int toCastSkillId = statusControll.skillOrders[skillIndex];
				
				// Ids not ending in 0 are skipped while any silence debuff is active; if none is
				// left to cast, nothing is cast this frame. If every reachable id is missing from
				// skillMap, the second loop never ends.
				int skipCount = 0;
				while(toCastSkillId % 10 != 0){//禁言时跳过技能
					bool bul=false;
					foreach (OrcBuffBase o in statusControll.buffList) {
						if(o is SlientDeBuff)
						{
							bul=true;
							break;
						}
					}
					if(bul){
						if(++skipCount > statusControll.skillOrders.Count){
							return;
						}
						skillIndex++;
						if (skillIndex >= statusControll.skillOrders.Count){
							skillIndex = statusControll.initSkillCount;
						}
						toCastSkillId = statusControll.skillOrders[skillIndex];
					}else{
						break;
					}
				
				}

				// Each id without an entry in skillMap is stepped over with the same wrap rule as
				// above.
				while(!statusControll.skillMap.ContainsKey(toCastSkillId)) {
					skillIndex++;
					if (skillIndex >= statusControll.skillOrders.Count){
						skillIndex = statusControll.initSkillCount;
					}
					toCastSkillId = statusControll.skillOrders[skillIndex];
				}
				
				HeroSkillBase skill = statusControll.skillMap[toCastSkillId];
				Debug.Log("heroid:"+ statusControll.heroModel.id+";toCastSkillId="+toCastSkillId+";skillIndex="+skillIndex);

				
				//按照当前情况随机冷却时间 START
				HashSet<GameObject> livingObj = OrcFindTargetManager.getLivingObjs(statusControll.raceType);
				
				// Counts live units in the list that getLivingObjs returns for this unit's
				// raceType; null or dead entries are not counted.
				int livingCount = 0;
				foreach (GameObject go in livingObj) {
					if(go==null||go.GetComponent<VoStatusControll>().voState is LiveStateDie) {
						
					}else{
					livingCount++;
					}
				}
				
				float factorType = 0.6f;//低频
				// Example: with 4 living units the factor is 0.8. A skill with cast_idle_time 2
				// and a skill cd rate of 1 then gives a 1.6 second wait before the next cast.
				// Three or fewer living units give 0.6, and five or more give 1.0.
				if(livingCount==4) {
					factorType = 0.8f;//中频
				} else if(livingCount>=5) {
					factorType = 1.0f;//高频
				}
				// 技能施法前摇时间：以当前同屏方数量为基数
				skillCastDelay = skill.skillModel.cast_idle_time*factorType*statusControll.getSkillCdRate();
				//按照当前情况随机冷却时间 END
				
				Vector3 forwordVector = _attackee.transform.position - this._gameObject.transform.position;
				this._gameObject.transform.forward = forwordVector;
				if(SingletonUnity<LongExistManager>.Instance.getSceneId()==SchemeManager.STAGE.CRAFT_STAGE){
						//pvp技能放置
						if(_gameObject.GetComponent<CraftStatusController>().PlayerId==NetData.mPlayerData.mID){
							int aim=_attackee.GetComponent<VoStatusControll>().uuid;
							List<int> tLists =new List<int>();
							tLists.Add (aim);
							Singleton<CraftNet>.Instance.sendSwitchStatus(_gameObject, PVP_STATE.PVP_STATE_CAST_SKILL, tLists,toCastSkillId,true,skillCastDelay);
						}
						transferState(VO_STATE.IDLE);
				}else{
						//释放技能
						transferState(new LiveStateSkilling(_gameObject, _attackee, skill));
				}
				// Stores the index after the skill just used, so the next cast starts from there.
				// A value past the end is wrapped at the top of this branch.
				statusControll.skillIndex = ++skillIndex;
			}
		} else {
			// If the unit leaves range while backing away, the retreat ends, it turns to face the
			// target, and the move animation stops.
			if(isMoveBack) {
				isMoveBack = false;
				
				Vector3 forwordVector = _attackee.transform.position - this._gameObject.transform.position;
				this._gameObject.transform.forward = forwordVector;
				Animator animator = _gameObject.GetComponent<Animator>();
				if(animator != null) {
					animator.SetFloat(ActionUtil.ACTION_MOVE, 0);
				}
			}
		}
	}
	
	/// <summary>
	/// Clearing the target sends the next update into the search branch.
	/// </summary>
	public override void dieTarget(GameObject pDieTargetHero) {
		if(_attackee == pDieTargetHero) {
			_attackee = null;
		}
	}
	
	public override void exit() {
		qiShenTime = 0;
	}
	
	/// <summary>
	/// Lets code outside this state's update tick both timers. Each timer only decreases while it
	/// is above zero.
	/// </summary>
	public void updateSkillCd(float dt) {
		if(skillCastDelay>0){
			skillCastDelay -= dt;
		}
		if(passiveSkillCd>0){
			passiveSkillCd-=dt;
		}
	}
}
