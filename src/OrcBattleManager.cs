/*
 * Runs one battle scene. Start picks a game-play object by the current scene id and starts it.
 * Each frame, Update drives that object while the battle status is a progress state, and calls its
 * win check every 30 frames. A first-finger touch on a 3D object becomes a chase order for
 * masterGo. The class also holds battle-wide state that other code reads and writes, such as
 * living objects, skill lists, damage totals and the hero table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrcBattleManager : SingletonUnity<OrcBattleManager> {
	public string wayPath {get;set;} //巡逻路径
	public List<Vector3> pathVec3 {get;set;} //巡逻路径
	public GameObject masterGo {get;set;}

	public UIButton mBtnStart;
	public Camera bigSkillCamera;  //部分技能特效使用这个

	public OrcStageModel orcStageModel {get;set;}
	public OrcChapterModel orcChapterModel {get;set;}

	public string camera_set {get;set;}
	public bool isCameraRotate {get;set;}

	public List<HeroAndSkill> uiSkillList {get;set;}
	public List<HeroAndSkill> enemyUiSkills {get;set;}

	private OrcGamePlay _gamePlay;
	public OrcGamePlay GamePlay {
		get {return _gamePlay;}
	}
	public BattleStatus battleStatus {get;set;}
	private bool bossStep2 = false;
	public int guideStep = 0;
	public Map<int, HashSet<GameObject>> livingObjs {get;set;}
	//我方死亡人数
	public int myDeadCount {get;set;}

	public bool speedUpPlay {get;set;}

	/*
	 * 伤害统计结果
	 */
	public Dictionary<int, int> hurtStat = new Dictionary<int, int>();
	public List<HeroSimpleInfoBean> myBaseInfoList = new List<HeroSimpleInfoBean>();
	public List<HeroSimpleInfoBean> enemyBaseInfoList = new List<HeroSimpleInfoBean>();

	public List<DaObj> daGos {get;set;}
	public float _daStartTime {get;set;}
		
	/// <summary>
	/// Hooks the start button, initializes the status and UI singletons, and resets per-battle
	/// state; the status starts as NOTSTART, so Update leaves the game play alone until the status
	/// is changed.
	/// </summary>
	private void Awake () {
		UIEventListener buttonStartListener = UIEventListener.Get(mBtnStart.gameObject);
		buttonStartListener.onClick += OnClickButtonStart;

		Singleton<OrcGameStatus>.Instance.Init();
		SingletonUnity<OrcUiManager>.Instance.init();

		livingObjs = new Map<int, HashSet<GameObject>>();
		myDeadCount = 0;
		battleStatus = BattleStatus.NOTSTART;

		daGos = new List<DaObj>();
		_daStartTime = 1.0f;
	}

	/// <summary>
	/// Meant to run as a coroutine: it waits one second of scaled time, then asks the UI manager to
	/// show the click guide.
	/// </summary>
	public IEnumerator openClickGuide() {
		yield return new WaitForSeconds(1);
		SingletonUnity<OrcUiManager>.Instance.openClickGuide();
	}
	
	// Update is called once per frame
	void Update () {
		// Game play advances only in the two progress states; NOTSTART and the guide stop states
		// freeze it.
		if (battleStatus == BattleStatus.PROGRESS || battleStatus == BattleStatus.PROGRESS_GUIDE) {
			_gamePlay.update();
		}

		// The win check runs on every 30th frame and only in PROGRESS, not in PROGRESS_GUIDE.
		if (Time.frameCount % 30 == 0 && battleStatus == BattleStatus.PROGRESS) {
			_gamePlay.winCheck();
		}
		// Touch is read in normal progress and in the three guide stop states, so a tap on a unit
		// can end a guide pause.
		if (battleStatus == BattleStatus.PROGRESS || battleStatus == BattleStatus.GUIDE_STOP || battleStatus == BattleStatus.GUIDE_CLICK_ATTACK_STOP || battleStatus == BattleStatus.NEWGUIDE_STOP) {
			bool clickTapFlag = false;
			UnityEngine.TouchPhase gPhase = UnityEngine.TouchPhase.Canceled;
			int count = UnityEngine.Input.touchCount;
			//检测是否为单点触控
			if (count > 0) {
				Touch gTouch = UnityEngine.Input.GetTouch(0);
				gPhase = gTouch.phase;
				// Only a first finger that has just begun counts as a tap; moved or held touches
				// are ignored.
				if (gPhase == UnityEngine.TouchPhase.Began) {
					clickTapFlag = true;
				}
			}
			if (clickTapFlag) {
				// Taps that land on a UI element are left to the UI.
				if (!UICamera.Raycast(Input.mousePosition)) {
					Debug.Log("Input.GetMouseButtonDown(0)");

					Vector3 mousePos = Input.mousePosition;

	    			Debug.Log("mouse position,x=" + mousePos.x + ";y=" + mousePos.y);

					// The skill buttons are treated as a strip in the bottom-left corner, 102
					// pixels wide per skill and 125 high; with 3 skills a tap at x 250, y 100 lies
					// inside 306 by 125 and is dropped.
					int cnt = uiSkillList.Count;
					float x_width = 102 * (float)cnt;
					float y_height = 125;

					if (mousePos.x <= x_width && mousePos.y <= y_height) {
						Debug.Log("click skill area!");
						return;
					}

					// The ray is cast from the main camera and limited to 100 units; only objects
					// carrying a VoStatusControll count as targets.
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit, 100)) {
						GameObject targetGo = hit.collider.gameObject;

	    				bool findTarget = false;
	    				if (targetGo.GetComponent<VoStatusControll>() != null) {
	    					Debug.Log("find target!,obj=" + targetGo);
	    					//鼠标点中了敌人，此时应该让自机切换至普攻状态
	    					VoStatusControll target_npc_ctl = targetGo.GetComponent<VoStatusControll>();

	    					VoStatusControll my_npc_ctl = masterGo.GetComponent<VoStatusControll>();
	    					// Only raceType 1 targets start a chase, and not while masterGo is in
	    					// LiveStateYun; any other controller still counts as found and can end
	    					// a guide pause.
	    					if (target_npc_ctl.raceType == 1 && !(my_npc_ctl.voState is LiveStateYun)) {
		    					//主动战斗
		    					ArrayList targetGos = new ArrayList();
								   targetGos.Add(targetGo);
								   my_npc_ctl.voState.transferState(new LiveStateChase(masterGo, targetGos, false));
	    					}
							   findTarget = true;
	    				}
	    				// Each guide stop state returns to its own progress state and tells the UI
	    				// which guide ended: NEWGUIDE_STOP goes to PROGRESS_GUIDE, the other two
	    				// go to PROGRESS.
	    				if (findTarget) {
		    				if (battleStatus == BattleStatus.GUIDE_STOP) {
		    					battleStatus = BattleStatus.PROGRESS;
		    					SingletonUnity<OrcUiManager>.Instance.finishBattleGuide();
							   } else if (battleStatus == BattleStatus.GUIDE_CLICK_ATTACK_STOP) {
								   battleStatus = BattleStatus.PROGRESS;
								   SingletonUnity<OrcUiManager>.Instance.finishClickAttackGuide();
							   } else if (battleStatus == BattleStatus.NEWGUIDE_STOP) {
								   battleStatus = BattleStatus.PROGRESS_GUIDE;
								   SingletonUnity<OrcUiManager>.Instance.finishBattleGuide();
							   }
	    				}
	    			}
				}
			}
		}
	}

	/// <summary>
	/// Picks the game-play variant by scene id and uses OrcGamePlay for any other id, then starts
	/// it with that id; afterwards it hides the shared UI camera and turns sound off.
	/// </summary>
	void Start () {
		int sceneId = SingletonUnity<LongExistManager>.Instance.getSceneId();
		if (sceneId == 101) {
			_gamePlay = new BossGamePlay(this);
		} else if (sceneId == 103) {
			_gamePlay = new WheelGamePlay(this);
		} else if (sceneId == 104) {
			_gamePlay = new ArenaGamePlay(this);
		} else if (sceneId == 105) {
			_gamePlay = new TowerGamePlay(this);
		} else if (sceneId == 106) {
			_gamePlay = new NewGuideGamePlay(this);
		} else {
			_gamePlay = new OrcGamePlay(this);
		}
		_gamePlay.start(sceneId);

		UIManager.mInstance.uiCamera.gameObject.SetActive(false);
		SoundManager.Instance.CloseSound();
		SoundManager.Instance.gameObject.SetActive(false);
	}

	private void OnClickButtonStart(GameObject button) {
		// The button always starts game play with id 101, whatever scene is loaded.
		_gamePlay.start(101);
	}

	public bool isNewGuide() {
		// True only when Start chose NewGuideGamePlay.
		return _gamePlay != null && _gamePlay is NewGuideGamePlay;
	}

	public void addHero(OrcHeroBean heroBean) {
		// Dictionary.Add throws if the same heroId is added twice.
		heroDic.Add(heroBean.heroId, heroBean);
	}
	public OrcHeroBean getHero(int heroId) {
		// The indexer throws KeyNotFoundException for an id that was never added.
		return heroDic[heroId];
	}
	public Dictionary<int, OrcHeroBean> heroDic = new Dictionary<int, OrcHeroBean>();
}
