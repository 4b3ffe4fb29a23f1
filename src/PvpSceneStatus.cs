/*
 * Runs a multiplayer PvP match scene. OnWait clears the UI, records the PvP scene id, shows the
 * PvP loading panel and loads the MultiPvp level. OnEnter then spawns and registers every player,
 * subscribes to the start push, reports the local hero's ready stats and marks the battle as not
 * started. The start push places each hero at its server position, attaches the follow camera,
 * opens the battle UI and marks the battle in progress. Player data is shared through
 * PvpDataManager and PvpManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game.module.battle;
using game.core;


public class PvpSceneStatus : PartBase<PvpSceneType>
{
	private static Predicate<BeanPvpPlayer> pr;
    public PvpSceneStatus() 
    {

    }

    public override void OnWait()
    {
        base.OnWait();
		
		UIManager.mInstance.CloseAll();
		SingletonUnity<LongExistManager>.Instance.setSceneId(ConstGame.PVP_ID);
		PvpLoadingPanel panel = UIManager.mInstance.Open<PvpLoadingPanel>(HudType.PvpLoadingPanel, PanelCloseType.None);
		Application.LoadLevel("MultiPvp");
    }

    public override void OnEnter()
    {
        base.OnEnter();
		// loadPlayers must run before sendReadyMsg, because initPlayer sets the
		// PvpManager.masterGo that the ready message reads.
		loadPlayers();
		UIManager.mInstance.AddOpen(HudType.LoadingPanel, PanelCloseType.Manual);
		// Subscribing before the ready message goes out means a start push sent in answer finds
		// its handler.
		Messenger<PushPvpSceneStart>.AddListener(ServerNetEvent.PushPvpSceneStart.ToString(), ReceivePushPvpSceneStart);
		sendReadyMsg();
		SingletonUnity<PvpManager>.Instance.BattleStatus = BattleStatus.NOTSTART;
		SoundManager.Instance.PlayMusic(203);
    }

	void sendReadyMsg()
	{
		// Needs masterGo, which initPlayer sets only for the local player's id.
		PlayerStatusController controller = SingletonUnity<PvpManager>.Instance.masterGo.GetComponent<PlayerStatusController>();
		int hp = controller.myHp;
		int sp = controller.mySp;
		// The ready message carries the inverse of the cooldown rate; for example, a rate of 0.8
		// is sent as 1.25.
		float skillCdRate = 1.0f/controller.getSkillCdRate();
		Singleton<SecretCore>.Instance.SendLoadPvpSceneReady(hp, sp, skillCdRate);

	}

    public override void OnExit()
    {
		// Pairs with the subscription made in OnEnter.
		Messenger<PushPvpSceneStart>.RemoveListener(ServerNetEvent.PushPvpSceneStart.ToString(), ReceivePushPvpSceneStart);
        base.OnExit();
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
    }

	//收到服务端注册完成
	public void ReceivePushPvpSceneStart(PushPvpSceneStart msg)
	{
		// Hides the loading panel added in OnEnter, then places the heroes and starts the battle.
		UIManager.mInstance.Close(HudType.LoadingPanel, PanelCloseType.Hidden);
		beginBattle(msg.position_info);
	}
	
   	void initCamera()
	{
		
		
	}
	
	//玩家们初始化
	void loadPlayers()
	{
		// These are the spawn centres for each side. Each hero is scattered by up to one unit on x
		// and z, so a left hero lands with x between 1.68 and 3.68.
		float leftBorn_x = 2.68f;
		float leftBorn_z = -10.39f;
		float rightBorn_x = -2.72f;
		float rightBorn_z = 11.27f;
		PushPvpStart serverInfo = Singleton<SecretCore>.Instance.pvpPlayerInfo;
		//初始化本地的玩家信息
		Dictionary<int, PvpPlayerBean> pvpPlayerMap = new Dictionary<int, PvpPlayerBean>();
		// A new player map and new living-object sets replace those of any earlier match. Sets 0
		// and 1 collect the heroes of race 0 and race 1.
		Singleton<PvpDataManager>.Instance.pvpPlayerMap = pvpPlayerMap;

		Singleton<PvpDataManager>.Instance.livingObjs = new Map<int, System.Collections.Generic.HashSet<GameObject>>();
		HashSet<GameObject> leftSet = new HashSet<GameObject>();
		HashSet<GameObject> rightSet = new HashSet<GameObject>();
		Singleton<PvpDataManager>.Instance.livingObjs.Bind(0, leftSet);
		Singleton<PvpDataManager>.Instance.livingObjs.Bind(1, rightSet);


		//找出自己的列表，来决定谁是0，谁是1
		BeanPvpPlayer beanMe = serverInfo.left_pvp_player.Find(delegate(BeanPvpPlayer A)
        {
            if (A.id == NetData.mPlayerData.mID)
                return true;
            return false;
        });
		// If the local id is not in the left list, the local player is on the right and the races
		// swap (left 1, right 0), so the local team is race 0.
		int leftRace = 0;
		int rightRace = 1;
		SingletonUnity<PvpManager>.Instance.MySide = PVP_SIDE.LEFT;
		if(beanMe == null)
		{
			leftRace = 1;
			rightRace = 0;
			SingletonUnity<PvpManager>.Instance.MySide = PVP_SIDE.RIGHT;
		}
		// uuid runs on across both lists; for example, two left and two right players get 1, 2 and
		// then 3, 4.
		int uuid = 1;
		foreach(BeanPvpPlayer serverPlayer in serverInfo.left_pvp_player)
		{
			//创建heroGo
			int heroTid = serverPlayer.hero.template_id;
            OrcHeroModel heroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(heroTid);
			UnityEngine.Object obj = Resources.Load(heroModel.model);
			float rx = leftBorn_x+UnityEngine.Random.Range(-1.0f, 1.0f);
			float rz = leftBorn_z + UnityEngine.Random.Range(-1.0f, 1.0f);
			GameObject heroGo = GameObject.Instantiate(obj, new Vector3(rx,0.0f,rz), Quaternion.identity) as GameObject;
			initPlayer(serverPlayer, heroGo, leftRace, uuid++,PVP_SIDE.LEFT);
		}
		foreach(BeanPvpPlayer serverPlayer in serverInfo.right_pvp_player)
		{
			//创建heroGo
			int heroTid = serverPlayer.hero.template_id;
            OrcHeroModel heroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(heroTid);
			UnityEngine.Object obj = Resources.Load(heroModel.model);
			float rx = rightBorn_x+UnityEngine.Random.Range(-1.0f, 1.0f);
			float rz = rightBorn_z+UnityEngine.Random.Range(-1.0f, 1.0f);
			GameObject heroGo = GameObject.Instantiate(obj, new Vector3(rx,0.0f,rz), Quaternion.identity) as GameObject;
			initPlayer(serverPlayer, heroGo, rightRace, uuid++,PVP_SIDE.RIGHT);
			
		}
		
	}

	void initPlayer(BeanPvpPlayer aServerPlayer, GameObject heroGo, int theRace,int uuid,PVP_SIDE aSide)
	{
		PlayerStatusController controller = heroGo.AddComponent<PlayerStatusController>();
		controller.PlayerId = aServerPlayer.id;
		int heroTid = aServerPlayer.hero.template_id;
		HeroCore heroCore;
		
		//自己
		if(NetData.mPlayerData.mID == aServerPlayer.id)
		{
			// The local player's HeroCore comes from its own PlayerCore, while other players'
			// cores are built from the server's hero info by initHeroCore.
			heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroTid);
			SingletonUnity<PvpManager>.Instance.masterGo = heroGo;
		}
		//别人
		else
		{
			heroCore = initHeroCore(aServerPlayer.hero);//服务器给的信息初始化热core，因为没有背包信息
		}

        OrcHeroModel model = CTable<int, OrcHeroModel, OrcHeroList>.Find(heroTid);
        OrcHeroBean bean = OrcGamePlay.genereateHeroBean(model,heroCore);
		controller.heroModel = model;
		controller.heroBean = bean;
		controller.MyPvpSide = aSide;
        controller.heroCore = heroCore;
		controller.voState = new PvpStateIdle(heroGo);
		controller.raceType = theRace;
		controller.myHp = bean.hp;
		controller.mySp = bean.init_sp;
		controller.uuid = uuid;
		controller.InitFirst();
        PvpPlayerBean pvpBean = new PvpPlayerBean();
		pvpBean.id = aServerPlayer.id;
		pvpBean.name = aServerPlayer.name;
		pvpBean.heroGo = heroGo;
        pvpBean.hero_info = heroCore;
		// Dictionary.Add throws on a repeated player id, so each id may appear only once across
		// both server lists.
		Singleton<PvpDataManager>.Instance.pvpPlayerMap.Add(aServerPlayer.id ,pvpBean);
		// The hero joins the living set of its race, not of its screen side.
		Singleton<PvpDataManager>.Instance.livingObjs.Get(theRace).Add(heroGo);
	}
	
	//服务端的信息，目前缺少了背包信息

	HeroCore initHeroCore(game.module.question.IOHeroSimpleInfo heroNetInfo)
	{
		// Builds the core from the server's hero info; the rune attributes are then rebuilt from
		// rune_info alone.
		HeroCore heroCore = new HeroCore(heroNetInfo.template_id, heroNetInfo.level, heroNetInfo.star_count, heroNetInfo.advance_grade,
		                                -1, -1, heroNetInfo.equip_info, heroNetInfo.skill_level, false,false);
		heroCore.mRuneAttributes.Clear();
        if (heroNetInfo.rune_info.Count > 0)
        {
            int k = 0, m = 0;
			for (int i = 0; i < heroNetInfo.rune_info.Count; ++i)
            {
                ItemsModel itemT = CTable<int, ItemsModel, ItemsList>.Find(heroNetInfo.rune_info[i]);
                string attributes = itemT.function;
                // Each rune item's function string is split on '-', and every piece adds an amount
                // m to attribute key k. Repeated keys add up, so pieces giving 5 and 3 for one key
                // store 8.
                string[] singleAttribute = attributes.Split(new[] { '-' });
                for (int w = 0; w < singleAttribute.Length; ++w)
                {
                    heroCore.GetAttributeAddition(itemT, singleAttribute[w], out m, out k);
                    if (heroCore.mRuneAttributes.ContainsKey(k))
                        heroCore.mRuneAttributes[k] += m;
                    else
                        heroCore.mRuneAttributes.Add(k, m);
                }
            }
           
        }
        return heroCore;
		
	}
	//开始战斗
	void beginBattle(List<BeanPvpPlayerMoveInfo> positionInfoList)
	{
		// Stays null if the local id is missing from the position list, which leaves the camera
		// without a target.
		GameObject masterGo = null;
		foreach(BeanPvpPlayerMoveInfo info in positionInfoList)
		{
			int playerId = info.player_id;
			List<float> start_position = info.start_position;
			// Indexing throws for a player id that loadPlayers did not register.
			PvpPlayerBean bean = Singleton<PvpDataManager>.Instance.pvpPlayerMap[playerId];
			bean.heroGo.transform.position = new Vector3(start_position[0],0.0f, start_position[1]);
			// The move target is set to the start point and isMoving is cleared, so the hero
			// starts at rest on its server position.
			bean.heroGo.GetComponent<PlayerStatusController>().moveTargetPosition = new Vector3(start_position[0], 0.0f, start_position[1]);
			bean.heroGo.GetComponent<PlayerStatusController>().isMoving = false;
			bean.initPosition = start_position;
            bean.SpeedUpRate = info.speed_up;
			if(playerId == NetData.mPlayerData.mID)
			{
				masterGo = bean.heroGo;
			}
		}
		//加载镜头的东西
		String raw_shark_str = "30_1_2_-90_12_28_0.1_10";
		// The eight underscore-separated tokens are read by position into the camera fields below.
		// They are parsed with InvariantCulture so that '0.1' reads with a dot under any locale.
		String[] toks = raw_shark_str.Split(new char[] { '_' });
		Component mainCamera = Camera.main.gameObject.AddComponent<MouseFollow_ForRPG_CSharp>();
		((MouseFollow_ForRPG_CSharp)mainCamera).target = masterGo;
		((MouseFollow_ForRPG_CSharp)mainCamera).ZoomSpeed = float.Parse(toks[0], System.Globalization.CultureInfo.InvariantCulture);
		((MouseFollow_ForRPG_CSharp)mainCamera).MovingSpeed = float.Parse(toks[1], System.Globalization.CultureInfo.InvariantCulture);
		((MouseFollow_ForRPG_CSharp)mainCamera).RotateSpeed = float.Parse(toks[2], System.Globalization.CultureInfo.InvariantCulture);
		((MouseFollow_ForRPG_CSharp)mainCamera).RotateAngle = float.Parse(toks[3], System.Globalization.CultureInfo.InvariantCulture);
		((MouseFollow_ForRPG_CSharp)mainCamera).distance = float.Parse(toks[4], System.Globalization.CultureInfo.InvariantCulture);
		((MouseFollow_ForRPG_CSharp)mainCamera).ViewAngle = float.Parse(toks[5], System.Globalization.CultureInfo.InvariantCulture);
		((MouseFollow_ForRPG_CSharp)mainCamera).shakeIntensity = float.Parse(toks[6], System.Globalization.CultureInfo.InvariantCulture);
		((MouseFollow_ForRPG_CSharp)mainCamera).count = float.Parse(toks[7], System.Globalization.CultureInfo.InvariantCulture);
		


		//打开PvpUiMain，并绑定头像和血条等
        UIManager.mInstance.Open(new[]{HudType.PvpMainPanel, HudType.TipsPanel});
		PvpUiMain main = UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel);
		main.InitHead();
		main.InitPlayerIcons();
		main.InitHpBars();
        main.InitSkillIcons();
		main.InitMiniMaps();

		// Progress is set only after the positions, camera and battle UI are ready.
		SingletonUnity<PvpManager>.Instance.BattleStatus = BattleStatus.PROGRESS;
		
	}
}
