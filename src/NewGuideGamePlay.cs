/*
 * Runs a scripted tutorial battle. start reads guide row 1 and spawns three groups of units from
 * delimited table strings. It then sets up a follow camera and, after one second, opens a chat
 * dialog. From there guide_step drives everything: playGuide shows the dialog row for the current
 * step and sets Time.timeScale to 0, and the dialog's callback guideCallBack restores time,
 * increments the step and starts that step's action. update moves the camera during the pan and
 * watches the steps that wait on game state. Coroutines run on the OrcBattleManager singleton, and
 * step 12 kills the player's units, ends the battle and sends an advance message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using game.module.question;
using System;
using LitJson;
using Object = UnityEngine.Object;

public class NewGuideGamePlay : OrcGamePlay
{
	private Vector3 camera_init_position = new Vector3 (-5.96f, 7.53f, 38.56f);

	private Vector3 camera_init_rotate = new Vector3 (37, 90, 0);

	private float zMax = 59f;

	private bool _isCameraMove2 = true;

	private bool do_next;

	/// <summary>
	/// 1-based key into the OrcNewGuideChatModel table for the dialog playGuide shows. Only
	/// guideCallBack increments it; update and guideCallBack branch on its value.
	/// </summary>
	private int guide_step = 1;

	private float _elapse_time;

	private bool isCameraMoveLeft;

	private bool isCameraMoveRight;

	/// <summary>
	/// Target of the CAMERA_LEFT pan. Getting within 0.01 of it ends the pan and starts
	/// showInitHeros.
	/// </summary>
	private Vector3 init_camera_position = new Vector3 (-1.86f, 6.5f, -21.2f);

	private int wave_index;

	private OrcNewGuideModel newGuideModel;

	/// <summary>
	/// Player-side units spawned hidden at start; the first two become masterHeroGo and
	/// followHeroGo.
	/// </summary>
	private List<GameObject> initHeros;

	/// <summary>
	/// Enemy ambushers spawned at half health. They join the enemy living set only when revealed
	/// (steps 8 and 9).
	/// </summary>
	private List<GameObject> maifuHeros;

	/// <summary>
	/// Units placed at start with newGuideProtect set: indexes 0 and 1 are player side, the rest
	/// enemy side, and all join the living sets at once.
	/// </summary>
	private List<GameObject> lastHeros;

	/// <summary>
	/// Unit id counter, reset to 1 in start and incremented once per spawned unit across all
	/// groups, so ids within one run don't repeat.
	/// </summary>
	private int voUUid;

	/// <summary>
	/// Underscore-separated camera settings from the guide row; resetCamera parses its first eight
	/// fields as floats.
	/// </summary>
	private string cameraSetStr;

	public WheelStatus wheel_status;

	private List<GameObject> birthFxList;

	private bool guide_play = false;

	/// <summary>
	/// Chat dialog opened lazily once and reused for every step; playGuide needs it to be non-null.
	/// </summary>
	private GameObject chatGuideGo;

	/// <summary>
	/// Camera pan state: cameraDown sets CAMERA_DOWN, update moves on to CAMERA_LEFT and then DONE.
	/// </summary>
	private NewGuideStatus _newGuideStatus;

	private GameObject masterHeroGo;

	private GameObject followHeroGo;

	/// <summary>
	/// The first two ambushers. delayStart hides both: maifuGo1 is shown by update at step 6,
	/// maifuGo2 by playGuide9.
	/// </summary>
	private GameObject maifuGo1;

	private GameObject maifuGo2;

	/// <summary>
	/// Third entry of lastHeros (index 2, enemy side); it is the damage source in dieAllMy.
	/// </summary>
	private GameObject luojiGo;

	/// <summary>
	/// Latches so update starts the step-8 and step-10 coroutines only once, even though the step
	/// value persists across frames.
	/// </summary>
	private bool play_guide9;

	private bool play_guide11;

	/// <summary>
	/// Set by guideCastBigSkill and cleared by update in the same frame it starts the delayed
	/// dialog.
	/// </summary>
	private bool is_guide_big_skill;

	public NewGuideGamePlay (OrcBattleManager pBattleMng) : base(pBattleMng)
	{
	}

	/// <summary>
	/// Polled each frame: the camera pan runs first, then the checks for steps that wait on game
	/// state rather than on a dialog click.
	/// </summary>
	public override void update ()
	{
		_elapse_time += Time.deltaTime;
		// Moves the camera toward negative z at 16 units per second; at 60 fps that is about 0.27
		// per frame. The state switches once z passes below -16.
		if (_newGuideStatus == NewGuideStatus.CAMERA_DOWN) {
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z - Time.deltaTime * 16f);
			if (Camera.main.transform.position.z < -16) {
				_newGuideStatus = NewGuideStatus.CAMERA_LEFT;
			}
		} else if (_newGuideStatus == NewGuideStatus.CAMERA_LEFT) {
			// MoveTowards at 8 units per second never overshoots, so the distance does drop under
			// 0.01 and the pan ends.
			Camera.main.transform.position = Vector3.MoveTowards (Camera.main.transform.position, init_camera_position, Time.deltaTime * 8f);
			if (Vector3.Distance (Camera.main.transform.position, init_camera_position) < 0.01f) {
				_newGuideStatus = NewGuideStatus.DONE;
				SingletonUnity<OrcBattleManager>.Instance.StartCoroutine (this.showInitHeros (0.3f));
			}
		}
		// Step 6 follows the move-click guide. Once the master hero walks to z of -1.93 or more,
		// the first ambusher appears and the row-6 dialog opens.
		if (guide_step == 6) {
			if (masterHeroGo.transform.position.z >= -1.93f) {
				maifuGo1.SetActive (true);
				this.playGuide ();
			}
		}
		// Step 8 is reached after the attack guide. The latch keeps the coroutine from starting
		// again every frame while the step stays 8.
		if (guide_step == 8 && !play_guide9) {
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine (this.playGuide9 (0.3f));
			play_guide9 = true;
		}
		// Waits until both ambushers are destroyed (null under Unity's overloaded ==) or in the
		// die state, then shows the row-10 dialog after one second.
		if (guide_step == 10 && !play_guide11) {
			if (maifuGo1 == null || maifuGo1.GetComponent<VoStatusControll> ().voState is LiveStateDie) {
				if (maifuGo2 == null || maifuGo2.GetComponent<VoStatusControll> ().voState is LiveStateDie) {
					SingletonUnity<OrcBattleManager>.Instance.StartCoroutine (this.playGuide11 (1f));
					play_guide11 = true;
				}
			}
		}
		// Consumed in the frame it is seen, so each set of the flag opens the row-11 dialog once,
		// four seconds later.
		if (is_guide_big_skill) {
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine (this.playGuide (4f));
			is_guide_big_skill = false;
		}
	}

	/// <summary>
	/// Adds a fresh follow component to the main camera and targets whatever
	/// _battleManager.masterGo is at call time. Fields 0 to 7 map to zoom, move and rotate speeds,
	/// rotate angle, distance, view angle, shake intensity and count. InvariantCulture makes '.'
	/// the decimal mark whatever the device locale. A string with fewer than eight fields throws.
	/// </summary>
	private void resetCamera ()
	{
		string[] fields = cameraSetStr.Split ('_');
		MouseFollow_ForRPG_CSharp rpgFollowGo = Camera.main.gameObject.AddComponent<MouseFollow_ForRPG_CSharp> ();
		rpgFollowGo.target = _battleManager.masterGo;
		rpgFollowGo.ZoomSpeed = float.Parse (fields [0], System.Globalization.CultureInfo.InvariantCulture);
		rpgFollowGo.MovingSpeed = float.Parse (fields [1], System.Globalization.CultureInfo.InvariantCulture);
		rpgFollowGo.RotateSpeed = float.Parse (fields [2], System.Globalization.CultureInfo.InvariantCulture);
		rpgFollowGo.RotateAngle = float.Parse (fields [3], System.Globalization.CultureInfo.InvariantCulture);
		rpgFollowGo.distance = float.Parse (fields [4], System.Globalization.CultureInfo.InvariantCulture);
		rpgFollowGo.ViewAngle = float.Parse (fields [5], System.Globalization.CultureInfo.InvariantCulture);

		rpgFollowGo.shakeIntensity = float.Parse (fields [6], System.Globalization.CultureInfo.InvariantCulture);
		rpgFollowGo.count = float.Parse (fields [7], System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Must run before any guide coroutine, because it creates the lists, the unit references and
	/// the living sets those coroutines use.
	/// </summary>
	public override void start (int gamePlayId)
	{
		_newGuideStatus = NewGuideStatus.START;
		birthFxList = new List<GameObject> ();
		// The tutorial always uses guide row 1.
		newGuideModel = CTable<int, OrcNewGuideModel, OrcNewGuideList>.Find (1);
		_battleManager.camera_set = newGuideModel.camera_set;
		//load map ...
		Object map_prefab = Resources.Load (newGuideModel.map_name);
		GameObject map = Object.Instantiate (map_prefab) as GameObject;

		Object loadWaypath = Resources.Load (newGuideModel.way_path);
		GameObject goWayPath = (GameObject)Object.Instantiate (loadWaypath, Vector3.zero, Quaternion.identity);
		// The battle manager takes the path nodes from the instantiated path object; the map
		// instance itself is not kept.
		_battleManager.pathVec3 = goWayPath.GetComponent<iTweenPath> ().nodes;
		_battleManager.wayPath = "path";

		//init user elements from user table ...
		_battleManager.uiSkillList = new List<HeroAndSkill> ();
		_battleManager.enemyUiSkills = new List<HeroAndSkill> ();
		List<int> heroIdsLeft = SingletonUnity<LongExistManager>.Instance.getHeroIds ();
		HashSet<GameObject> myGos = new HashSet<GameObject> ();
		// Side 0 holds player units and side 1 holds enemies. Both sets start empty and are filled
		// below and at later steps.
		_battleManager.livingObjs.Bind (0, myGos);
		HashSet<GameObject> enemyGos = new HashSet<GameObject> ();
		_battleManager.livingObjs.Bind (1, enemyGos);
		GameObject firstHero = null;
		float distance = 8f;

		//init heros ...
		voUUid = 1;
		initHeros = new List<GameObject> ();
		// Ids are '_'-separated and positions '|'-separated, one "x_z_rotY" entry per id. For
		// example, "1.5_-3_90" places the unit at (1.5, 0, -3) facing 90 degrees about Y. The
		// position list needs at least as many entries as the id list.
		string[] arr_init_heros = newGuideModel.init_heros.Split ('_');
		string[] arr_init_hero_pos = newGuideModel.init_hero_pos.Split ('|');
		for (int i = 0; i < arr_init_heros.Length; i++) {
			int one_init_hero = int.Parse (arr_init_heros [i]);
			string one_init_hero_pos = arr_init_hero_pos [i];
			string[] pos_arr = one_init_hero_pos.Split ('_');
			float x = float.Parse (pos_arr [0], System.Globalization.CultureInfo.InvariantCulture);
			float z = float.Parse (pos_arr [1], System.Globalization.CultureInfo.InvariantCulture);
			float rotateY = float.Parse (pos_arr [2], System.Globalization.CultureInfo.InvariantCulture);
			// Monster id leads to a hero id, and that hero's model path is the prefab loaded.
			MonsterModel tempMonsterModel = CTable<int, MonsterModel, MonsterList>.Find (one_init_hero);
			OrcHeroModel tempModel = CTable<int, OrcHeroModel, OrcHeroList>.Find (tempMonsterModel.hero);
			Object obj_one_hero_prefab = Resources.Load (tempModel.model);
			GameObject destGo = Object.Instantiate (obj_one_hero_prefab, new Vector3 (x, 0f, z), Quaternion.identity) as GameObject;
			destGo.transform.rotation = Quaternion.Euler (0, rotateY, 0);
			destGo.tag = "race_my";
			VoStatusControll statusControll = destGo.AddComponent<VoStatusControll> ();
			statusControll.heroModel = tempModel;
			statusControll.monsterModel = tempMonsterModel;
			statusControll.raceType = 0;
			statusControll.uuid = voUUid++;
			statusControll.skillIndex = 0;
			OrcGamePlay.initSkillOrder (tempModel, statusControll);
			initHeros.Add (destGo);

			// Full health, but these units are not put in a living set here; step 8 adds the first
			// two.
			statusControll.myHp = statusControll.getMaxHp ();
			statusControll.mySp = 0;
			statusControll.voState = new LiveStateIdle (destGo);

			if (i == 0) {
				masterHeroGo = destGo;
			} else if (i == 1) {
				followHeroGo = destGo;
			}
		}
		maifuHeros = new List<GameObject> ();
		string[] arr_maifu_heros = newGuideModel.maifu_heros.Split ('_');
		string[] arr_maifu_hero_pos = newGuideModel.maifu_hero_pos.Split ('|');
		for (int i = 0; i < arr_maifu_heros.Length; i++) {
			int one_maifu_hero = int.Parse (arr_maifu_heros [i]);
			string one_maifu_hero_pos = arr_maifu_hero_pos [i];
			string[] pos_arr = one_maifu_hero_pos.Split ('_');
			float x = float.Parse (pos_arr [0], System.Globalization.CultureInfo.InvariantCulture);
			float z = float.Parse (pos_arr [1], System.Globalization.CultureInfo.InvariantCulture);
			float rotateY = float.Parse (pos_arr [2], System.Globalization.CultureInfo.InvariantCulture);
			MonsterModel tempMonsterModel = CTable<int, MonsterModel, MonsterList>.Find (one_maifu_hero);
			OrcHeroModel tempModel = CTable<int, OrcHeroModel, OrcHeroList>.Find (tempMonsterModel.hero);
			Object obj_one_hero_prefab = Resources.Load (tempModel.model);
			GameObject destGo = Object.Instantiate (obj_one_hero_prefab, new Vector3 (x, 0f, z), Quaternion.identity) as GameObject;
			destGo.transform.rotation = Quaternion.Euler (0, rotateY, 0);
			destGo.tag = "race_enemy";
			VoStatusControll statusControll = destGo.AddComponent<VoStatusControll> ();
			statusControll.heroModel = tempModel;
			statusControll.monsterModel = tempMonsterModel;
			statusControll.raceType = 1;
			statusControll.uuid = voUUid++;
			statusControll.skillIndex = 0;
			OrcGamePlay.initSkillOrder (tempModel, statusControll);
			initStatus (destGo);
			maifuHeros.Add (destGo);

			// Half of max health, for example 1000 becomes 500, so the ambushers fall quickly in
			// the tutorial fight.
			statusControll.myHp = statusControll.getMaxHp () / 2;
			statusControll.mySp = 0;

			if (i == 0) {
				maifuGo1 = destGo;
			} else if (i == 1) {
				maifuGo2 = destGo;
			}
		}
		// Same spawning as above, except each unit's side depends on its index rather than on the
		// group.
		lastHeros = new List<GameObject> ();
		string[] arr_last_heros = newGuideModel.last_heros.Split ('_');
		string[] arr_last_hero_pos = newGuideModel.last_heros_pos.Split ('|');
		for (int i = 0; i < arr_last_heros.Length; i++) {
			int one_last_hero = int.Parse (arr_last_heros [i]);
			string one_last_hero_pos = arr_last_hero_pos [i];
			string[] pos_arr = one_last_hero_pos.Split ('_');
			float x = float.Parse (pos_arr [0], System.Globalization.CultureInfo.InvariantCulture);
			float z = float.Parse (pos_arr [1], System.Globalization.CultureInfo.InvariantCulture);
			float rotateY = float.Parse (pos_arr [2], System.Globalization.CultureInfo.InvariantCulture);
			MonsterModel tempMonsterModel = CTable<int, MonsterModel, MonsterList>.Find (one_last_hero);
			OrcHeroModel tempModel = CTable<int, OrcHeroModel, OrcHeroList>.Find (tempMonsterModel.hero);
			Object obj_one_hero_prefab = Resources.Load (tempModel.model);
			GameObject destGo = Object.Instantiate (obj_one_hero_prefab, new Vector3 (x, 0f, z), Quaternion.identity) as GameObject;
			destGo.transform.rotation = Quaternion.Euler (0, rotateY, 0);
			VoStatusControll statusControll = destGo.AddComponent<VoStatusControll> ();
			statusControll.heroModel = tempModel;
			statusControll.monsterModel = tempMonsterModel;
			// Cleared for every living unit at step 11.
			statusControll.newGuideProtect = true;
			statusControll.uuid = voUUid++;
			statusControll.skillIndex = 0;
			OrcGamePlay.initSkillOrder (tempModel, statusControll);
			initStatus (destGo);
			// Only the first two entries are player side; firstHero ends up as the last of them.
			if (i < 2) {
				destGo.tag = "race_my";
				statusControll.raceType = 0;
				myGos.Add (destGo);
				firstHero = destGo;
			} else {
				destGo.tag = "race_enemy";
				statusControll.raceType = 1;
				enemyGos.Add (destGo);
			}
			if (i == 2) {
				luojiGo = destGo;
			}
			lastHeros.Add (destGo);

			statusControll.myHp = statusControll.getMaxHp ();
			statusControll.mySp = 0;
		}

		// The camera follows firstHero until showInitHeros points masterGo at masterHeroGo and
		// calls resetCamera again.
		_battleManager.masterGo = firstHero;

		cameraSetStr = newGuideModel.camera_set;
		resetCamera ();

		SingletonUnity<OrcUiManager>.Instance.battleNewGuide ();

		//bgm ...
		OrcAudioManager.Instance.PlayMusic (401);

		wheel_status = WheelStatus.IDLE;

		// Started on the manager singleton; the coroutines here all run that way.
		SingletonUnity<OrcBattleManager>.Instance.StartCoroutine (this.delayStart (1f));
	}

	/// <summary>
	/// Reveals the second ambusher, registers it as an enemy and forces skill 20082 at the master
	/// hero. A second later it shows the row-8 dialog. skillMap is indexed directly, so the unit
	/// must have that skill.
	/// </summary>
	private IEnumerator playGuide9 (float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		maifuGo2.SetActive (true);
		HashSet<GameObject> enemyGos = _battleManager.livingObjs.Get (1);
		enemyGos.Add (maifuGo2);
		//second maifu cast skill ...
		HeroSkillBase aSkill = maifuGo2.GetComponent<VoStatusControll> ().skillMap [20082];
		maifuGo2.GetComponent<VoStatusControll> ().voState.transferState (new LiveStateSkilling (maifuGo2, masterHeroGo, aSkill));
		yield return new WaitForSeconds (1f);
		playGuide ();
	}

	/// <summary>
	/// Shows the row-10 dialog after the delay.
	/// </summary>
	private IEnumerator playGuide11 (float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		playGuide ();
	}

	/// <summary>
	/// Hides the four scripted units so they can appear later with birth effects, then shows dialog
	/// row 1.
	/// </summary>
	private IEnumerator delayStart (float totalDelayTime)
	{
		yield return new WaitForSeconds (totalDelayTime);
		masterHeroGo.SetActive (false);
		followHeroGo.SetActive (false);
		maifuGo1.SetActive (false);
		maifuGo2.SetActive (false);
		if (chatGuideGo == null) {
			chatGuideGo = SingletonUnity<OrcUiManager>.Instance.openChatGuide ();
		}

		playGuide ();
	}

	/// <summary>
	/// Delayed form of playGuide that also opens the dialog if it doesn't exist yet.
	/// </summary>
	private IEnumerator playGuide (float totalDelayTime)
	{
		yield return new WaitForSeconds (totalDelayTime);
		if (chatGuideGo == null) {
			chatGuideGo = SingletonUnity<OrcUiManager>.Instance.openChatGuide ();
		}
		playGuide ();
	}

	/// <summary>
	/// Looks up the chat row for guide_step and its hero. The title is the localized title joined
	/// to the name, and the side argument is 2 for enemy rows and 1 otherwise. timeScale 0 also
	/// stalls WaitForSeconds in running coroutines until guideCallBack sets it back to 1.
	/// </summary>
	private void playGuide ()
	{
		chatGuideGo.SetActive (true);
		//init game tip dialog ui ...
		OrcNewGuideChatModel guideChatModel = CTable<int, OrcNewGuideChatModel, OrcNewGuideChatList>.Find (guide_step);
		HeroModel hero = CTable<int, HeroModel, HeroList>.Find (guideChatModel.hero_model);
		string showTitle = Locallanguage.Get (hero.title_id) + Locallanguage.Get (hero.name_id);
		string iconName = hero.icon;
		string tipWord = Locallanguage.Get (guideChatModel.desp);
		BattleChatGuidePanel luojiGuideChatPanel = chatGuideGo.GetComponent<BattleChatGuidePanel> ();
		luojiGuideChatPanel.InitUi (showTitle, tipWord, (guideChatModel.is_enemy == 1) ? 2 : 1, iconName, guideCallBack);
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Called when a dialog is dismissed. Steps 2, 4, 7 and 9 show the next row at once, and step 3
	/// shows it after a second. Step 5 starts the camera pan, which ends in showInitHeros opening
	/// row 5. Step 10 does nothing here, because update waits for the ambushers to die. Step 11
	/// starts the big-skill guide, and step 12 ends the battle.
	/// </summary>
	public void guideCallBack ()
	{
		Time.timeScale = 1f;
		guide_step++;
		if (guide_step == 2 || guide_step == 4) {
			playGuide ();
		} else if (guide_step == 3) {
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine (this.playGuide (1f));
		} else if (guide_step == 5) {
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine (this.cameraDown (1f));
		} else if (guide_step == 6) {
			// Battle status is set to NEWGUIDE_STOP while the click-move guide is open; update
			// opens the row-6 dialog once the master hero reaches the target z.
			SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.NEWGUIDE_STOP;
			masterHeroGo.GetComponent<VoStatusControll> ().voState.transferState (VO_STATE.PATHING);
			(masterHeroGo.GetComponent<VoStatusControll> ().voState as LiveStatePathing).isAdjustPosition = false;
			followHeroGo.GetComponent<VoStatusControll> ().voState.transferState (VO_STATE.PATHING);
			(followHeroGo.GetComponent<VoStatusControll> ().voState as LiveStatePathing).isAdjustPosition = false;
			SingletonUnity<OrcUiManager>.Instance.openClickMoveGuide ();

		} else if (guide_step == 7) {
			playGuide ();
		} else if (guide_step == 8) {
			// The two main heroes and the first ambusher enter the living sets only now, so battle
			// logic using these sets sees them from step 8 on.
			HashSet<GameObject> myGos = _battleManager.livingObjs.Get (0);
			myGos.Add (masterHeroGo);
			myGos.Add (followHeroGo);
			HashSet<GameObject> enemyGos = _battleManager.livingObjs.Get (1);
			enemyGos.Add (maifuGo1);

			SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.NEWGUIDE_STOP;
			SingletonUnity<OrcUiManager>.Instance.openClickAttackGuide2 (maifuGo1.transform.position);
		} else if (guide_step == 9) {
			playGuide ();
		} else if (guide_step == 11) {
			//guide cast big skill ...
			masterHeroGo.transform.position = new Vector3 (2.5f, 0f, 28.49f);
			followHeroGo.transform.position = new Vector3 (2.01f, 0f, 26.65f);
			ArrayList aList = new ArrayList ();
			HashSet<GameObject> enemyGos = _battleManager.livingObjs.Get (1);
			// Collects living enemies as chase targets and lifts their protection so they can take
			// damage.
			foreach (GameObject eGo in enemyGos) {
				if (eGo == null || (eGo.GetComponent<VoStatusControll> ().voState is LiveStateDie)) {
					continue;
				}
				eGo.GetComponent<VoStatusControll> ().newGuideProtect = false;
				aList.Add (eGo);
			}
			HashSet<GameObject> myGos = _battleManager.livingObjs.Get (0);
			foreach (GameObject myGo in myGos) {
				if (myGo == null || (myGo.GetComponent<VoStatusControll> ().voState is LiveStateDie)) {
					continue;
				}
				myGo.GetComponent<VoStatusControll> ().newGuideProtect = false;
			}
			// The third argument is true for this chase, aimed at all living enemies collected
			// above.
			masterHeroGo.GetComponent<VoStatusControll> ().voState.transferState (new LiveStateChase (masterHeroGo, aList, true));
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine (this.guideCastBigSkill (2f));
		} else if (guide_step == 12) {
			// Fills the enemy unit's energy with 1000 before the scripted wipe of the player side.
			luojiGo.GetComponent<VoStatusControll> ().changeSp (1000);
			SingletonUnity<OrcBattleManager>.Instance.StartCoroutine (this.dieAllMy (0.4f));
		}
	}

	/// <summary>
	/// Deals 5000 damage from luojiGo to each living player unit. After 1.5 seconds it ends the
	/// battle through the UI, reports task 0 and sends a C2SNewGuideAdvance message keyed by the
	/// enum name.
	/// </summary>
	private IEnumerator dieAllMy (float totalDelayTime)
	{
		yield return new WaitForSeconds (totalDelayTime);
		HashSet<GameObject> myObjs = _battleManager.livingObjs.Get (0);
		foreach (GameObject aMyGo in myObjs) {
			if (aMyGo == null || (aMyGo.GetComponent<VoStatusControll> ().voState is LiveStateDie)) {
				continue;
			}
			aMyGo.GetComponent<VoStatusControll> ().decreaseHp (5000, luojiGo, false);
		}
		yield return new WaitForSeconds (1.5f);
		SingletonUnity<OrcUiManager>.Instance.OnClickButtonEnd (null);

		//上报打点 ...
		Singleton<TalkingDatamanager>.Instance.OnTaskSuccess (0);

		//推送server ...
		C2SNewGuideAdvance c2sMewGuideAdvance = new C2SNewGuideAdvance ();
		Messenger<C2SNewGuideAdvance>.Invoke (ClientNetEvent.C2SNewGuideAdvance.ToString (), c2sMewGuideAdvance);
	}

	/// <summary>
	/// Fills the master hero's energy with 1000, then opens the third click guide at a fixed
	/// position with z 0. It then sets the flag that update turns into the row-11 dialog.
	/// </summary>
	private IEnumerator guideCastBigSkill (float totalDelayTime)
	{
		yield return new WaitForSeconds (totalDelayTime);
		masterHeroGo.GetComponent<VoStatusControll> ().changeSp (1000);
		yield return new WaitForSeconds (0.2f);
		Vector3 towDPosition = new Vector3 (-233.95f, -139.8f, 0f);
		SingletonUnity<OrcUiManager>.Instance.openClickAttackGuide3 (towDPosition);
		is_guide_big_skill = true;
	}

	/// <summary>
	/// Sets battle status to PROGRESS_GUIDE and removes the follow component added by resetCamera,
	/// then starts the pan in update; showInitHeros adds a new follow component afterwards.
	/// </summary>
	private IEnumerator cameraDown (float totalDelayTime)
	{
		yield return new WaitForSeconds (totalDelayTime);
		SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.PROGRESS_GUIDE;
		MouseFollow_ForRPG_CSharp rpgFollowGo = Camera.main.gameObject.GetComponent<MouseFollow_ForRPG_CSharp> ();
		Object.Destroy (rpgFollowGo);
		_newGuideStatus = NewGuideStatus.CAMERA_DOWN;
	}

	private IEnumerator formalStart (float totalDelayTime)
	{
		yield return new WaitForSeconds (totalDelayTime);
		formalStart ();
	}

	private void formalStart ()
	{
		wheel_status = WheelStatus.BATTLE;
	}

	private IEnumerator delayRefreshNextWave (int oneWaveId)
	{
		yield return new WaitForSeconds (3f);
		//generateEnemy ...
		generateEnemy (oneWaveId);
		wheel_status = WheelStatus.BATTLE;
		if (guide_play) {
			playGuide ();
		} else {
			//cast ui notify ...
			if (wave_index == 1) {
				UiHelper.showTips (Locallanguage.Get ("battle_invade_2"), Color.yellow);
			} else if (wave_index == 2) {
				UiHelper.showTips (Locallanguage.Get ("battle_invade_3"), Color.yellow);
			}
		}
	}

	/// <summary>
	/// Plays a birth effect at each main hero and activates that hero 0.3 seconds later. It then
	/// makes the master hero the camera target with a new follow component, and opens the row-5
	/// dialog half a second later.
	/// </summary>
	private IEnumerator showInitHeros (float totalDelayTime)
	{
		yield return new WaitForSeconds (totalDelayTime);
		//birth first hero ...
		GameObject fxGo = Object.Instantiate (Resources.Load ("Fx/Atemisi_20011_Attack1_01"), masterHeroGo.transform.position, Quaternion.identity) as GameObject;
		birthFxList.Add (fxGo);
		yield return new WaitForSeconds (0.3f);
		masterHeroGo.SetActive (true);
		//birth second hero ...
		fxGo = Object.Instantiate (Resources.Load ("Fx/Atemisi_20011_Attack1_01"), followHeroGo.transform.position, Quaternion.identity) as GameObject;
		birthFxList.Add (fxGo);
		yield return new WaitForSeconds (0.3f);

		SingletonUnity<OrcBattleManager>.Instance.masterGo = masterHeroGo;
		followHeroGo.SetActive (true);
		resetCamera ();

		yield return new WaitForSeconds (0.5f);
		playGuide ();
	}

	private void generateEnemy (int oneWaveId)
	{
		Debug.Log ("generateEnemy,waveId=" + oneWaveId);
		EnemyInvadeBattleModel tempBattleModel = CTable<int, EnemyInvadeBattleModel, EnemyInvadeBattleList>.Find (oneWaveId);
		string heroPostions = tempBattleModel.monster_position;
		string heroMonsters = tempBattleModel.monsters;
		string[] positionArr = heroPostions.Split ('|');
		string[] heroArr = heroMonsters.Split ('-');
		int divideSize = positionArr.Length;
		int groupHeroSize = heroArr.Length / divideSize;

		HashSet<GameObject> enemyGos = _battleManager.livingObjs.Get (1);
		if (enemyGos == null) {
			enemyGos = new HashSet<GameObject> ();
			_battleManager.livingObjs.Bind (1, enemyGos);
		} else {
			enemyGos.Clear ();
		}
		int heroDivideCount = 0;
		foreach (string oneHeroInfo in heroArr) {
			int warHeroId = int.Parse (oneHeroInfo);
			int positionIndex = (heroDivideCount / groupHeroSize >= divideSize) ? (divideSize - 1) : (heroDivideCount / groupHeroSize);

			string onePos = positionArr [positionIndex];
			string[] onePosArr = onePos.Split ('_');
			float xPos = UnityEngine.Random.Range (-4f, 4) + float.Parse (onePosArr [0], System.Globalization.CultureInfo.InvariantCulture);
			float yPos = UnityEngine.Random.Range (-4f, 4) + float.Parse (onePosArr [1], System.Globalization.CultureInfo.InvariantCulture);
			heroDivideCount++;
			MonsterModel tempMonsterModel = CTable<int, MonsterModel, MonsterList>.Find (warHeroId);
			OrcHeroModel tempHeroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find (tempMonsterModel.hero);
			Object heroResObj = Resources.Load (tempHeroModel.model);

			GameObject destGo = Object.Instantiate (heroResObj, new Vector3 (xPos, 0, yPos), Quaternion.identity) as GameObject;

			//add halo fx ...
			if (tempMonsterModel.halo == 1) {
				GameObject rhGo = Object.Instantiate (Resources.Load ("Fx/Common_EliteRing"), Vector3.zero, Quaternion.identity) as GameObject;
				rhGo.transform.parent = destGo.transform;
				rhGo.transform.localPosition = Vector3.zero;
			}
			destGo.tag = "race_enemy";
			VoStatusControll statusControll = destGo.AddComponent<VoStatusControll> ();
			statusControll.heroModel = tempHeroModel;
			statusControll.monsterModel = tempMonsterModel;
			statusControll.raceType = 1;
			statusControll.uuid = voUUid++;
			statusControll.skillIndex = 0;
			OrcGamePlay.initSkillOrder (tempHeroModel, statusControll);
			initStatus (destGo);

			statusControll.myHp = statusControll.getMaxHp ();
			statusControll.mySp = 0;

			SingletonUnity<OrcBattleManager>.Instance.enemyBaseInfoList.Add (new HeroSimpleInfoBean (statusControll.uuid, tempMonsterModel.hero, tempMonsterModel.lv, tempMonsterModel.quality, tempMonsterModel.star));

			enemyGos.Add (destGo);
		}
	}

	private IEnumerator delayShowOneHero (GameObject aHero, float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		GameObject fxGo = Object.Instantiate (Resources.Load ("Fx/Atemisi_20011_Attack1_01"), aHero.transform.position, Quaternion.identity) as GameObject;
		birthFxList.Add (fxGo);
		yield return new WaitForSeconds (0.3f);
		aHero.SetActive (true);
	}

	/// <summary>
	/// Only puts the unit in the idle state; start calls it for ambushers and last heroes, while
	/// initial heroes set idle directly.
	/// </summary>
	protected override void initStatus (GameObject aGo)
	{
		VoStatusControll statusControll = aGo.GetComponent<VoStatusControll> ();
		statusControll.voState = new LiveStateIdle (aGo);
	}

	private bool checkEnemyClear (HashSet<GameObject> gos)
	{
		bool isClear = false;
		if (gos == null) {
			return true;
		}
		int leftAlive = 0;
		foreach (GameObject aEnemyGo in gos) {
			if (aEnemyGo != null && !(aEnemyGo.GetComponent<VoStatusControll> ().voState is LiveStateDie)) {
				leftAlive++;
			}
		}
		if (leftAlive > 0) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Current 1-based step; for example it is 6 while the click-move guide is waiting for the hero
	/// to arrive.
	/// </summary>
	public int getGuideStep ()
	{
		return this.guide_step;
	}

}
