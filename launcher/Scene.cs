// The launcher's part of the engine: makes the objects that the game's scenes hold, as the engine
// does when it loads a scene file. The game ships no scene files; each object here is one that the
// code finds in its scene and that nothing in the code adds (FindObjectOfType, SingletonUnity<T>,
// static instances set in Awake), with the values an inspector would set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Launcher
{
    public static class Scene
    {
        /// <summary>The address of the server slot the first scene picks.</summary>
        public const string ServerAddress = "127.0.0.1";

        /// <summary>GameManager's isGM, as the inspector of a GM build sets it (the launcher's --gm).</summary>
        public static bool GM;

        /// <summary>
        /// Makes the first scene: the GameManager object (kept across scene loads by GameManager.Init)
        /// with ConfigrationManager, OutLog, TimerAction, MessageDispatcher, AnimatorManager (which the
        /// heroes' models play their actions through), the sound player and the login and notification
        /// bridges (TALNORELLogin, TALNORELNotification), the UI Root under it with UIManager, its UI
        /// camera and the lobby notice (NotificationTips, which UIManager binds by its HudRes row), and
        /// the LongExistManager. GameManager is
        /// added last: its Awake starts the game and reaches UIManager.mInstance, which UIManager's own
        /// Awake sets. Later scene loads go to Load.
        /// </summary>
        public static GameObject Build(string serverAddress = ServerAddress)
        {
            Clear();
            EngineHost.SceneLoader = Load;
            // The guide's marks on a button: the guide adds them when it finds none (ModuleGuideManager.Register).
            if (!EngineHost.AddedByCode.Contains(typeof(BtnGuide)))
                EngineHost.AddedByCode.Add(typeof(BtnGuide));
            Prefabs();

            GameObject root = new GameObject("GameManager");

            ConfigrationManager configration = root.AddComponent<ConfigrationManager>();
            configration.configrationData = new ConfigrationManager.ConfigrationData();
            configration.configrationData.languageType = LanguageType.English;
            configration.configrationData.serverData = new ConfigrationManager.ServerData();
            configration.configrationData.serverData.serverType = ServerType.Local;
            configration.configrationData.serverData.ip = new string[6];
            configration.configrationData.serverData.ip[(int)ServerType.Local] = serverAddress;
            configration.configrationData.outLogConfig = new OutLog.OutLogConfig();
            configration.configrationData.outLogConfig.writeToFile = true;
            configration.configrationData.outLogConfig.writeToConsole = false;

            root.AddComponent<OutLog>();
            root.AddComponent<TimerAction>();
            root.AddComponent<MessageDispatcher>();
            root.AddComponent<AnimatorManager>();

            GameObject sound = Child(root, "SoundManager");
            SoundManager soundManager = sound.AddComponent<SoundManager>();
            soundManager.MusicAudio = sound.AddComponent<AudioSource>();
            soundManager.SoundFxAudio = sound.AddComponent<AudioSource>();

            GameObject uiRoot = Child(root, "UI Root");
            uiRoot.AddComponent<UIRoot>();
            GameObject cameraObject = Child(uiRoot, "Camera");
            Camera camera = cameraObject.AddComponent<Camera>();
            UICamera uiCamera = cameraObject.AddComponent<UICamera>();
            UICamera.currentCamera = camera;
            UIManager uiManager = uiRoot.AddComponent<UIManager>();
            uiManager.uiCamera = uiCamera;
            // Built hidden: UIManager's start binds it to its row, which shows it for good.
            GameObject tipsObject = Child(uiRoot, "Prefab_NotificationTips");
            tipsObject.SetActive(false);
            NotificationTips tips = tipsObject.AddComponent<NotificationTips>();
            tips.label_Content = Label(tipsObject, "label_Content");
            tips.go_Background = Button(tipsObject, "go_Background");
            tips.playtween = tipsObject.AddComponent<UIPlayTween>();

            Child(root, "TALNORELLogin").AddComponent<TALNORELLogin>();
            // The payment bridge, which the recharge panel subscribes to.
            Child(root, "TALNORELPayment").AddComponent<TALNORELPayment>();
            Child(root, "TALNORELNotification").AddComponent<TALNORELNotification>();

            new GameObject("LongExistManager").AddComponent<LongExistManager>();

            GameManager gameManager = root.AddComponent<GameManager>();
            gameManager.uiCamera = camera;
            gameManager.isGM = GM;
            gameManager.SceneTest = false;
            return root;
        }

        static bool built;

        /// <summary>
        /// What the clips hold that the code reveals and the project does not ship: the animation
        /// events of the clips that the code waits for; and TextureLoader's folder of textures.
        /// </summary>
        static void Prefabs()
        {
            if (!EngineHost.TextureFolders.Contains("Texture/"))
                EngineHost.TextureFolders.Add("Texture/");
            // The summoner's call clip shows the summon's result halfway.
            EngineHost.AnimationEvents["Attack0_01"] = new List<KeyValuePair<string, float>> { new KeyValuePair<string, float>("ShowCallEffect", 0.5f) };
        }

        /// <summary>
        /// Empties what a new process starts without and a scene built earlier in this one left in
        /// statics: the engine's objects, the sockets and their resend table, every singleton, the
        /// data tables (each CTable's rows, read again by the next start) and every Messenger's
        /// listeners (the net classes add theirs at each start, and two starts would answer twice).
        /// </summary>
        public static void Clear()
        {
            EngineHost.Reset();
            // Only a scene built before opens sockets (and a new process logs no closing).
            if (built)
                NetWorkManager.CloseSocket(-1);
            built = true;
            NetWorkManager.needResendGameMessageDictionary.Clear();
            const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            foreach (object singleton in SingletionManager.singletonList)
                typeof(Singleton<>).MakeGenericType(singleton.GetType()).GetField("instance", statics).SetValue(null, null);
            SingletionManager.singletonList.Clear();
            // The login bridge adopts its scene object once a process (TALNORELLogin.Instance).
            typeof(TALNORELLogin).GetField("_instance", statics).SetValue(null, null);
            typeof(TALNORELLogin).GetField("_instanceConstructed", statics).SetValue(null, false);
            foreach (Type type in typeof(Singleton<>).Assembly.GetTypes())
            {
                if (type.BaseType != null && type.BaseType.IsGenericType && !type.ContainsGenericParameters
                    && type.BaseType.GetGenericTypeDefinition() == typeof(CTable<,,>))
                {
                    ((IDictionary)type.GetField("table", statics).GetValue(null)).Clear();
                    type.GetField("list", statics).SetValue(null, null);
                }
            }
            ((IDictionary)typeof(Messenger).GetField("eventTable", statics).GetValue(null)).Clear();
            // The generic Messengers are those that the game's code names (its member references).
            Module module = typeof(Messenger).Module;
            for (int row = 1; ; row++)
            {
                MemberInfo member;
                try { member = module.ResolveMember(0x0A000000 | row); }
                catch (ArgumentOutOfRangeException) { break; }
                catch (Exception) { continue; }
                Type owner = member.DeclaringType;
                if (owner != null && owner.IsGenericType && owner.Namespace == null && owner.Name.StartsWith("Messenger`"))
                    ((IDictionary)owner.GetField("eventTable", statics).GetValue(null)).Clear();
            }
        }

        /// <summary>
        /// Makes the objects of a scene that the code loads by name. The Login and Main scenes hold a
        /// StatusSetting, which enters the game state that loaded them; dynamicLoad is the battle scene;
        /// Map_Lobby01 and Map_Lobby02 are the town by day and by night (SceneRes, loaded by LobbyStatus);
        /// MultiPvp is the legion war's scene.
        /// </summary>
        public static void Load(string level)
        {
            switch (level)
            {
                case "Login":
                case "Main":
                    new GameObject("StatusSetting").AddComponent<StatusSetting>();
                    break;
                case "dynamicLoad":
                    BuildBattle();
                    break;
                case "BattleOnce":
                    BuildBattleOnce();
                    break;
                case "Map11":
                    BuildSecret();
                    break;
                case "Map_Lobby01":
                case "Map_Lobby02":
                    BuildLobby();
                    break;
                case "MultiPvp":
                    BuildPvp();
                    break;
                case "TimeTurntable":
                    BuildTurntable();
                    break;
            }
            // Once the level is in (the next frame, after the code that loaded it has gone on), what
            // waits for the end of loading runs (LoadHelper: hiding the loading panel, the town's guide).
            SingletonUnity<TimerAction>.Instance.DoAction(0f, Singleton<LoadHelper>.Instance.Load);
        }

        /// <summary>
        /// The one-fight battle scene (BattleOnce, the arena's replay): its way (WayInfo) of two points,
        /// the start, where the heroes' arrival finds the enemy, and the fight's stand ahead of it; the
        /// camera rig (CameraObject) with the main camera and the big skill's effect; BattleHelper and PauseShow; and StatusSetting,
        /// which enters the state that loaded the scene.
        /// </summary>
        static void BuildBattleOnce()
        {
            GameObject way = new GameObject("WayInfo");
            way.SetActive(false);
            WayInfo wayInfo = way.AddComponent<WayInfo>();
            WayType[] types = { WayType.OnFindEvent, WayType.OnFight };
            for (int i = 0; i < types.Length; i++)
            {
                WayPoint point = Child(way, "WayPoint" + i).AddComponent<WayPoint>();
                point.wayType = types[i];
                point.Init(new PointModel { type = types[i], position = new Vector3(0, 0, 6 * i), direction = Vector3.forward, predirection = Vector3.forward });
                wayInfo.wayList.Add(point);
            }
            way.SetActive(true);

            GameObject rig = new GameObject("CameraObject");
            rig.SetActive(false);
            GameObject mainCamera = Child(rig, "Main Camera");
            mainCamera.tag = "MainCamera";
            CameraObject cameraObject = rig.AddComponent<CameraObject>();
            cameraObject.mCamera = mainCamera.AddComponent<Camera>();
            mainCamera.AddComponent<AudioListener>();
            cameraObject.obj_bigSkill_Fx = Child(rig, "BigSkillFx");
            rig.SetActive(true);

            // The helper heroes' assist (BattleHelper), which each hero's skill start asks.
            new GameObject("BattleHelper").AddComponent<BattleHelper>();
            // The pause of the scene while a big skill shows (PauseShow).
            new GameObject("PauseShow").AddComponent<PauseShow>();
            new GameObject("StatusSetting").AddComponent<StatusSetting>();
        }

        /// <summary>
        /// The time turntable's 3D scene, which TimeTurntableStatus loads over the town: its
        /// camera, the gear with the three balls (TurntableBtn, with a collider that a tap hits) in
        /// TimeTurntableScene's order with their title points, the summoner (SummonerAnimator on an
        /// Animator) and the scene's AnimatorManager. TimeTurntableScene opens the panel as it wakes.
        /// </summary>
        static void BuildTurntable()
        {
            GameObject root = new GameObject("TimeTurntableScene");
            root.SetActive(false);
            TimeTurntableScene scene = root.AddComponent<TimeTurntableScene>();
            scene.mainCamera = Child(root, "Camera").AddComponent<Camera>();
            scene.gearFarther = Child(root, "gear");
            scene.gearFarther.AddComponent<TweenRotation>();
            foreach (TurntableType type in scene.TurntableTypeList)
            {
                GameObject ball = Child(scene.gearFarther, "ball_" + type);
                ball.AddComponent<BoxCollider>();
                ball.AddComponent<TurntableBtn>().turntableType = type;
                scene.BallList.Add(ball.transform);
                scene.PointList.Add(Child(root, "point_" + type).transform);
            }
            GameObject summoner = Child(root, "summoner");
            scene.summoner = summoner.transform;
            scene.summonerAnimator = summoner.AddComponent<SummonerAnimator>();
            scene.summonerAnimator.animator = summoner.AddComponent<Animator>();
            scene.summonerAnimator.skinnedMeshRendererList = new List<SkinnedMeshRenderer>();
            root.AddComponent<AnimatorManager>();
            root.SetActive(true);
        }

        /// <summary>The town's buildings: the parts that CodeString.GetLobbyName names.</summary>
        static readonly PartType[] Buildings =
        {
            PartType.Home, PartType.WorldTree, PartType.TimeTurntable, PartType.Mailbox, PartType.SecretMap,
            PartType.MoneyExp, PartType.Pvp, PartType.Shop, PartType.Compose, PartType.TowerMap,
            PartType.Society, PartType.Rank, PartType.Quartermaster,
        };

        /// <summary>
        /// The town: a 3D ModuleButton on each building (its mesh, whose material the rim light
        /// changes, and a collider that a tap hits), named as NameManager.SetLobbyName names it,
        /// Lobby and the PartType's number; a tap opens the building's part. The main camera, which
        /// the guide camera copies, and GuideCamera, which draws a building's guide above the mask.
        /// </summary>
        static void BuildLobby()
        {
            GameObject mainCamera = new GameObject("Main Camera");
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();
            new GameObject("GuideCamera").AddComponent<GuideCamera>();
            foreach (PartType part in Buildings)
            {
                GameObject building = new GameObject("Lobby" + (int)part);
                building.AddComponent<MeshRenderer>();
                building.AddComponent<BoxCollider>();
                // The quartermaster's building is its own kind (its idle animations play by the
                // animation's events, which nothing here fires).
                ModuleButton button = part == PartType.Quartermaster ? building.AddComponent<ModuleButtonQuartermaster>() : building.AddComponent<ModuleButton>();
                button.partype = part;
            }
        }

        /// <summary>
        /// The legion war's scene (MultiPvp): its StatusSetting (which enters PvpSceneStatus), the
        /// main camera that follows the character's hero (gray while it is dead), and PvpManager on
        /// GameControll (the gods' war's battle, CraftStatus, loads this scene too and puts its
        /// CraftManager there instead).
        /// </summary>
        static void BuildPvp()
        {
            new GameObject("StatusSetting").AddComponent<StatusSetting>();
            GameObject mainCamera = new GameObject("Main Camera");
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();
            mainCamera.AddComponent<SceneGray>().enabled = false;
            new GameObject("GameControll").AddComponent<PvpManager>();
        }

        static GameObject Child(GameObject parent, string path)
        {
            GameObject at = parent;
            foreach (string name in path.Split('/'))
            {
                Transform found = at.transform.Find(name);
                if (found == null)
                {
                    GameObject go = new GameObject(name);
                    go.transform.parent = at.transform;
                    found = go.transform;
                }
                at = found.gameObject;
            }
            return at;
        }

        /// <summary>A button: a sprite with a collider, as NGUI's buttons are made.</summary>
        static GameObject Button(GameObject parent, string path)
        {
            GameObject go = Child(parent, path);
            go.AddComponent<UISprite>();
            go.AddComponent<BoxCollider>();
            go.AddComponent<UIButton>();
            return go;
        }

        static UILabel Label(GameObject parent, string path)
        {
            return Child(parent, path).AddComponent<UILabel>();
        }

        /// <summary>
        /// The battle scene (dynamicLoad): the main camera that the battle's follow script drives,
        /// the battle music player, and DonotDestroyOrc with its UI Root (the UI camera, the start,
        /// battle, result and pause panels that OrcUiManager finds by path), OrcUiManager, and
        /// OrcBattleManager, whose Awake needs the rest and whose Start starts the scene's game play.
        /// The battle panel holds the character name box that the opening shows and the boss's blood bar.
        /// </summary>
        static void BuildBattle()
        {
            GameObject mainCamera = new GameObject("Main Camera");
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();
            mainCamera.AddComponent<AudioListener>();
            mainCamera.AddComponent<SceneGray>().enabled = false;

            GameObject audio = new GameObject("OrcAudioManager");
            OrcAudioManager audioManager = audio.AddComponent<OrcAudioManager>();
            audioManager.MusicAudio = audio.AddComponent<AudioSource>();
            audioManager.SoundFxAudio = audio.AddComponent<AudioSource>();

            // Built inactive and shown whole, so that each script wakes with the scene's wiring in
            // place, as a scene file loads.
            GameObject orc = new GameObject("DonotDestroyOrc");
            orc.SetActive(false);
            GameObject uiRoot = Child(orc, "UI Root");
            uiRoot.AddComponent<UIRoot>();
            GameObject cameraObject = Child(uiRoot, "Camera");
            Camera uiCamera = cameraObject.AddComponent<Camera>();
            uiCamera.orthographic = true;
            cameraObject.AddComponent<UICamera>();

            GameObject startPanel = Child(uiRoot, "StartPanel");
            GameObject startButton = Button(startPanel, "ButtonStart");

            GameObject panelBattle = Child(uiRoot, "PanelBattle");
            PanelBattleScript battle = panelBattle.AddComponent<PanelBattleScript>();
            battle.mBtnPause = Button(panelBattle, "AnchorTopLeft/TopLeft/ButtonPause").GetComponent<UIButton>();
            battle.mLabelTime = Label(panelBattle, "AnchorTopLeft/TopLeft/LabelTime");
            battle.mLabelCoin = Label(panelBattle, "AnchorTopLeft/TopLeft/LabelCoin");
            battle.mLabelBox = Label(panelBattle, "AnchorTopLeft/TopLeft/LabelBox");
            battle.anchorTopRight = Child(panelBattle, "AnchorTopRight").AddComponent<UIWidget>();
            battle.mCurrentTurn = Child(panelBattle, "AnchorTopRight/CurrentTurn").AddComponent<UISprite>();
            battle.mMaxTurn = Child(panelBattle, "AnchorTopRight/MaxTurn").AddComponent<UISprite>();
            battle.miniMapWidget = Child(panelBattle, "AnchorTopRight/MiniMap");
            battle.miniMapWidget.AddComponent<UIWidget>();
            battle.miniMapBg = Child(panelBattle, "AnchorTopRight/MiniMap/MiniMapBg").AddComponent<UISprite>();
            battle.mHeroButtonGroup = Child(panelBattle, "AnchorBottomLeft/HeroButtonGroup").AddComponent<UIGrid>();
            battle.mButtonAutoSkill = Button(panelBattle, "AnchorBottomRight/ButtonAutoSkill");
            Label(battle.mButtonAutoSkill, "UI_LABEL");
            battle.mButtonSpeedUp = Button(panelBattle, "AnchorBottomRight/ButtonSpeedUp");
            Label(battle.mButtonSpeedUp, "UI_LABEL");
            // The box count's tip that a dropped box flies to, and the tip shown when the way first
            // meets the enemy.
            battle.BoxTipGo = Child(panelBattle, "AnchorTopLeft/TopLeft/BoxTip");
            battle.BoxTipGo.AddComponent<UISprite>();
            battle.GameStartTipGo = Child(panelBattle, "AnchorCenterTop/GameStartTip");
            battle.GameStartTipGo.AddComponent<UILabel>();
            battle.GameStartTipGo.SetActive(false);
            GameObject enemyTip = Child(panelBattle, "AnchorCenterTop/enemy_tip");
            enemyTip.AddComponent<UILabel>();
            enemyTip.AddComponent<TweenScale>().enabled = false;
            enemyTip.AddComponent<TweenAlpha>().enabled = false;
            enemyTip.SetActive(false);
            Child(panelBattle, "HeroHpBarGroup");
            // The boss's blood bar (an instance of the BossBlood prefab), hidden until a boss battle shows it.
            battle.bossBloodGo = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BossBlood"));
            battle.bossBloodGo.transform.parent = Child(panelBattle, "AnchorCenterTop").transform;
            battle.bossBloodGo.SetActive(false);

            battle.module_inputName = Child(panelBattle, "module_inputName");
            UIInput input = Child(battle.module_inputName, "input_CharacterName").AddComponent<UIInput>();
            input.gameObject.AddComponent<BoxCollider>();
            input.label = Label(input.gameObject, "Label");
            input.value = Locallanguage.Get("Guild_020");
            battle.input_CharacterName = input;
            battle.go_CharacterRandomNameButton = Button(battle.module_inputName, "go_CharacterRandomNameButton");
            battle.go_CharacterConfirmButton = Button(battle.module_inputName, "go_CharacterConfirmButton");
            battle.module_inputName.SetActive(false);

            Button(Child(uiRoot, "PanelWinLoose"), "confirmBtn");
            Child(uiRoot, "PanelPause");

            OrcUiManager orcUiManager = orc.AddComponent<OrcUiManager>();
            orcUiManager.uiCamera = uiCamera;
            orc.SetActive(true);
            orc.SetActive(true);

            GameObject manager = new GameObject("OrcBattleManager");
            manager.SetActive(false);
            OrcBattleManager battleManager = manager.AddComponent<OrcBattleManager>();
            battleManager.mBtnStart = startButton.GetComponent<UIButton>();
            battleManager.bigSkillCamera = mainCamera.GetComponent<Camera>();
            manager.SetActive(true);
        }

        /// <summary>
        /// The secret realm's scene (Map11): its StatusSetting, the way the war walks (WayInfo: the
        /// point where the team is born and finds the copy's monsters, and the point of the fight), and SecretScene with its map and battle views, cameras
        /// and the four points' buttons and award chests (a click's OnClick reaches their CButtonBase);
        /// the map view's difficulty panel; the BattleHelper and PauseShow.
        /// </summary>
        static void BuildSecret()
        {
            GameObject way = new GameObject("WayInfo");
            way.SetActive(false);
            WayInfo wayInfo = way.AddComponent<WayInfo>();
            foreach (WayType type in new[] { WayType.OnFindEvent, WayType.OnFight })
            {
                WayPoint point = Child(way, "WayPoint" + wayInfo.wayList.Count).AddComponent<WayPoint>();
                point.wayType = type;
                point.pointModel = new PointModel { type = type, position = new Vector3(0, 0, 10 * wayInfo.wayList.Count), direction = Vector3.forward };
                wayInfo.wayList.Add(point);
            }
            way.SetActive(true);

            GameObject root = new GameObject("SecretScene");
            root.SetActive(false);
            SecretScene scene = root.AddComponent<SecretScene>();
            scene.objMap = Child(root, "Map");
            scene.objBattle = Child(root, "Battle");
            scene.tranWay = way.transform;
            scene.objMapCamera = Child(root, "Map/Camera");
            scene.objMapCamera.AddComponent<Camera>();
            scene.objBattleCamera = Child(root, "Battle/Main Camera");
            scene.objBattleCamera.tag = "MainCamera";
            scene.objBattleCamera.AddComponent<Camera>();
            // The battle camera's follow script (CameraObject.Instance), which the team's leader leads.
            scene.objBattleCamera.SetActive(false);
            CameraObject follow = scene.objBattleCamera.AddComponent<CameraObject>();
            follow.mCamera = scene.objBattleCamera.GetComponent<Camera>();
            follow.obj_bigSkill_Fx = Child(scene.objBattleCamera, "bigSkill_Fx");
            // Running from the start (no intro animation plays to call its SetRun).
            follow.isRun = true;
            scene.objBattleCamera.SetActive(true);
            scene.objViewUI = Child(root, "Map/ViewUI");
            scene.CurPointGuide = Child(root, "Map/CurPointGuide").transform;
            scene.moveFog = Child(root, "Map/MoveFog").AddComponent<SecretMoveFog>();
            for (int i = 0; i < 4; i++)
            {
                GameObject button = Child(root, "Map/Point" + i);
                button.transform.position = new Vector3(20 * i, 0, 0);
                button.AddComponent<BoxCollider>();
                SecretMapButton mapButton = button.AddComponent<SecretMapButton>();
                mapButton.tran = button.transform;
                scene.secretMapButtonList.Add(mapButton);
                GameObject award = Child(root, "Map/Award" + i);
                award.AddComponent<SphereCollider>();
                award.SetActive(false);
                SecretMapAward chest = award.AddComponent<SecretMapAward>();
                chest.Effect_Box = Child(award, "Effect_Box").transform;
                chest.Effect_BoxOpen = Child(award, "Effect_BoxOpen").AddComponent<FXBase>();
                award.SetActive(true);
                scene.secretMapAwardList.Add(chest);
            }
            root.SetActive(true);
            // The map view's UI (hidden with the map in a war): the difficulty panel
            // (SecretDifficultyPanel), whose choice of the SecretMap row (its page switch, a prefab
            // under Obj_Title) tells SecretScene the points.
            GameObject ui = Child(root, "Map/SecretUI");
            ui.SetActive(false);
            ui.AddComponent<UIRoot>();
            GameObject panelObject = Child(ui, "SecretDifficultyPanel");
            SecretDifficultyPanel panel = panelObject.AddComponent<SecretDifficultyPanel>();
            panel.Spr_Mask = Child(panelObject, "Spr_Mask").AddComponent<UISprite>();
            panel.Spr_Close = Button(panelObject, "Spr_Close").GetComponent<UISprite>();
            panel.Btn_title = Button(panelObject, "Btn_title").GetComponent<UISprite>();
            panel.Lab_title = Label(panelObject, "Btn_title/Lab_title");
            panel.Spr_Direc = Child(panelObject, "Btn_title/Spr_Direc").AddComponent<UISprite>();
            panel.Obj_Title = Child(panelObject, "Obj_Title").transform;
            panel.Obj_DescInfo = Child(panelObject, "Obj_DescInfo");
            panel.Lab_desc = Label(panelObject, "Obj_DescInfo/Lab_desc");
            panel.scrollBar = Child(panelObject, "Obj_DescInfo/scrollBar").AddComponent<UIScrollBar>();
            panel.scrollView = Child(panelObject, "Obj_DescInfo/scrollView").AddComponent<UIScrollView>();
            panel.scrollView.gameObject.AddComponent<UIPanel>();
            ui.SetActive(true);
            // The helper that keeps a hero's skill from starting while the player aims it.
            new GameObject("BattleHelper").AddComponent<BattleHelper>();
            // The pause of the scene while a big skill shows (PauseShow), which each effect's start asks.
            new GameObject("PauseShow").AddComponent<PauseShow>();
            new GameObject("StatusSetting").AddComponent<StatusSetting>();
        }
    }
}
