/*
 * Runs a multi-wave invasion battle. `start` builds the scene, spawns heroes lifted out of view
 * and queues staggered reveal coroutines. After that, either the guide dialogue or `formalStart`
 * spawns wave 0 and sets BATTLE. Meanwhile `update` pans the camera along z to `zMax` and back to
 * the master, then reattaches the follow camera. `winCheck` counts survivors every 30 frames. A
 * cleared wave leads either to the next wave after 3 seconds, via ADJUST, or to the win. Losing
 * every hero ends in loss. Reward items are split across waves, and guide steps pause time until
 * `guideCallBack` runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class WheelGamePlay : OrcGamePlay
{
	private bool do_next;
	private float _elapse_time;
	/// <summary>
	/// Set once the forward pan passes `zMax`.
	/// </summary>
	private bool isCameraMoveLeft = false;
	/// <summary>
	/// Set once the return pan reaches the master and the follow camera is rebuilt; after that
	/// `update` only adds time.
	/// </summary>
	private bool isCameraMoveRight= false;
	/// <summary>
	/// Index into the "-"-separated `monster_wave` list; it also picks the reward share and the
	/// wave tips.
	/// </summary>
	private int wave_index;
	private EnemyInvadeModel enemyInvadeModel;
	/// <summary>
	/// One counter numbers the heroes and the enemies of every wave, so uuids stay unique for the
	/// battle.
	/// </summary>
	private int voUUid;
	private Vector3 camera_init_position = new Vector3 (-5.96f, 7.53f, 38.56f);
	private Vector3 camera_init_rotate = new Vector3 (37f, 90f, 0f);
	/// <summary>
	/// World z at which the opening pan turns back.
	/// </summary>
	private float zMax = 59f;
	/// <summary>
	/// Saved by `start` and parsed later by `resetCamera`.
	/// </summary>
	private string cameraSetStr;
    public WheelStatus wheel_status;
    private List<GameObject> birthFxList;

	private bool _isCameraMove2 = true;
	
	//奖励物品总数和已分配数
	private int rewardItemCount;
	/// <summary>
	/// Running total handed out in the first two waves; the last wave gets what is left.
	/// </summary>
	private int hasRewardCount;

	//指导剧情进度
	private int guide_step = 1;
	/// <summary>
	/// True when this player has not yet seen guide 106.
	/// </summary>
	private bool guide_play=false;
	/// <summary>
	/// Created on the first guide display and reused after that.
	/// </summary>
	private GameObject chatGuideGo;
	public WheelGamePlay(OrcBattleManager pBattleMng):base(pBattleMng){
		
	} 
    //开始计网轮回
	public override void winCheck(){
		// Checks run only on every 30th frame.
		if(UnityEngine.Time.frameCount%30!=0)return;
		if(wheel_status == WheelStatus.BATTLE){
			HashSet<GameObject> enemyObjs = _battleManager.livingObjs.Get((int)BattleOrcType.ENEMY_RACE);
			// While the status is ADJUST or IDLE this block is skipped, so a cleared wave is
			// handled once before the next one spawns.
			bool clearFlag = this.checkEnemyClear(enemyObjs);
			if(clearFlag){
				//如果已经打完本波的怪物，重置我方位置
				GameObject master = SingletonUnity<OrcBattleManager>.Instance.masterGo;
				if(master!=null){
					VisibleObjectState vos = master.GetComponent<VoStatusControll>().stateMap[VO_STATE.PATHING];
					((LiveStatePathing)vos).retsetPathStart();
				}
				// With "11-12-13", clearing the third wave makes `wave_index` 3, which equals the
				// length, so the battle is won.
				string[] waveStrs=enemyInvadeModel.monster_wave.Split(new char[]{'-'});
				wave_index = wave_index + 1;
				if(wave_index>=waveStrs.Length){
					//结束战斗
					HashSet<GameObject> myObjs = _battleManager.livingObjs.Get((int)BattleOrcType.MY_RACE);	
					wheel_status = WheelStatus.WIN;	
					_battleManager.battleStatus = BattleStatus.END;
					_battleManager.StartCoroutine(this.battleWin(myObjs));
					//去掉摄像机
					Transform follow_camera =  Camera.main.transform.Find("follow_camera");
					if(follow_camera!=null){
						UnityEngine.Object.Destroy(follow_camera.gameObject);
					}	
				}
				else{
					int generateWaveId = int.Parse(waveStrs[wave_index]);
					// The next wave spawns after the coroutine's 3-second wait. ADJUST holds off
					// further wave checks until then.
					SingletonUnity<OrcBattleManager>.Instance.StartCoroutine(this.delayRefreshNextWave(generateWaveId));	
					this.wheel_status = WheelStatus.ADJUST;			
				}	
			}
			// The loss check uses the same all-dead test on the player's side and runs even in a
			// pass that just cleared a wave.
			bool myClearFlag = this.checkEnemyClear(_battleManager.livingObjs.Get((int)BattleOrcType.MY_RACE));
			if(myClearFlag)
			{
				_battleManager.battleStatus = BattleStatus.END;
				_battleManager.StartCoroutine(this.battleLoose());	
			}
		}
	}
    //移动摄像机
	public override void update(){
		// Accumulated each frame and not read anywhere else in this class.
		_elapse_time += UnityEngine.Time.deltaTime;
		if(!isCameraMoveLeft){
			MouseFollow_ForRPG_CSharp mf = Camera.main.gameObject.GetComponent<MouseFollow_ForRPG_CSharp>();
			if(mf!=null){
				// The follow component is removed so it cannot move the camera during the scripted
				// pan.
				UnityEngine.Object.Destroy(mf);
			}
			// Forward pan at 8 units per second: from the start z of 35 to `zMax` 59 takes about 3
			// seconds of scaled time.
			Camera.main.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,Camera.main.transform.position.z+Time.deltaTime*8f);
			if(Camera.main.transform.position.z> zMax)
			{
				isCameraMoveLeft = true;
				// The hero birth effects are destroyed when the pan reaches its far end.
				foreach(GameObject fx in birthFxList){
					UnityEngine.Object.Destroy(fx);
				}
				// When the guide is on, the next guide entry shows at the far end of the pan.
				if(guide_play)
				{
					playGuide();
				}
			}
			UnityEngine.Debug.Log("camera z:"+Camera.main.transform.position.z);
		}else if(!isCameraMoveRight){
			Camera.main.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,Camera.main.transform.position.z - Time.deltaTime*8f);
			// The return pan ends once the camera's z drops below the master's, so `masterGo` must
			// already be set.
			if(Camera.main.transform.position.z<_battleManager.masterGo.transform.position.z)
			{
				isCameraMoveRight = true;
				resetCamera();
			}
		}



	}
    //重置镜头为跟随状态
	private void resetCamera(){

		// Same eight-field `camera_set` format as the stage config. The component is added fresh
		// because `update` destroyed the old one.
		string[] cameraArray = cameraSetStr.Split (new char[]{'_'});
		//创建摄像机并KAISHI跟随
		MouseFollow_ForRPG_CSharp mf = Camera.main.gameObject.AddComponent<MouseFollow_ForRPG_CSharp> ();
		mf.target = _battleManager.masterGo;
		mf.ZoomSpeed = float.Parse (cameraArray [0], System.Globalization.CultureInfo.InvariantCulture);	
		mf.MovingSpeed = float.Parse (cameraArray [1], System.Globalization.CultureInfo.InvariantCulture);
		mf.RotateSpeed = float.Parse (cameraArray [2], System.Globalization.CultureInfo.InvariantCulture);
		mf.RotateAngle = float.Parse (cameraArray [3], System.Globalization.CultureInfo.InvariantCulture);
		mf.distance = float.Parse (cameraArray [4], System.Globalization.CultureInfo.InvariantCulture);
		mf.ViewAngle = float.Parse (cameraArray [5], System.Globalization.CultureInfo.InvariantCulture);
		mf.shakeIntensity = float.Parse (cameraArray [6], System.Globalization.CultureInfo.InvariantCulture);
		mf.count = float.Parse (cameraArray [7], System.Globalization.CultureInfo.InvariantCulture);
	}
    //开始战斗
	public override void start (int gamePlayId){
        birthFxList = new List<GameObject>();
		//读取当前计网进度
		int stageId = SingletonUnity<LongExistManager>.Instance.getStageId();
		// This row supplies the scene, path, hero birth points, camera setup and wave list for the
		// whole battle.
		enemyInvadeModel = CTable<int,EnemyInvadeModel,EnemyInvadeList>.Find(stageId);
		_battleManager.camera_set = enemyInvadeModel.camera_set;
		//--加载场景--
		//load map
		UnityEngine.Object mapObj = Resources.Load(enemyInvadeModel.scene);
		GameObject scene = UnityEngine.Object.Instantiate(mapObj) as GameObject;		
		//load way
		UnityEngine.Object wayObj = Resources.Load(enemyInvadeModel.way_path);
		GameObject waypath = (GameObject)UnityEngine.Object.Instantiate(wayObj,Vector3.zero,Quaternion.identity);
		//override
		_battleManager.pathVec3 = waypath.GetComponent<iTweenPath>().nodes;
		_battleManager.wayPath = "path";
		_battleManager.uiSkillList = new List<HeroAndSkill>();
		_battleManager.enemyUiSkills = new List<HeroAndSkill>();
		//加载本关掉落物品的数量
		if(Singleton<SecretCore>.Instance.RewardList.Count>0)
		{
			foreach(game.module.question.ProtoItemInfoRaw one in Singleton<SecretCore>.Instance.RewardList){
				if(one.template_id<1100)continue;//跳过绿水晶
				// Only template ids of 1100 and above add to the reward total.
				rewardItemCount +=one.count;
			}

		}

		//adjust position
		string mapBornPosStr =enemyInvadeModel.born_position;
		//parse
		string [] mapBornPosStrArr = mapBornPosStr.Split(new char []{'|'});
		List<int> heroIds =  SingletonUnity<LongExistManager>.Instance.getHeroIds();
			
		HashSet<GameObject> livingSet ;
		livingSet = new HashSet<GameObject>();	
		List<GameObject> myGos = new List<GameObject>();
		//生成位置和战场对象绑定
		_battleManager.livingObjs.Bind((int)BattleOrcType.MY_RACE,livingSet);		
			
		GameObject master = null;
		float minAttackDis = 8f;
		voUUid = 1;
		for (int i = 0; i < heroIds.Count; i ++) {	
				int heroId = heroIds [i];
				
				//--生成主角--创建位置
				//随机水平位置
				string[] aPos = mapBornPosStrArr[i].Split(new char[]{'_'});
				float x = float.Parse(aPos[0], System.Globalization.CultureInfo.InvariantCulture);
				float y = float.Parse(aPos[1], System.Globalization.CultureInfo.InvariantCulture);
				//让站位抖动一下
				float x1 = UnityEngine.Random.Range(-0.5f,0.5f) + x;
				float y1 = UnityEngine.Random.Range(-0.5f,0.5f) + y;
				OrcHeroModel oneHeroModel = CTable<int,OrcHeroModel,OrcHeroList>.Find (heroId);
				UnityEngine.Object hero = Resources.Load (oneHeroModel.model);
				// Spawned 100 units up, out of view; `delayShowOneHero` later drops each hero to
				// ground level.
				GameObject one = UnityEngine.Object.Instantiate (hero, new Vector3 (x1, 100, y1), Quaternion.identity) as GameObject;
				//set attributes
				one.tag = "race_my";
				VoStatusControll vo = one.AddComponent<VoStatusControll> ();
				vo.OwnPlayerId = NetData.mPlayerData.mID;
				vo.heroModel = oneHeroModel;
				vo.raceType = 0;
				vo.uuid = voUUid++;
				vo.skillIndex = 0;
				//initialize skill order
				initSkillOrder (oneHeroModel, vo);
				// The first hero, or any with a shorter attack distance than the current one,
				// becomes master.
				if (master == null || oneHeroModel.attack_distance < minAttackDis) {
						minAttackDis = oneHeroModel.attack_distance;
						master = one;
						}
				HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore (heroId);
				vo.heroCore = heroCore;
				OrcHeroBean bean = genereateHeroBean (oneHeroModel, heroCore);
				vo.heroBean = bean;
				//invade 计网没有外置影响因素
				vo.myHp = bean.hp;
						vo.mySp = bean.init_sp;
						
				livingSet.Add (one);
				myGos.Add(one);
				SingletonUnity<OrcBattleManager>.Instance.myBaseInfoList.Add(new HeroSimpleInfoBean(vo.uuid,heroId,heroCore.mLevel,heroCore.mQuality,heroCore.mStar));

		}
		_battleManager.masterGo = master;
		//摄影机一开始有个特效，用移动一台摄影机来代替
		Camera.main.transform.position = new Vector3(-9.07f,8.62f,35f);
		Camera.main.transform.rotation = Quaternion.Euler(38, 90, 0);
		//创建摄像机并KAISHI跟随
		cameraSetStr = enemyInvadeModel.camera_set;
		
		//初始化主角的AI
		foreach (GameObject one in livingSet) {	
				initStatus (one);
		}
		//UI
		SingletonUnity<OrcUiManager>.Instance.battle();
		//播放背景音乐
		OrcAudioManager.Instance.PlayMusic (401);
			
        // --initialize data --
		//指导剧情
		if(!NetData.mPlayerData.SpecialGuildList.Contains(106))
		{
			guide_play = true;
		}
		delayShowHeros(myGos);

        // IDLE makes `winCheck` do nothing until `formalStart` sets BATTLE.
        wheel_status = WheelStatus.IDLE;
		SingletonUnity<PanelBattleScript>.Instance.initEnemyInvadeMinimap();
	}
	
	private void delayShowHeros(List<GameObject> myGos)
	{
		//逐个显示英雄
		float totalDelayTime = 0;
		for(int i=0;i<myGos.Count;i++)
		{
			// Heroes appear every 0.5 s: three heroes show at 0, 0.5 and 1.0 s, and
			// `totalDelayTime` becomes 1.5.
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine(this.delayShowOneHero(myGos[i],i*0.5f));
			totalDelayTime +=0.5f;
		}
		//播放动画要在英雄全部出来之后
		if(guide_play)
		{
			// The first guide entry, or the first wave, waits until every hero has been shown.
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine(this.playGuide(totalDelayTime));
		}
		else
		{
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine(this.formalStart(totalDelayTime));
		}
	}


	private IEnumerator playGuide(float totalDelayTime)
	{
		yield return new WaitForSeconds(totalDelayTime);
		if(chatGuideGo==null)
		{
			chatGuideGo = SingletonUnity<OrcUiManager>.Instance.openChatGuide();
		}
		this.playGuide();
	}
	private void playGuide()
	{
		chatGuideGo.SetActive(true);
		// `hero_type` 1 shows the master's name and icon. Type 2 shows the last monster of the
		// current wave. Any other value leaves both empty.
		EnemyInvadeGuideModel guideConfigModel = CTable<int,EnemyInvadeGuideModel,EnemyInvadeGuideList>.Find(guide_step);
		string heroName = string.Empty;
		string heroIcon = string.Empty;
		if(guideConfigModel.hero_type==1)
		{
			VoStatusControll myVScript = _battleManager.masterGo.GetComponent<VoStatusControll>();
			int heroId = myVScript.heroModel.id;
			HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore (heroId);
			heroName = Locallanguage.Get (heroCore.heroModel.name_id);
			heroIcon = heroCore.heroModel.icon;
		}
		else if(guideConfigModel.hero_type==2)
		{

			string[] waveStrs=enemyInvadeModel.monster_wave.Split(new char[]{'-'});
			int generateWaveId = int.Parse(waveStrs[wave_index]);
			EnemyInvadeBattleModel eibModel=   CTable<int,EnemyInvadeBattleModel,EnemyInvadeBattleList>.Find(generateWaveId);
			string monsters = eibModel.monsters;
			string [] monsterArr =  monsters.Split(new char[]{'-'});
			int monsterId = int.Parse(monsterArr[monsterArr.Length - 1]);
			MonsterModel mm =  CTable<int,MonsterModel,MonsterList>.Find(monsterId);
			HeroModel heroModel =  CTable<int,HeroModel,HeroList>.Find(mm.hero);
			heroName = Locallanguage.Get(heroModel.name_id);
			heroIcon = heroModel.icon;
		}
		string captionStr = Locallanguage.Get(guideConfigModel.desp);

		//init ui
		BattleChatGuidePanel bgp = chatGuideGo.GetComponent<BattleChatGuidePanel>();
		bgp.InitUi(heroName,captionStr,guideConfigModel.hero_type,heroIcon,this.guideCallBack);
		// Pausing time also stops `WaitForSeconds` coroutines and the camera pan until
		// `guideCallBack` restores it.
		Time.timeScale = 0;
	}
	public void guideCallBack()
	{
		Time.timeScale = 1;
		// Dismissing step 1 starts the first wave. Reaching 4 or 6 shows the next entry at once,
		// and 5 or 7 shows a tip. Other entries come from the pan end and the wave refresh.
		guide_step = guide_step + 1;
		if(guide_step==2)
		{
			this.formalStart();
		}
		if(guide_step==4)
		{
			this.playGuide();
		}
		if(guide_step==5)
		{
			UiHelper.showTips(Locallanguage.Get("battle_invade_2"),Color.yellow);
		}
		if(guide_step==6)
		{
			this.playGuide();
		}
		
		if(guide_step==7)
		{
			UiHelper.showTips(Locallanguage.Get("battle_invade_3"),Color.yellow);
		}
	}


	private IEnumerator formalStart(float totalDelayTime)
	{
		yield return new WaitForSeconds(totalDelayTime);
		formalStart();
	}
	private void formalStart()
	{
		// Always starts from the first wave of `monster_wave`.
		wave_index = 0;
		string[] waveStrs=enemyInvadeModel.monster_wave.Split(new char[]{'-'});
		int generateWaveId = int.Parse(waveStrs[wave_index]);
		this.generateEnemy (generateWaveId);
		if (_battleManager.battleStatus == BattleStatus.NOTSTART) {
			_battleManager.battleStatus = BattleStatus.PROGRESS;
		}
		UiHelper.showTips(Locallanguage.Get("battle_invade_1"),Color.yellow);
		wheel_status = WheelStatus.BATTLE;
	}
	//延时刷出下次
	private IEnumerator delayRefreshNextWave(int oneWaveId){		
		yield return new WaitForSeconds(3f);
		this.generateEnemy(oneWaveId);
		wheel_status = WheelStatus.BATTLE;
		// With the guide on, each new wave shows a guide entry instead of the wave tips.
		if(guide_play)
		{
			this.playGuide();
		}
		else{
			//提示新消息
			if(wave_index==1){
				UiHelper.showTips(Locallanguage.Get("battle_invade_2"),Color.yellow);
			}
			else if(wave_index ==2){
				UiHelper.showTips(Locallanguage.Get("battle_invade_3"),Color.yellow);
			}
		}
	}
	
	//生成敌人
	private void generateEnemy(int oneWaveId){
			
		Debug.Log("generateEnemy,waveId="+oneWaveId);
		EnemyInvadeBattleModel oneInvadeWaveConf =  CTable<int,EnemyInvadeBattleModel,EnemyInvadeBattleList>.Find(oneWaveId);				
		string monster_position = oneInvadeWaveConf.monster_position;
		string monsters = oneInvadeWaveConf.monsters;
		string[] monster_positionArr = monster_position.Split(new char[]{'|'});
		string[] monstersArr = monsters.Split(new char[] { '-' });
		int positionKindLen = monster_positionArr.Length;
		// Monsters are spread evenly over the position slots: 6 monsters over 3 slots gives 2 per
		// slot.
		int oneTypePerMonsters = monstersArr.Length / positionKindLen;
		HashSet<GameObject> livingSet ;
		//清空上次出怪
		livingSet = _battleManager.livingObjs.Get((int)BattleOrcType.ENEMY_RACE);
		if (livingSet == null) {
			livingSet = new HashSet<GameObject>();
			_battleManager.livingObjs.Bind ((int)BattleOrcType.ENEMY_RACE, livingSet);
		} else {
			livingSet.Clear ();
		}

		//计算奖品的分配
		//前两波各掉落1/4奖品，剩余的奖品集中在最后一波的最后一个怪物掉落
		int drop_count = 0;
		int drop_index = 0;
		// With 10 reward items, waves 0 and 1 each drop 10/4 = 2 on a random monster. Any later
		// wave drops the remaining 6 on its last monster.
		if(wave_index==0 ||wave_index ==1)
		{
			drop_count = rewardItemCount/4;
			hasRewardCount+=drop_count;
			drop_index = UnityEngine.Random.Range(0,monstersArr.Length);
		}
		else{
			drop_count = rewardItemCount - hasRewardCount;
			drop_index = monstersArr.Length-1;
		}

		
		int eachMonsterNum = 0;
		//按照配置的数组，生成怪物
		foreach (string one in monstersArr) {
            int monsterId = int.Parse(one);
            int column = eachMonsterNum / oneTypePerMonsters;
            // Leftover monsters go to the last slot: with 7 monsters and 3 slots, the seventh has
            // column 3, clamped to slot 2.
            int sortIndex = column >= positionKindLen ? positionKindLen - 1 : column;//根据排列整合
            string[] position = monster_positionArr[sortIndex].Split(new char[] { '_' });
            //最大偏移值
            float x = UnityEngine.Random.Range(-4f, 4f) + float.Parse(position[0], System.Globalization.CultureInfo.InvariantCulture);
            float y = UnityEngine.Random.Range(-4f, 4f) + float.Parse(position[1], System.Globalization.CultureInfo.InvariantCulture);
						MonsterModel monsterModel = CTable<int,MonsterModel,MonsterList>.Find(monsterId);
						OrcHeroModel oneHeroModel = CTable<int,OrcHeroModel,OrcHeroList>.Find(monsterModel.hero);
						UnityEngine.Object myObj = Resources.Load(oneHeroModel.model);
						GameObject enemy = UnityEngine.Object.Instantiate(myObj,new Vector3(x,0,y),Quaternion.identity) as GameObject;
						//精英添加特效
						if(monsterModel.halo==1)
						{
							// Elite monsters get a ring effect parented at their origin.
							UnityEngine.Object haloObj = Resources.Load("Fx/Common_EliteRing");
							GameObject haloGo = (GameObject)UnityEngine.Object.Instantiate(haloObj,Vector3.zero,Quaternion.identity);
							haloGo.transform.parent = enemy.transform;
							haloGo.transform.localPosition = Vector3.zero;
						}
						enemy.tag = "race_enemy";
						VoStatusControll voAi = enemy.AddComponent<VoStatusControll>();
						voAi.heroModel = oneHeroModel;
						voAi.monsterModel = monsterModel;
						voAi.raceType = 1;
						voAi.uuid = voUUid ++;
						voAi.skillIndex = 0;
						//initialize skill order
						initSkillOrder(oneHeroModel,voAi);
						//掉落本波分配的奖励
						if(eachMonsterNum==drop_index)
						{
							// Only the monster at `drop_index` carries this wave's reward share.
							voAi.dropCount = drop_count;
						}
						initStatus(enemy);
						// Wave monsters start at full HP and zero energy.
						voAi.myHp = voAi.getMaxHp();
						voAi.mySp = 0;
						SingletonUnity<OrcBattleManager>.Instance.enemyBaseInfoList.Add(new HeroSimpleInfoBean(voAi.uuid,monsterModel.hero,monsterModel.lv,monsterModel.quality,monsterModel.star));

						livingSet.Add(enemy);
						eachMonsterNum ++;

				}
						

	}
	
	//show hero 效果
	private IEnumerator delayShowOneHero(GameObject aHero,float delayTime){
		yield return new WaitForSeconds(delayTime);
		//显示蓄力效果

        
        Vector3 targetPosition = new Vector3(aHero.transform.position.x,0,aHero.transform.position.z);
        UnityEngine.Object fxChargeObj =  Resources.Load ("Fx/Atemisi_20011_Attack1_01");
        GameObject fxChargeGo = (GameObject)UnityEngine.Object.Instantiate(fxChargeObj,targetPosition,Quaternion.identity);
        birthFxList.Add(fxChargeGo);
        yield return new WaitForSeconds(0.3f);
		aHero.transform.position = targetPosition;
	}
	/// <summary>
	/// Player heroes start idle. Each enemy gets a chase state over a list of the heroes present
	/// when it spawns.
	/// </summary>
	protected override void initStatus(GameObject aGo){
			VoStatusControll voc = aGo.GetComponent<VoStatusControll> ();
			if ((int)BattleOrcType.MY_RACE == voc.raceType) {
					voc.voState = new LiveStateIdle(aGo);
			} else if ((int)BattleOrcType.ENEMY_RACE == voc.raceType) {				
				System.Collections.ArrayList chasePosition = new System.Collections.ArrayList ();
				HashSet<GameObject> myGos = _battleManager.livingObjs.Get((int)BattleOrcType.MY_RACE);
				foreach(GameObject oneGo in myGos){
					chasePosition.Add(oneGo);
				}
				voc.voState = new LiveStateChase (aGo, chasePosition,true);	
			}
	}
	//检查是否清除敌人
	private bool checkEnemyClear(HashSet<GameObject> gos){
		//find if cleared
		bool clearFlag = false;
		if(gos==null){
			return true;
		}
		int _tempCount = 0;
		foreach(GameObject one in gos){
			if(one ==null)continue;
			VoStatusControll vos = one.GetComponent<VoStatusControll>();
			if(vos.voState is LiveStateDie)continue;
			++_tempCount;
		}
		if (_tempCount > 0) { 
			return false;		
		} else {		
			return true;
		}
	}
}
