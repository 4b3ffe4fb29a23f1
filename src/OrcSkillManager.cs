/*
 * Turns skill data rows into skill objects, attaches battle UI buttons to them, and provides
 * static battle helpers. initSkillByModel reads the number before the first '-' in the skill type,
 * builds the matching skill class, and in some scenes creates a button for it. bindEvent puts a
 * SkillAttach on the button holding the owner and the skill, and the click handlers read both back
 * from it. The craft click path checks the caster's state, picks a target, sends a cast request
 * through CraftNet, then resets the caster. The remaining helpers compute hit height, a
 * chance-based counterattack, a reaction to a death, and an HP-scaled damage multiplier.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class OrcSkillManager{

	#region skill init
	public OrcSkillManager ()
	{		
	}

	/// <summary>
	/// Inits the skill by model.
	/// </summary>
	/// <returns>The skill by model.</returns>
	/// <param name="myObj">My object.</param>
	/// <param name="pHeroModel">P hero model.</param>
	/// <param name="skillModel">Skill model.</param>
	/// <param name="raceType">Race type.</param>
	public static HeroSkillBase initSkillByModel (GameObject myObj,OrcHeroModel pHeroModel, OrcSkillModel skillModel,int raceType)
	{		
		// Stays null when the type is empty or its leading number matches no case below, so
		// callers must handle a null skill.
		HeroSkillBase ret = null;
		string skillType = skillModel.type;
		if (skillType == null || skillType.Equals (string.Empty)) {				
			Debug.Log ("skill is not exist,id=" + skillModel.id);
			return ret;
		}
		
		// Only the text before the first '-' picks the class, so "4-2" gives 4. int.Parse throws a
		// FormatException if that part is not numeric.
		int skill_type_action = int.Parse (skillType.Split ('-') [0]);		
		
		switch (skill_type_action) {
		case 1:			// attack
				ret = new SkillNormal (myObj, skillModel);
			// Cooldown is set to 1 second after construction; case 9 below sets it to 0 the same
			// way.
			ret.setCdTime (1f);
				break;
		case 2:
			ret = new SkillFarAttack(myObj, skillModel);
			break;
		case 4:		// attack2
				ret = new SkillAttack2 (myObj, skillModel);
				Resources.Load (skillModel.move_fx);
				break;
		case 5:
			ret = new SkillSectorArrow(myObj, skillModel);
			break;
		case 6:		// multi arrow
				ret = new SkillMultiArrow (myObj, skillModel);
			break;
		case 9:			// rush
				ret = new SkillRush (myObj, skillModel);
				ret.setCdTime (0f);
				break;

		case 10://龙卷风
			ret = new SkillTornado (myObj, skillModel);
			break;

		case 11:		// skillCircleSizeChange
				ret = new SkillCircleSizeChange (myObj, skillModel);
			break;

		case 12:
			ret = new SkillNormalFlash(myObj, skillModel);
			break;
		case 13:
			ret = new SkillAddHp(myObj, skillModel);
			break;
		case 14:
			ret = new SkillAddShield(myObj, skillModel);
			break;
		case 15:
			ret = new SkillBounce(myObj, skillModel);
			break;
		case 16:
			ret = new SkillNormalFlashBoss(myObj, skillModel);
			break;
		case 18:
			ret = new SkillStealAttack(myObj, skillModel);
			break;
		case 19:
			ret = new SkillFlashChain(myObj, skillModel);
			break;
		case 20:
			ret = new SkillBuffReduceDamage(myObj, skillModel);
			break;
		case 21:
			ret = new SkillGoAndPush(myObj, skillModel);
			break;
		case 22:
			ret = new SkillHadisi2(myObj, skillModel);
			break;
		case 23:
			ret = new Skill23(myObj, skillModel);
			break;
		case 24:
			ret = new Skill24(myObj, skillModel);
			break;
		case 25:
			ret = new Skill25(myObj, skillModel);
			break;
		case 26:
			ret = new Skill26(myObj, skillModel);
			break;
		case 27:
			ret = new SkillMultiArrowFlat(myObj, skillModel);
			break;
		case 28:
			ret = new Skill28(myObj, skillModel);
			break;
		case 29:
			ret = new SkillHealChain(myObj, skillModel);
			break;
		case 30:
			ret = new Skill30(myObj, skillModel);
			break;
		case 31:
			ret = new Skill31(myObj, skillModel);
			break;
		case 32:
			ret = new SkillChangePlace(myObj, skillModel);
			break;
		case 33:
			ret = new Skill33(myObj, skillModel);
			break;
		case 35:
			ret = new Skill35(myObj, skillModel);
			break;
		case 36:
			ret = new Skill36(myObj, skillModel);
			break;
		case 37:
			ret = new Skill37(myObj, skillModel);
			break;
		case 38:
			ret = new Skill38(myObj, skillModel);
			break;
		case 39:
			ret = new SkillFxEndRemove(myObj, skillModel);
			break;
		}		
		
		// Buttons are made only for skills with ui_show 1 owned by race 0. Scenes 101 to 106 use
		// the battle panel grid and OnClickSkillBtn, and the craft scene uses the CraftUiMain
		// button and OnClickCraftBigSkillBtn. In any other scene no button is created.
		if (skillModel.ui_show == 1 && raceType == 0) {
				if( SingletonUnity<LongExistManager>.Instance.getSceneId() ==  101 
		||  SingletonUnity<LongExistManager>.Instance.getSceneId() == 102
		||  SingletonUnity<LongExistManager>.Instance.getSceneId() == 103
		||  SingletonUnity<LongExistManager>.Instance.getSceneId() == 104
		||  SingletonUnity<LongExistManager>.Instance.getSceneId() == 105
		||  SingletonUnity<LongExistManager>.Instance.getSceneId() == 106)
				{
				// The icon comes from pHeroModel, but the hero id comes from the heroModel on the
				// object's VoStatusControll.
				GameObject skillUiBtnGo = createSkillUiBtn (pHeroModel.battle_head_icon, myObj.GetComponent<VoStatusControll> ().heroModel.id);	
				ret.setSkillUiParent (skillUiBtnGo);
				bindEvent (skillUiBtnGo, myObj, ret, OnClickSkillBtn);	
				}
				else if (SingletonUnity<LongExistManager>.Instance.getSceneId() ==ConstGame.CRAFT_ID) {
				GameObject skillUiBtnGo = UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).createSkillUiBtn(pHeroModel.battle_head_icon, myObj.GetComponent<VoStatusControll> ());	
				ret.setSkillUiParent (skillUiBtnGo);
				bindEvent (skillUiBtnGo, myObj, ret, OnClickCraftBigSkillBtn);
				}
			}
		

		return ret;
	}

	/// <summary>
	/// Creates the skill user interface button.
	/// </summary>
	/// <returns>The skill user interface button.</returns>
	/// <param name="picName">Pic name.</param>
	private static GameObject createSkillUiBtn (string picName, int heroTemplateId)
	{
		// Instantiates the button prefab and parents it under the skill grid found by its full
		// scene path, so that path must exist in the scene.
		GameObject go = (GameObject)GameObject.Instantiate (Resources.Load ("orc/ui/heroSkillBtn"), Vector3.zero, Quaternion.identity);
		GameObject skillContainerGo = GameObject.Find ("DonotDestroyOrc/UI Root/PanelBattle/Container_heroSkill/heroSkillGrid");
		go.transform.parent = skillContainerGo.transform;	
		// Resets the scale after reparenting so the button keeps its prefab size under the UI
		// root.
		go.transform.localScale = Vector3.one;
		
		GameObject icob = go.transform.FindChild ("hero_icon").gameObject;
		icob.GetComponent<UISprite> ().spriteName = picName;	
		UIButton ubtn = go.GetComponent<UIButton> ();
		
		// All three button states use the hero icon, so the picture does not change on hover or
		// press.
		ubtn.normalSprite = picName;
		ubtn.hoverSprite = picName;
		ubtn.pressedSprite = picName;

		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore (heroTemplateId);
		// Quality 4 and 3 stars are used when the player has no hero core for this template id.
		int quality = 4;
		int star = 3;
		if (heroCore != null) {
			quality = heroCore.mQuality;
			star = heroCore.mStar;
		}
		
		// The background sprite name is built from the quality, e.g. quality 4 gives "quality4".
		go.transform.FindChild ("SpriteBg").gameObject.GetComponent<UISprite> ().spriteName = "quality" + quality;		
		Transform starSp = go.transform.FindChild ("Star_point");		
		// Activates the first star children in order, so Star_point needs at least star children;
		// 3 stars turns on children 0, 1 and 2.
		for (int i = 0; i < star; i++) {
			starSp.GetChild (i).gameObject.SetActive (true);
		}
		
		// Asks the grid to lay out its children again, which places the new button.
		skillContainerGo.GetComponent<UIGrid> ().repositionNow = true;
		
		return go;		
	}
	
	/// <summary>
	/// Bindings the event.
	/// </summary>
	/// <param name="skillUiBtnGo">Skill user interface button go.</param>
	/// <param name="myObj">My object.</param>
	/// <param name="ret">Ret.</param>
	/// <param name="onClickHanlder">On click hanlder.</param>
	private static void bindEvent (GameObject skillUiBtnGo, GameObject myObj, HeroSkillBase ret, UIEventListener.VoidDelegate onClickHanlder)
	{
		// Assigning the delegate replaces any click handler already on this button instead of
		// adding another one.
		UIEventListener.Get (skillUiBtnGo).onClick = onClickHanlder;
				
		// The click handlers receive only the button, so owner and skill are stored on it here.
		SkillAttach skillAttach = skillUiBtnGo.AddComponent<SkillAttach>();
		skillAttach.owner = myObj;
		skillAttach.skillInfo = ret;
	}
	#endregion
	
	#region crafting
	/// <summary>
	/// Ons the click craft big skill button.
	/// </summary>
	/// <param name="button">Button.</param>
	public static void OnClickCraftBigSkillBtn(GameObject button){
		
		SkillAttach skillAttach = button.GetComponent<SkillAttach>();
		GameObject myGameObj = skillAttach.owner;
		HeroSkillBase skillEntity = skillAttach.skillInfo;
		
		craftBigSkill(myGameObj,skillEntity);
	}
	
	public static void craftBigSkill(GameObject myGameObj,HeroSkillBase skillEntity){
		
		// No cast while the owner is missing, or while it is dead, pathing, following, or in the
		// Yun state.
		if(myGameObj ==null 
		   ||myGameObj.GetComponent<VoStatusControll>().voState is LiveStateDie
		   ||myGameObj.GetComponent<VoStatusControll>().voState is LiveStatePathing
		   ||myGameObj.GetComponent<VoStatusControll>().voState is LiveStateFollow
		   ||myGameObj.GetComponent<VoStatusControll>().voState is LiveStateYun
		   ){
			return;	
		}
		
		VoStatusControll myVsc = myGameObj.GetComponent<VoStatusControll>();
		
		// Both the cooldown check and the cast check must pass; otherwise the click does nothing.
		if(skillEntity.cdCondition() && skillEntity.castCondition()){
			GameObject attackee = null;
			// The target comes from the current state. PrepareAttack and Skilling give their
			// attackee, Chase gives its target, and the hurt and jump states give the attacker.
			if(myVsc.voState!=null && myVsc.voState is LiveStatePrepareAttack){
				attackee = ((LiveStatePrepareAttack)myVsc.voState).getAttackee();
			}else if(myVsc.voState!=null && myVsc.voState is LiveStateSkilling){
				attackee = ((LiveStateSkilling)myVsc.voState).getAttackee();
			}else if(myVsc.voState != null && myVsc.voState is LiveStateChase){
				attackee = ((LiveStateChase)myVsc.voState).getTarget();
			}else if(myVsc.voState!= null && myVsc.voState is LiveStateHurt){
				attackee = ((LiveStateHurt)myVsc.voState).getAttacker();
			}else if(myVsc.voState!= null && myVsc.voState is LiveStateHurtJump){
				attackee = ((LiveStateHurtJump)myVsc.voState).getAttacker();
			}else if(myVsc.voState!= null && myVsc.voState is LiveStateJump){
				attackee = ((LiveStateJump)myVsc.voState).getAttacker();
			}else if(myVsc.voState!= null && myVsc.voState is LiveStateHurtPao){
				attackee = ((LiveStateHurtPao)myVsc.voState).getAttacker();
			}
			
			// If no target was found, or the target is dead, the first result of a radius-12
			// search around the caster among the opposite race is used.
			if(attackee == null || attackee.GetComponent<VoStatusControll>().voState is LiveStateDie){
				Vector3 centerTarget = myGameObj.transform.position;
				// Race 0 targets race 1, and any other race targets race 0.
				int oppoRace=0;
				if(myVsc.raceType==0){
					oppoRace = 1;
				}else{
					oppoRace = 0;
				}
				List<GameObject> objs = OrcFindTargetManager.searchTargets(centerTarget,oppoRace,12);
				if(objs!=null && objs.Count>0){
					attackee = objs[0];
				}
			}
			
			// A target beyond getDaDistance cancels the cast, and the caster's state, sp and skill
			// are left unchanged.
			if(attackee==null || Vector3.Distance(attackee.transform.position,myGameObj.transform.position)>myVsc.getDaDistance()){
				return;
			}
			
			Vector3 directionVec = attackee.transform.position-myGameObj.transform.position;
			
			myGameObj.transform.forward = directionVec;
			
			int uuid = attackee.GetComponent<VoStatusControll>().uuid;
			List<int> uuids = new List<int>();
			uuids.Add(uuid);
			// Sends a cast-skill state change naming this single target's uuid and the skill id.
			Singleton<CraftNet>.Instance.sendSwitchStatus(myGameObj,
				game.module.battle.PVP_STATE.PVP_STATE_CAST_SKILL,
				uuids,skillEntity.skillModel.id,true,0);
			
			// Once the request is sent, the caster goes idle, its sp is set to 0 and resetDa is
			// called on the skill.
			myVsc.voState.transferState(VO_STATE.IDLE);
			myVsc.mySp = 0;
			skillEntity.resetDa();
		}
	}
	
	#endregion
	
	public static void OnClickSkillBtn (GameObject button)
	{
		SkillAttach skillAttach = button.GetComponent<SkillAttach>();
		GameObject myObj = skillAttach.owner;
		HeroSkillBase ret = skillAttach.skillInfo;
		// Outside the craft scene, the cast is handed to PanelBattleScript.doAutoSkill, and any
		// guide is then removed.
		SingletonUnity<PanelBattleScript>.Instance.doAutoSkill(myObj,ret);		
		SingletonUnity<OrcUiManager>.Instance.removeGuide();
	}
	
	#region skillEffect
	/// <summary>
	/// Gets the hit position.
	/// </summary>
	/// <returns>The hit position.</returns>
	/// <param name="posType">Position type.</param>
	/// <param name="height">Height.</param>
	public static float getHitPosition(int posType,float height){
		// Returns a vertical offset for the hit point. With height 2, type 0 gives 0, type 1 gives
		// 1, and type 2 gives 2.1; any other type gives 0.
		switch (posType) {
			case 0:
				return 0f;
			case 1:
				return height/2f;
			case 2:
				return height + 0.1f;
			default:
				return 0f;
		}		
	}
	#endregion
	
	#region beatBack
	public static void beatBack(GameObject attackee, GameObject attacker){
		
		if(attackee==null || attacker==null){
			return;
		}
		
		VoStatusControll attackeeVo = attackee.GetComponent<VoStatusControll>();
		VoStatusControll attackerVo = attacker.GetComponent<VoStatusControll>();
		
		if(attackeeVo!=null && attackerVo!=null){
			
			// Only the entity with hero model id 2008 counterattacks, on a 40% roll, and only
			// while the attacker still has HP.
			if(attackeeVo.heroModel.id==2008 && UnityEngine.Random.Range(0.0f,1.0f)<0.4f && attackerVo.myHp > 0){

				List<HeroSkillBase> skills = 	attackeeVo.skills; 
				foreach( var s in  skills ){
					// The stats come from table row 20083, and the level comes from the attackee's
					// own copy of that skill; without that copy nothing happens.
					if(s.skillModel.id == 20083){										
						OrcHurtRet ret = BattleFormula.attack(attackeeVo, attackerVo,CTable<int,OrcSkillModel,OrcSkillList>.Find(20083),s._skillLevel);							
						attackerVo.decreaseHp((int)ret.damage,attackee,ret.crit);
						
						// The hurt reaction is forced only on an attacker that is preparing to
						// attack or idle, so an attacker in any other state keeps its current
						// action.
						if(attackerVo.voState is LiveStatePrepareAttack || attackerVo.voState is LiveStateIdle){
							attackerVo.voState.transferState(new LiveStateHurt(attacker,attackee));	
						}	
						break;
					}
				}
			}
		}
	}
	#endregion
	
	#region 死亡波及范围是具有特性的东西：
	public static void dieEffect(int dieRace){
		
		// Effects apply to the living objects of the other race: a death in race 0 affects race 1,
		// and a death in any other race affects race 0.
		int race = 0;
		if(dieRace==0){
			race = 1;
		}else{
			race = 0;		
		}

		HashSet<GameObject> opposites = OrcFindTargetManager.getLivingObjs(race);
		
		foreach (var item in opposites) {
			
			if(item == null){
				continue;
			}
			if(item.GetComponent<VoStatusControll>().voState is LiveStateDie){
				continue;
			}
			
			// Only entities with hero model id 2005 react to the death.
			if(item.GetComponent<VoStatusControll>().heroModel.id ==2005){
				
				List<HeroSkillBase> skills = item.GetComponent<VoStatusControll>().skills;
				HeroCore heroCore = item.GetComponent<VoStatusControll>().heroCore;
				// A hero core with quality 3 or more passes. Otherwise the monster model must have
				// a positive id and quality 3 or more.
				if(heroCore ==null || heroCore.mQuality < 3){
					if(item.GetComponent<VoStatusControll>().monsterModel.id<=0){
						continue;
					}
					if(item.GetComponent<VoStatusControll>().monsterModel.quality<3){
						continue;
					}
				}
				
				OrcSkillModel skillModel = CTable<int,OrcSkillModel,OrcSkillList>.Find(20053);
				// With hero data, skillList[3] must exist for this level lookup; on the monster path
				// the level comes from the entity's own copy of skill 20053.
				if(heroCore != null){
					OrcBuffManager.afterSkillFx(item, null,skillModel,heroCore.skillList[3].level);
				}else{
					HeroSkillBase ownSkill = null;
					foreach( var s in skills ){
						if(s.skillModel.id == 20053){
							ownSkill = s;
							break;
						}
					}
					if(ownSkill == null){
						continue;
					}
					OrcBuffManager.afterSkillFx(item, null,skillModel,ownSkill._skillLevel);
				}
				// The loop stops after the first entity that applies the effect, so each death
				// triggers it at most once.
				break;
			}
		}
	}
	#endregion
	
	#region skillC
	/// <summary>
	/// 血越少伤害越高
	/// </summary>
	/// <returns>The big hurt.</returns>
	/// <param name="skillId">Skill identifier.</param>
	/// <param name="hpPercent">Hp percent.</param>
	public static float hpBigHurt(int skillId,float hpPercent){
		// hpPercent is a fraction such as 0.3. Skill 30051 gives 2.3 at or below 30% HP and 1
		// above that. Skill 10051 goes from 1.0 at full HP to 1.6 at half and 2.2 at zero. Skill
		// 20091 goes from 1.2 at full HP to 1.7 at zero. Every other skill id gives 1.
		if(skillId==30051 && hpPercent <= 0.3f){
			return 2.3f;
		}else if(skillId==10051){
			return 2.2f-hpPercent*1.2f;
		}else if(skillId == 20091){
			return 1.7f-hpPercent*0.5f;
		}
		return 1;
	}
	#endregion
}
