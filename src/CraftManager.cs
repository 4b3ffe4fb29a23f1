/*
 * Unity singleton that holds the shared state of a battle: the hero controllers by ID, living
 * objects, skill UI list, local hero, side, enemy player, hurt stats, battle status and the
 * leftover HP recorded at the finish. While enabled, it subscribes to four server push events
 * through Messenger and passes each one to a private CraftGamePlay instance that it creates.
 * Update turns a screen tap on an enemy into a chase request for the local hero. Update reads
 * uiSkillList and masterGo, so both must be set before taps arrive.
 */
using UnityEngine;
using System.Collections.Generic;

public class CraftManager : SingletonUnity<CraftManager>
{
	public Map<int, HashSet<GameObject>> livingObjs { get; set;}

	public Map<int, CraftStatusController> heroDataMap { get; set; }
	public List<HeroAndSkill> uiSkillList { get; set; }

	public game.module.battle.PushCraftBattleFinish pushCraftBattleFinish { get; set; }
	public Map<int, Map<int, CraftHeroStatBean>> leftHpInfo { get; set; }

	public GameObject masterGo { get; set; }
	public PVP_SIDE MySide { get; set; }

	public int NextSkillIndex { get; set; }

	public bool IsSendSwitchState { get; set; }

	public int EnemyPlayerId { get; set; }

	public Dictionary<int,int> hurtStat = new Dictionary<int, int>();

	/// <summary>
	/// A private instance created here, separate from CraftGamePlay's singleton instance, so all
	/// the forwarded messages are handled on this object.
	/// </summary>
	private CraftGamePlay craftGamePlay = new CraftGamePlay();

	public BattleStatus BattleStatus { get; set; }

	void Start() {
		IsSendSwitchState = false;
	}

	void OnEnable () {
		// Listeners are added in OnEnable and removed in OnDisable with the same event keys, so
		// disabling and re-enabling does not register them twice.
		Messenger<game.module.battle.PushCraftSwitchStatus>.AddListener (ServerNetEvent.PushCraftSwitchStatus.ToString(), ReceivePushCraftSwitchStatus);
		Messenger<game.module.battle.PushCraftAddBuff>.AddListener (ServerNetEvent.PushCraftAddBuff.ToString(), ReceivePushCraftAddBuff);
		Messenger<game.module.battle.PushCraftPropChange>.AddListener (ServerNetEvent.PushCraftPropChange.ToString(), ReceivePushCraftPropChange);
		Messenger<game.module.battle.PushCraftBattleFinish>.AddListener (ServerNetEvent.PushCraftBattleFinish.ToString(), ReceivePushCraftBattleFinish);
	}
	
	void OnDisable () {
		Messenger<game.module.battle.PushCraftSwitchStatus>.RemoveListener (ServerNetEvent.PushCraftSwitchStatus.ToString(), ReceivePushCraftSwitchStatus);
		Messenger<game.module.battle.PushCraftAddBuff>.RemoveListener (ServerNetEvent.PushCraftAddBuff.ToString(), ReceivePushCraftAddBuff);
		Messenger<game.module.battle.PushCraftPropChange>.RemoveListener (ServerNetEvent.PushCraftPropChange.ToString(), ReceivePushCraftPropChange);
		Messenger<game.module.battle.PushCraftBattleFinish>.RemoveListener (ServerNetEvent.PushCraftBattleFinish.ToString(), ReceivePushCraftBattleFinish);
	}


	private void Update(){
		// A tap counts only on the Began phase of the first touch, so a touch that is held down
		// fires once.
		bool isClicked = false;
		if(Input.touchCount>0) {
			Touch myTouch=Input.GetTouch(0);
			if(myTouch.phase==TouchPhase.Began) {
				isClicked = true;
			}
		}
		// Taps that hit NGUI widgets are ignored before any world raycast is made.
		if (isClicked && !UICamera.Raycast (Input.mousePosition)) {
			Debug.Log("Input.GetMouseButtonDown(0)");
			Vector3 pos = Input.mousePosition;
			Debug.Log("mouse position,x=" + pos.x + ";y=" + pos.y);
			
			
			
			// The skill bar is treated as a bottom-left rectangle 102 px wide per skill and 125 px
			// high. With 4 skills, taps where x ≤ 408 and y ≤ 125 are dropped.
			int skillCount = uiSkillList.Count;
			int horizonWidth = 102 * skillCount;
			int verticalHeight = 125;
			if(pos.x <= horizonWidth && pos.y <= verticalHeight){
				Debug.Log("click skill area!");
				return;
			}
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// The world raycast reaches 100 units from the main camera.
			if(Physics.Raycast(ray, out hit, 100f)){
				GameObject target = hit.collider.gameObject;
				if(target.GetComponent<VoStatusControll>() != null){
					VoStatusControll siblingStatus = target.GetComponent<VoStatusControll>();
					VoStatusControll masterStatus = CraftManager.Instance.masterGo.GetComponent<VoStatusControll>();
					// Only objects whose raceType is 1 are chased, and only while the local hero
					// is neither stunned (LiveStateYun) nor dead.
					if(siblingStatus.raceType == 1 && !(masterStatus.voState is LiveStateYun) && !(masterStatus.voState is LiveStateDie)){
						List<int> listforCMD = new List<int>();
						listforCMD.Add(siblingStatus.uuid);
						// Sends a chase toward the single tapped uuid with auto-switch off.
						Singleton<CraftNet>.Instance.sendSwitchStatus(CraftManager.Instance.masterGo, 
						                                              game.module.battle.PVP_STATE.PVP_STATE_CHASE,
						                                              listforCMD, 0, false, 0f );
					}
				}
			}
		}
	}
	
	public void beginDeadCd(GameObject _gameObject){
	}


	private void ReceivePushCraftSwitchStatus(game.module.battle.PushCraftSwitchStatus arg1)
	{
		craftGamePlay.ReceivePushCraftSwitchStatus (arg1);
	}

	private void ReceivePushCraftAddBuff(game.module.battle.PushCraftAddBuff arg1)
	{
		craftGamePlay.ReceivePushCraftAddBuff (arg1);
	}
	
	private void ReceivePushCraftPropChange(game.module.battle.PushCraftPropChange arg1)
	{
		craftGamePlay.ReceivePushCraftPropChange (arg1);
	}
	private void ReceivePushCraftBattleFinish(game.module.battle.PushCraftBattleFinish arg1)
	{
		craftGamePlay.ReceivePushCraftBattleFinish (arg1);
	}
}
