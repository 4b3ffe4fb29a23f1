/*
 * Drives the battle HUD: a clock that freezes the battle at three minutes, coin and chest
 * counters, auto-fight and speed-up toggles, a minimap of living units, and a character-name form.
 * Every tenth frame, Update fires automatic skills and moves the minimap markers. doAutoSkill and
 * start launch a skill in slow motion on a grayed scene and queue the caster in the battle
 * manager's daGos list. Update restores each queued caster after DA_TIME. Pause, speed-up, the
 * clock limit and the skill slow-down all write the shared Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class PanelBattleScript : SingletonUnity<PanelBattleScript>
{
	public const int TOP_HP_SHOW_TIME=100;
	/// <summary>
	/// The time, counted in fixedDeltaTime steps once per frame, that a caster stays enlarged and
	/// the scene stays gray.
	/// </summary>
	public const float DA_TIME=0.8f;
	public UIGrid mHeroButtonGroup;
	public UILabel mLabelTime;
	public UILabel mLabelCoin;
	public UILabel mLabelBox;
	public UISprite mCurrentTurn; 
	public UISprite mMaxTurn;
	public UIWidget anchorTopRight;
	public GameObject miniMapWidget;
	public UISprite miniMapBg;
	public UIAtlas uiAtlas;
	public UIAtlas functionAtlas;
	public UIButton mBtnPause; 
	public GameObject mButtonAutoSkill;
	public GameObject mButtonSpeedUp;
	public GameObject bossBloodGo;
    public TimePausePanel TimePause;
    public GameObject BoxTipGo;
    public GameObject GameStartTipGo;
	
	//角色自定的
	public GameObject module_inputName;

	public GameObject go_CharacterRandomNameButton;
	public UIInput input_CharacterName;
	public GameObject go_CharacterConfirmButton;

	private float startTime;
	/// <summary>
	/// Time.time of the last clock tick; lastSeconds counts ticks and is what the time label shows.
	/// </summary>
	private float prevTime;
	private int lastSeconds;
	private int baoXiangCount;
	private bool isAutoFight;
	/// <summary>
	/// The number shown on the coin label. Update raises it by one per frame toward endGoldCount,
	/// so a jump to 50 takes 50 frames.
	/// </summary>
	private int currentGoldCount;
	
	public bool enableBigSkill{ get; set;}
	public int endGoldCount{ get; set;}
	
	/// <summary>
	/// The world z mapped to the minimap's start, and the z span mapped onto its length.
	/// initMinimapVos or initEnemyInvadeMinimap sets them before any marker is placed.
	/// </summary>
	private float _minZ;
	private float _maxDistance;
	/// <summary>
	/// Minimap markers keyed by unit uuid, so each unit gets one sprite that later refreshes only
	/// move.
	/// </summary>
	private Dictionary<int,UISprite> minimapSprite=new Dictionary<int, UISprite>();
	private static PanelBattleScript _Instance;
	
	public static PanelBattleScript mInstance
	{
		get{
			return _Instance;
		}
	}
	
	/// <summary>
	/// This runs on every activation, so the clock label, the gold counters and the big-skill flag
	/// are reset each time the panel is shown.
	/// </summary>
	void OnEnable()
	{
		startTime = Time.time;
		mLabelTime.text = "00:00";
		endGoldCount = 0;
		currentGoldCount = 0;
		enableBigSkill = true;
		mButtonAutoSkill.transform.Find("UI_LABEL").GetComponent<UILabel>().text = Locallanguage.Get("bu_014");
		mButtonSpeedUp.transform.Find("UI_LABEL").GetComponent<UILabel>().text = Locallanguage.Get("bu_120");
	}
	
	void Start()
	{
		//角色名字
		UIEventListener.Get(go_CharacterRandomNameButton).onClick = this.CharacterRandomNameButtonOnClickHandler;
		UIEventListener.Get(input_CharacterName.gameObject).onClick = this.Input_CharacterNameOnClickHandler;
        EventDelegate.Add(input_CharacterName.onChange, this.Input_CharacterNameOnChangeHandler);
		
		UIEventListener.Get(go_CharacterConfirmButton).onClick = this.CharacterStartButtonOnClickHandler;
	}
	
	public void initBossUi()
	{
		anchorTopRight.rightAnchor.absolute = 320+15+50;
	}
	
	/// <summary>
	/// The clock advances in FixedUpdate, which Unity stops calling while Time.timeScale is 0.
	/// </summary>
	void FixedUpdate () 
	{
		updateElapseTime();
	}
	
	void updateElapseTime(){
		//这两个时间变量一定要分开写，不然会产生当倍速超1.6倍时，会因为1.6f/1f这样的值进入计数器，从而导致数值与时间不一致的问题。
		if(Time.time-prevTime>=(OrcBattleManager.Instance.speedUpPlay?1.6f:1)){
			lastSeconds++;
			prevTime=Time.time;
			mLabelTime.text = OrcTools.GetFormatTime(lastSeconds);

			// At 180 ticks, time freezes. If TimePause is set, it shows the time-over text and
			// this panel deactivates; if not, the panel stays active, but FixedUpdate stops
			// running.
			if (lastSeconds >= 60 * 3) 
			{
                Time.timeScale = 0;
                if (TimePause != null)
                {
                    if (TimePause.gameObject.activeSelf == false)
                    {
                        TimePause.gameObject.SetActive(true);
                    }
                    TimePause.label.text = Locallanguage.Get("battle_time_over");
                    this.gameObject.SetActive(false);
                }
			}
		}
	}

	public void addBaoXiangCount(){
		baoXiangCount++;
		mLabelBox.text = baoXiangCount.ToString();
		// The grow time shrinks as the label grows, so back-to-back pickups stay short. From scale
		// 1 it takes 0.2 seconds, and from 1.25 it takes 0.1. The running tween is stopped first,
		// and the shrink back to 1 waits out this time.
		float time=(1.5f-mLabelBox.transform.localScale.x)*0.4f;
		iTween.Stop(mLabelBox.gameObject);
		iTween.ScaleTo(mLabelBox.gameObject,iTween.Hash(
			"scale",new Vector3(1.5f,1.5f,1.5f),
			"time",time,
			"easyType",iTween.EaseType.easeOutCirc,
			"looptype",iTween.LoopType.none,
			"ignoretimescale",true
			));
		iTween.ScaleTo(mLabelBox.gameObject,iTween.Hash(
			"scale",Vector3.one,
			"time",0.1f,
			"delay",time,
			"easyType",iTween.EaseType.linear,
			"looptype",iTween.LoopType.none,
			"ignoretimescale",true
			));
	}

	public void resetScale()
	{
		mLabelBox.transform.localScale=new Vector3(1,1,1);
	}
	
	void Awake()
	{
		_Instance = this;
		
		GameObject pauseButton = GameObject.Find("UI Root/PanelBattle/AnchorTopLeft/TopLeft/ButtonPause");
		UIEventListener.Get(pauseButton).onClick = OnClickButtonPause;
		UIEventListener.Get(mButtonAutoSkill).onClick = OnClickButtonAutoSkill;
		UIEventListener.Get(mButtonSpeedUp).onClick = OnClickButtonSpeedUp;
		isAutoFight = false;
		
		//是否初始化为自动战斗
		if(LongExistManager.Instance.isAutoFight)
		{
			bool canAutoFight=true;
			int sceneId=LongExistManager.Instance.getSceneId();
			// In scene 102, saved auto-fight is restored only if the stage has 2 or more stars.
			// With 0 or 1, the button keeps its look and isAutoFight stays false.
			if(sceneId==102)
			{
				StageInfo sInfo = WorldCore.Instance.GetStageInfo();
				int starCount=sInfo.Stars;
				if(starCount<2){
					canAutoFight=false;
				}
			}
			if(canAutoFight){
				mButtonAutoSkill.GetComponent<UISprite>().spriteName="active_auto";
				mButtonAutoSkill.GetComponent<UIButton>().normalSprite="active_auto";
				isAutoFight = true;
			}
		}
	}

	public void uiNewGuide()
	{
		mButtonAutoSkill.SetActive(false);
		mButtonSpeedUp.SetActive(false);
		mBtnPause.gameObject.SetActive(false);
	}
	
	void OnClickButtonPause(GameObject button)
	{
		if(Time.timeScale>0)
		{
			Time.timeScale=0;
		}
		
		OrcUiManager.Instance.uiPause();
	}

	
	/// <summary>
	/// Toggles auto-fight and its sprite, then writes the flag to LongExistManager, where a later
	/// Awake reads it. In scene 102, a stage with fewer than 2 stars refuses the toggle and shows a
	/// tip.
	/// </summary>
	void OnClickButtonAutoSkill(GameObject button)
	{
		int sceneId=LongExistManager.Instance.getSceneId();
		if(sceneId==102){
			StageInfo sInfo = WorldCore.Instance.GetCurStageInfo();
			int starCount=sInfo.Stars;
			if(starCount<2){
                UiHelper.showTips(Locallanguage.Get("co_017"), Color.yellow);
				return ;
			}
		}

		if(isAutoFight)
		{
			mButtonAutoSkill.GetComponent<UISprite>().spriteName="inactive";
			mButtonAutoSkill.GetComponent<UIButton>().normalSprite="inactive";
			isAutoFight = false;
		}
		else
		{
			mButtonAutoSkill.GetComponent<UISprite>().spriteName="active_auto";
			mButtonAutoSkill.GetComponent<UIButton>().normalSprite="active_auto";
			isAutoFight = true;
		}
		LongExistManager.Instance.isAutoFight=isAutoFight;
	}
	/// <summary>
	/// Speed-up needs VIP level 3 or higher; below that, only a tip is shown. When allowed, it
	/// flips the battle manager's flag and sets timeScale to 1.6 or 1 to match.
	/// </summary>
	void OnClickButtonSpeedUp(GameObject button)
	{
		int vipLevel=NetData.mPlayerData.mVipLevel;
		if(vipLevel<3)
		{
            UiHelper.showTips(Locallanguage.Get("vip_003_1"), Color.yellow);
		}else{
			if(OrcBattleManager.Instance.speedUpPlay)
			{
				OrcBattleManager.Instance.speedUpPlay = false;
				mButtonSpeedUp.GetComponent<UISprite>().spriteName="inactive";
				mButtonSpeedUp.GetComponent<UIButton>().normalSprite="inactive";
			}
			else
			{
				OrcBattleManager.Instance.speedUpPlay = true;
				mButtonSpeedUp.GetComponent<UISprite>().spriteName="active_jiasu";
				mButtonSpeedUp.GetComponent<UIButton>().normalSprite="active_jiasu";
			}
			Time.timeScale=(OrcBattleManager.Instance.speedUpPlay?1.6f:1);
		}
	}
	
	/// <summary>
	/// Turns auto-fight on and locks the button pressed and disabled; unlike the toggle, this does
	/// not write the flag to LongExistManager.
	/// </summary>
	public void forceAutoFight(){
		isAutoFight = true;
		mButtonAutoSkill.GetComponent<UIButton>().SetState(UIButtonColor.State.Pressed,true);
		mButtonAutoSkill.GetComponent<UIButton>().isEnabled=false;
	}
	
	/// <summary>
	/// Picks the caster by a fixed GameObject name (one for skill 6, one for skill 5, a default for
	/// the rest). It starts LiveStateSkilling only if the caster is not already skilling and both
	/// skill checks pass.
	/// </summary>
	private void castUiSkill(int skillId)
	{
		GameObject masterGo=null;
		if(skillId==6){
			masterGo = GameObject.Find("SK_MB_Hero_yingxia_mate"); 
		}else if(skillId==5){
			masterGo = GameObject.Find("SK_HMA_Puluomixiusi"); 
		}else{
			masterGo = GameObject.Find("mon_orcWarrior_master");
		}
		            
		            
		            NPCControl  masterBaseProp = masterGo.GetComponent<NPCControl>(); 
		            
				
		            if(!(masterBaseProp.voState is LiveStateSkilling)&&masterBaseProp.skills[skillId].cdCondition()&&masterBaseProp.skills[skillId].castCondition()){
		                masterBaseProp.voState.transferState(new LiveStateSkilling(masterGo,null,skillId));
		            }
	}
	
	/// <summary>
	/// Player UI skills fire only with auto-fight on and in PROGRESS. Enemy UI skills fire in
	/// PROGRESS or PROGRESS_GUIDE whether or not auto-fight is on.
	/// </summary>
	void Update () {
		if(isAutoFight && Time.frameCount%10==0 && OrcBattleManager.Instance.battleStatus==BattleStatus.PROGRESS )
		{
			foreach(HeroAndSkill curSkill in OrcBattleManager.Instance.uiSkillList)
			{
				doAutoSkill(curSkill.hero,curSkill.skill);
			}
		}
		//敌人控制我方的自动小技能。
		if(Time.frameCount%10==0)
		{
			if(OrcBattleManager.Instance.battleStatus==BattleStatus.PROGRESS || OrcBattleManager.Instance.battleStatus==BattleStatus.PROGRESS_GUIDE){
				foreach(HeroAndSkill curSkill in OrcBattleManager.Instance.enemyUiSkills){
					doAutoSkill(curSkill.hero,curSkill.skill);
				}
			}
		}
		
		// Scene 102 uses the initAminiMap layout and scene 103 the invade layout; in any other
		// scene, this refresh places no markers.
		if(Time.frameCount%10==0&&OrcBattleManager.Instance.battleStatus==BattleStatus.PROGRESS)
		{
			if(LongExistManager.Instance.getSceneId()==102)
			{
				initAminiMap(OrcBattleManager.Instance.masterGo,false);
				HashSet<GameObject> enemyVos=OrcBattleManager.Instance.livingObjs.Get((int)RaceType.CAMP_ALL_MONSTER);
				foreach(GameObject mGo in enemyVos){
					if(mGo==null||mGo.GetComponent<VoStatusControll>().voState is LiveStateDie){
						continue;
					}
					initAminiMap(mGo);
				}
			}
			else if(LongExistManager.Instance.getSceneId()==103)
			{
				fixUpdateEnemyInvadeMinimap(OrcBattleManager.Instance.masterGo,false);
				HashSet<GameObject> enemyVos=OrcBattleManager.Instance.livingObjs.Get((int)RaceType.CAMP_ALL_MONSTER);
				foreach(GameObject mGo in enemyVos){
					fixUpdateEnemyInvadeMinimap(mGo);
				}
			}
		}
		
		if(endGoldCount>currentGoldCount)
		{
			currentGoldCount++;
			mLabelCoin.text = currentGoldCount.ToString();
		}
		
		// When _daStartTime reaches DA_TIME, the gray effect turns off and timeScale returns to
		// 1.6 or 1. Until then, it grows by Time.fixedDeltaTime per rendered frame; with a step of
		// 0.02, reaching 0.8 takes 40 frames.
		if(OrcBattleManager.Instance._daStartTime>=DA_TIME && Camera.main.GetComponent<SceneGray>().enabled==true )
		{
            Camera.main.GetComponent<SceneGray>().enabled = false;
            Time.timeScale = OrcBattleManager.Instance.speedUpPlay ? 1.6f : 1; 
        }else if(OrcBattleManager.Instance._daStartTime<DA_TIME){
			OrcBattleManager.Instance._daStartTime+= Time.fixedDeltaTime;
		}
		// The loop runs backwards so RemoveAt keeps the lower indexes valid. Once its count
		// reaches DA_TIME, a caster goes back to layer 0 with its direct children, scales to 1 and
		// gets its Animator speed from the cooldown rate. An entry whose object is gone is just
		// removed.
		for(int i=OrcBattleManager.Instance.daGos.Count-1;i>=0;i--)
		{
			DaObj aDaGo=OrcBattleManager.Instance.daGos[i]; 
			if(aDaGo.elapseTime<DA_TIME){
				aDaGo.elapseTime+= Time.fixedDeltaTime;
			}
			else{
				GameObject go=aDaGo.daGo;
				 if (go == null)
                {
                    OrcBattleManager.Instance.daGos.RemoveAt(i);
                    continue;
                }
              go.layer = 0;
                foreach(Transform child in go.transform)
				{
					child.gameObject.layer=0;
				}
				iTween.ScaleTo(go,iTween.Hash(
					"scale",Vector3.one,
					"time",0.3f,
					"easyType",iTween.EaseType.linear,
					"looptype",iTween.LoopType.none
					));
                // The Animator speed is the inverse of the rate, so a rate of 0.8 gives 1.25.
                go.GetComponent<Animator>().speed = 1.0f / go.GetComponent<VoStatusControll>().getSkillCdRate();
                OrcBattleManager.Instance.daGos.RemoveAt(i);
			}
		}
		
	}
	
	/// <summary>
	/// Does nothing when big skills are off, or when the unit is missing or in LiveStateDie,
	/// LiveStatePathing, LiveStateFollow or LiveStateYun. Otherwise it fires only if the skill's
	/// cooldown and cast checks both pass.
	/// </summary>
	public void doAutoSkill(GameObject myGameObj,HeroSkillBase skillEntity)
	{
		if(!enableBigSkill)
		{
			return;
		}
        if (myGameObj == null || myGameObj.GetComponent<VoStatusControll>().voState is LiveStateDie || myGameObj.GetComponent<VoStatusControll>().voState is LiveStatePathing || myGameObj.GetComponent<VoStatusControll>().voState is LiveStateFollow || myGameObj.GetComponent<VoStatusControll>().voState is LiveStateYun)
		{
			return ;
		}
		
		VoStatusControll touchAITerms=myGameObj.GetComponent<VoStatusControll>();
		


		if(skillEntity.cdCondition() && skillEntity.castCondition())
		{
            GameObject singleTarget = null;
			// The target comes from the current state: the attackee while preparing an attack or
			// skilling, the chase target, or the attacker in the hurt and jump states.
			if(touchAITerms.voState!=null&&touchAITerms.voState is LiveStatePrepareAttack)
            {
				singleTarget = ((LiveStatePrepareAttack)touchAITerms.voState).getAttackee(); 
			}else if(touchAITerms.voState!=null&&touchAITerms.voState is LiveStateSkilling){
				singleTarget = ((LiveStateSkilling)touchAITerms.voState).getAttackee();
			}else if(touchAITerms.voState!=null&&touchAITerms.voState is LiveStateChase){
				singleTarget = ((LiveStateChase)touchAITerms.voState).getTarget();
			}else if(touchAITerms.voState!=null&&touchAITerms.voState is LiveStateHurt){
				singleTarget = ((LiveStateHurt)touchAITerms.voState).getAttacker();
			}else if(touchAITerms.voState!=null&&touchAITerms.voState is LiveStateHurtJump){
				singleTarget = ((LiveStateHurtJump)touchAITerms.voState).getAttacker();
			}else if(touchAITerms.voState!=null&&touchAITerms.voState is LiveStateJump){
				singleTarget = ((LiveStateJump)touchAITerms.voState).getAttacker();
			}else if(touchAITerms.voState!=null&&touchAITerms.voState is LiveStateHurtPao){
				singleTarget = ((LiveStateHurtPao)touchAITerms.voState).getAttacker();
			}
			
			// With no living target, the first result of a 12-unit search of the opposing camp is
			// used. A human-warrior caster searches monsters; every other race searches human
			// warriors.
			if(singleTarget==null ||singleTarget.GetComponent<VoStatusControll>().voState is LiveStateDie)
			{
				 Vector3 myPos = myGameObj.transform.position ;
                 int myRace;
                if (touchAITerms.raceType == (int)RaceType.CAMP_ALL_HUMAN_WARRIOR) 
                    myRace = (int)RaceType.CAMP_ALL_MONSTER;
                else 
                    myRace = (int)RaceType.CAMP_ALL_HUMAN_WARRIOR ;
                List<GameObject> targets = OrcFindTargetManager.searchTargets(myPos, myRace, 12.0f);
                if (targets != null && targets.Count > 0)
                {
                    singleTarget = targets[0];
							} 
			}
			
			// A target beyond getDaDistance drops the cast, and mySp and the skill stay untouched.
			if(singleTarget == null  || Vector3.Distance(singleTarget.transform.position,myGameObj.transform.position)>touchAITerms.getDaDistance())
			{
				return ;
			}
			Vector3 toTargetVec = singleTarget.transform.position - myGameObj.transform.position;
            myGameObj.transform.forward = toTargetVec;
            touchAITerms.voState.transferState(new LiveStateSkilling(myGameObj,singleTarget,skillEntity)); 
			touchAITerms.mySp = 0;
            skillEntity.resetDa();
			start(myGameObj);


      
        }
    }
    /// <summary>
    /// Enlarges the caster to 1.3, grays the scene, and moves the caster and its direct children to
    /// layer 20. It resets _daStartTime so Update undoes all this after DA_TIME.
    /// </summary>
    public void start(GameObject aGo)
    {
        iTween.ScaleTo(aGo, iTween.Hash(
				"scale", new Vector3(1.3f,1.3f,1.3f),
				"time", 0.3f,
				"easyType", iTween.EaseType.linear,
				"looptype", iTween.LoopType.none
				));
        Camera.main.GetComponent<SceneGray>().enabled = true;
        aGo.layer = 20;
        foreach (Transform child in aGo.transform)
        {
            child.gameObject.layer = 20;
        }
		OrcBattleManager.Instance._daStartTime = 0;
		// Time runs at 0.1, or 0.16 under speed-up, while the caster's Animator runs 10 times
		// faster. The caster therefore animates at about 1 or 1.6 times real speed.
		Time.timeScale=0.1f*(OrcBattleManager.Instance.speedUpPlay?1.6f:1);
        aGo.GetComponent<Animator>().speed = 10;
        OrcBattleManager.Instance.daGos.Add(new DaObj(aGo));
    }
	
	/// <summary>
	/// Sets the master's current z as the minimap start and lastEnemyZ as its end, then places
	/// markers for the master and every monster.
	/// </summary>
	public void initMinimapVos(float lastEnemyZ)
	{
		float minZ = OrcBattleManager.Instance.masterGo.transform.position.z;
		float maxDistance = lastEnemyZ-minZ;
		_minZ = minZ;
		_maxDistance = maxDistance;
		
		initAminiMap(OrcBattleManager.Instance.masterGo,false);
		HashSet<GameObject> enemyVos=OrcBattleManager.Instance.livingObjs.Get((int)RaceType.CAMP_ALL_MONSTER);
		foreach(GameObject mGo in enemyVos){
			initAminiMap(mGo);
		}
	}
	//每10帧regain一次。
	//战斗开始时就要验成数值。
	private void initAminiMap(GameObject aGo,bool isEnemy=true)
	{
		if(aGo==null||aGo.GetComponent<VoStatusControll>().voState is LiveStateDie)
		{
			return ;
		}
		float curX = aGo.transform.position.x;
		float curZ = aGo.transform.position.z;
		float tipY = (curZ - _minZ )/ _maxDistance * 170 + 15;
		float tipX = (20 +curX * 4);
		
		int uuid= aGo.GetComponent<VoStatusControll>().uuid;		
		if(!minimapSprite.ContainsKey(uuid))
		{
			int nextDepth=NGUITools.CalculateNextDepth(miniMapWidget);
			UISprite masterMini=NGUITools.AddSprite(miniMapWidget,uiAtlas,"masterPoint",int.MaxValue);
			masterMini.type = UIBasicSprite.Type.Simple;
			if(isEnemy)
			{
				masterMini.spriteName="enemy_tip";
			}else{
				masterMini.spriteName="my_tip";
			}
			masterMini.depth=nextDepth;
			masterMini.transform.localPosition = new Vector3(tipY, tipX, 0);
			masterMini.transform.localScale=Vector3.one;
			masterMini.MakePixelPerfect();
			minimapSprite.Add(uuid,masterMini);
		}else{
			minimapSprite[uuid].transform.localPosition = new Vector3(tipY, tipX, 0);
		}

	}

	/// <summary>
	/// Switches to the invade layout: fixed _minZ 20.86 and span 35.34, a different background
	/// sprite, and a repositioned 200x150 marker area.
	/// </summary>
	public void initEnemyInvadeMinimap()
	{
		_minZ=20.86f;
		_maxDistance=35.34f;
		miniMapBg.spriteName="minimap_invade";
		miniMapBg.gameObject.transform.localPosition=new Vector3(miniMapBg.gameObject.transform.localPosition.x,-75.8f,0);
		miniMapBg.MakePixelPerfect();
		miniMapWidget.transform.localPosition=new Vector3(miniMapWidget.transform.localPosition.x,-142.6f,0);
		miniMapWidget.GetComponent<UIWidget>().SetDimensions(200,150);
	}
	
	//专门为第三关进攻关卡做的
	private void fixUpdateEnemyInvadeMinimap(GameObject aGo,bool isEnemy=true)
	{
		if(aGo==null||aGo.GetComponent<VoStatusControll>().voState is LiveStateDie)
		{
			return ;
		}
		float curX = aGo.transform.position.x;
		float curZ = aGo.transform.position.z;
		float tipX = ( _maxDistance-(curZ - _minZ )) / _maxDistance * 170 + 12;
		float tipY = (curX +4)/25 * 180;
		
		int uuid= aGo.GetComponent<VoStatusControll>().uuid;		
		if(!minimapSprite.ContainsKey(uuid))
		{
			int nextDepth=NGUITools.CalculateNextDepth(miniMapWidget);
			UISprite masterMini=NGUITools.AddSprite(miniMapWidget,uiAtlas,"masterPoint",int.MaxValue);
			masterMini.type = UIBasicSprite.Type.Simple;
			if(isEnemy)
			{
				masterMini.spriteName="enemy_tip";
			}else{
				masterMini.spriteName="my_tip";
			}
			masterMini.depth=nextDepth;
			masterMini.transform.localPosition = new Vector3(tipX, tipY, 0);
			masterMini.transform.localScale=Vector3.one;
			masterMini.MakePixelPerfect();
			minimapSprite.Add(uuid,masterMini);
		}else{
			minimapSprite[uuid].transform.localPosition = new Vector3(tipX, tipY, 0);
		}
		
	}
	
	/// <summary>
	/// Destroys a unit's marker and drops its entry; an unknown uuid is ignored.
	/// </summary>
	public void removeMinimapObj(int uuid)
	{
		if(minimapSprite.ContainsKey(uuid))
		{
			UISprite mini=minimapSprite[uuid];
			GameObject.Destroy(mini.gameObject);
			minimapSprite.Remove(uuid);
			
		}
	}

    private void CharacterRandomNameButtonOnClickHandler(GameObject sender)
    {
        string randomName = RandomName.GetName();

        input_CharacterName.value = randomName;
    }

    private void Input_CharacterNameOnClickHandler(GameObject target)
    {
        this.StartCoroutine("DelaySetCharacterName");
    }

    /// <summary>
    /// Clears the Guild_020 text when the field is clicked. It checks again one frame later, so
    /// that text is cleared even if it reappears during that frame.
    /// </summary>
    private IEnumerator DelaySetCharacterName()
    {
        if (input_CharacterName.value == Locallanguage.Get("Guild_020")) { 
            input_CharacterName.value = string.Empty;
        }
        yield return null;
        if (input_CharacterName.value == Locallanguage.Get("Guild_020"))
        {
            input_CharacterName.value = string.Empty;
        }
    }

    // 在编辑框值改变时改变字体颜色
    private void Input_CharacterNameOnChangeHandler()
    {
        if (input_CharacterName.value != Locallanguage.Get("Guild_020"))  //如果输入不为默认值
        {
            input_CharacterName.label.color = Color.white;
        }
        else
        {
            input_CharacterName.label.color = new Color(141f / 255, 153f / 255, 187f / 255);
        }
        if (input_CharacterName.value != Locallanguage.Get("Guild_020") && input_CharacterName.value.Length > 14) ///如果输入不为默认值并且超过十四个字
        {
            StringBuilder sb = new StringBuilder(input_CharacterName.value);
            input_CharacterName.value = sb.ToString(0, 14);
        }
    }

      /// <summary>
      /// An empty name or the Guild_020 text only shows a tip. Without a connection, it restores
      /// time scale, the UI camera and sound, disables the main camera's listener, and returns to
      /// login. Otherwise, it sends the name as the create-character event.
      /// </summary>
      private void CharacterStartButtonOnClickHandler(GameObject target)
      {
          if (input_CharacterName.value == Locallanguage.Get("Guild_020") || string.IsNullOrEmpty(input_CharacterName.value))
          {
              UiHelper.showTips(Locallanguage.Get("Guild_020"), Color.yellow);
              
          }
          else if (!NetWorkManager.GameConnected)
          {
              UiHelper.showTips(Locallanguage.Get("co_066"), Color.yellow);
              Time.timeScale = 1;
              UIManager.mInstance.uiCamera.gameObject.SetActive(true);
              UIManager.mInstance.CloseAll();
              SoundManager.Instance.OpenSound();
              SoundManager.Instance.gameObject.SetActive(true);
              AudioListener mainListener = Camera.main.GetComponent<AudioListener>();
              mainListener.enabled = false;

              GameManager.Instance.BackToLoginPanel();

          }
          else
          {
              //发送创建角色事件，传入角色名字
              Messenger<string>.Invoke(ClientNetEvent.C2SCreateCharacter.ToString(), input_CharacterName.value);
          }
      }
}
/// <summary>
/// Pairs a caster queued by start with the time counted since then; Update removes the pair once
/// elapseTime reaches DA_TIME.
/// </summary>
public class DaObj{
	public DaObj(GameObject pDaGo){
		this.daGo = pDaGo;
		this.elapseTime = 0;
	}
	public GameObject daGo{get;set;}
	public float elapseTime{get;set;}
}
