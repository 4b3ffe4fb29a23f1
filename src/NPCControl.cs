/*
 * Runs one combat unit. A state machine in voState is updated each frame, and pending ranged
 * attack flows are advanced until they finish or are interrupted. The unit also has a floating HP
 * bar, skill cooldowns and a random idle voice line. Stats are read from LiveTemplate by objId,
 * and objId 0 is treated as the hero: pathing start, skills 1, 2 and 4, a low-HP tip, and the game
 * ends on its death. Awake builds stateMap and threatTarget before Start picks the first state.
 * Damage arrives through decreaseHp, which may start the death coroutines Disappear and itemDrop.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class NPCControl : MonoBehaviour {
	public int objId;

	public GameObject skill2Prefab;
	public GameObject playerGo;
	/**
	 * 血条 & 血条预设
	 */
	public GameObject hpBarPrefab;
	private GameObject _hpBar;
	public AudioMgr.AudioID voice;
	public GameObject lowHpTipObj;
	/// <summary>
	/// Set by lowHpAlert at 15% HP or below, and cleared by lowHpCheck once HP is above 15%.
	/// </summary>
	private bool is_low_hp;

	/// <summary>
	/// Entries run their update once per frame and are dropped as soon as their status is FINISH or
	/// INTERRUPT.
	/// </summary>
	public List<FarAttackFlow> attackFlowList = new List<FarAttackFlow>();

	/**
	 * 当前状态 & 前一个状态 & map集合
	 */

	public VisibleObjectState voState { get; set; }
	public VisibleObjectState voStatePrev { get; set; }
	public float attackCdTime { get; set; }
	public Dictionary<VO_STATE, VisibleObjectState> stateMap { get; set; }

	/**
	 * 当前士兵技能
	 */
	public Dictionary<int, HeroSkillBase> skills { get; set; }
	/// <summary>
	/// Starts at the template "hp" value and is lowered by decreaseHp; it can go below zero.
	/// </summary>
	public int myHp { get; set; }

	public HashSet<GameObject> threatTarget { get; set; }

	/// <summary>
	/// The trailing bar loses this much fill per frame, so a full-to-empty trail takes about 333
	/// frames.
	/// </summary>
	float mDeltaFillAmountSpeed = 0.003f;
	/// <summary>
	/// Seconds the bar stays visible after the trail catches up; createHpBar resets it to 1.
	/// </summary>
	float hpBarLastTime = 1;

	/// <summary>
	/// Only pathing, prepare-attack and attack are registered here; idle, follow and die states are
	/// created directly where used.
	/// </summary>
	public void initStates(){
		stateMap = new Dictionary<VO_STATE, VisibleObjectState>();
		stateMap.Add(VO_STATE.PATHING, new LiveStatePathing(this.gameObject));
		stateMap.Add(VO_STATE.PREPARE_ATTACK, new LiveStatePrepareAttack(this.gameObject));
		stateMap.Add(VO_STATE.ATTACK, new LiveStateAttack(this.gameObject));

	}

	void Awake(){
		initStates();
		threatTarget = new HashSet<GameObject>();
	}


	void Start () {
		attackCdTime = 100f;
		// Stays empty when the tag is neither race, so no search runs.
		GameObject[] enemies = new GameObject[]{};

		if(this.gameObject.tag == "race_my"){
			enemies = GameObject.FindGameObjectsWithTag("race_enemy");
		}else if( this.gameObject.tag == "race_enemy") {
			enemies = GameObject.FindGameObjectsWithTag("race_my");
		}
		
		ArrayList enemiesArray = new ArrayList();
		foreach(GameObject go in enemies){
			enemiesArray.Add(go);
		}

		// objId is checked before the tag, so objId 0 always starts pathing whatever its tag.
		if(objId == 0){
			voState = new LiveStatePathing(this.gameObject);

		}else if(this.gameObject.tag == "race_enemy" ){
			voState = new LiveStateIdle(this.gameObject);

		}else if(this.gameObject.tag == "race_my"){
			voState = new LiveStateFollow(this.gameObject,playerGo);

		}

		voState.enter();

		//设置wrap模式
		if(this.gameObject.animation != null){
			this.gameObject.animation.wrapMode = WrapMode.Loop;
			if(this.gameObject.animation["Attack01"] != null) this.gameObject.animation["Attack01"].wrapMode = WrapMode.Once;
			if(this.gameObject.animation["Dead"] != null) this.gameObject.animation["Dead"].wrapMode = WrapMode.Once;
		}


		int myMpMax = LiveTemplate.Instance().getInt(objId,"hp");
		myHp = myMpMax;


		// Only objIds 0, 2, 4, 6 and 7 get a skill table; for all others skills stays null, which
		// Update and addCommonCd test for.
		if(objId == 0){
			skills = new Dictionary<int, HeroSkillBase>();
			skills.Add(1, new SkillRush(this.gameObject, new OrcSkillModel()));
			skills.Add(2, new SkillAddHp(this.gameObject, new OrcSkillModel()));
			skills.Add(4, new SkillBeatBack(this.gameObject, new OrcSkillModel()));
		}else if(objId == 2){
			skills = new Dictionary<int, HeroSkillBase>();
			skills.Add(5, new SkillLightningRain(this.gameObject, new OrcSkillModel()));
		}else if(objId == 4){
			skills = new Dictionary<int, HeroSkillBase>();
			skills.Add(HeroSkillBase.SKILL_SHAKE_GROUND, new SkillShakeGround(this.gameObject, new OrcSkillModel()));
		}else if(objId == 7){
			skills = new Dictionary<int, HeroSkillBase>();
			skills.Add(HeroSkillBase.SKILL_SECTOR_ARROW, new SkillSectorArrow(this.gameObject, new OrcSkillModel()));
		}else if(objId == 6){
			skills = new Dictionary<int, HeroSkillBase>();
			skills.Add(HeroSkillBase.SKILL_GO_AND_BACK_BLADE, new SkillGoAndBack(this.gameObject, new OrcSkillModel()));
		}
	}
	


	// Update is called once per frame
	void Update () {

		/*-------------------	状态机     -------------*/
		voState.update(Time.deltaTime);

		// Iterating from the end lets RemoveAt run without skipping the next entry.
		for(int i=attackFlowList.Count-1; i>=0; i--){
			var attackFlow = attackFlowList[i];
			if(attackFlow.mFlowStatus == AttackFlowStatus.FINISH 
			   || attackFlow.mFlowStatus == AttackFlowStatus.INTERRUPT){
				attackFlowList.RemoveAt(i);
			}else{
				attackFlow.update();
			}

		}


		//UI更新
		if(_hpBar && _hpBar.activeSelf){
			// Keeps the bar 2.1 units above the unit, projected onto the UI camera.
			Vector3 vec = UiTools.WorldPositionTo2DCameraPosition(UICamera.currentCamera, this.transform.position + Vector3.up*(2f+0.1f) );
			_hpBar.transform.position = vec;
			_hpBar.transform.localScale = Vector3.one;

			UISprite hpValue = _hpBar.transform.FindChild("HpValue").GetComponent<UISprite>();
			UISprite hpDeltaValue = _hpBar.transform.FindChild("HpDeltaValue").GetComponent<UISprite>();

			int myMpMax = LiveTemplate.Instance().getInt(objId,"hp");
			// For example, 30 HP out of a 120 maximum gives a fill of 0.25.
			hpValue.fillAmount = (float)myHp/myMpMax;

			// The trailing bar shrinks first. Once it has caught up, the bar hides after
			// hpBarLastTime seconds, but only while fill is above 0.2; at 0.2 or below it stays
			// shown.
			if(hpDeltaValue.fillAmount > hpValue.fillAmount){
				hpDeltaValue.fillAmount -= mDeltaFillAmountSpeed;
			}else if(hpValue.fillAmount > 0.2f){
				hpBarLastTime -= Time.deltaTime;
				if(hpBarLastTime <= 0){
					_hpBar.SetActive(false);
				}
			}

		}


		//更新技能cd
		if(skills != null){
			foreach(var skill in skills.Values){
				skill.updateBase();
			}
		}

		if(myHp <= 0){
			AudioMgr.Stop(this.voice);
		}

		// Only a roll of 1 plays the voice, and only when none of the five idle talk sounds is
		// playing.
		if(NGUITools.RandomRange(1,1000) == 1 
		   && (!AudioMgr.isPlaying(AudioMgr.AudioID.SE_Idle_Talk1)) 
		   && (!AudioMgr.isPlaying(AudioMgr.AudioID.SE_Idle_Talk2)) 
		   && (!AudioMgr.isPlaying(AudioMgr.AudioID.SE_Idle_Talk3)) 
		   && (!AudioMgr.isPlaying(AudioMgr.AudioID.SE_Idle_Talk4))  
		   && (!AudioMgr.isPlaying(AudioMgr.AudioID.SE_Idle_Talk5))  
		   ){
			//开始播放
			AudioMgr.Play(this.voice ,null, 1, false);
		}
	}


	/// <summary>
	/// Reuses an existing bar by showing it again and restarting its 1-second timer. Otherwise it
	/// instantiates the prefab under HeroHpBarGroup and colours the fill by tag.
	/// </summary>
	public void createHpBar(){

		if(_hpBar != null){
			_hpBar.SetActive(true);
			hpBarLastTime = 1;
			return;
		}

		GameObject goHpBarPrefab = hpBarPrefab;
		_hpBar = (GameObject)Instantiate( goHpBarPrefab, Vector3.zero, Quaternion.identity);


		UIWidget widget = _hpBar.GetComponent<UIWidget>();
		widget.depth = 0;

		_hpBar.transform.parent = GameObject.Find("UI Root/PanelBattle/HeroHpBarGroup").transform ;
		Vector3 vec = UiTools.WorldPositionTo2DCameraPosition(UICamera.currentCamera, this.transform.position + Vector3.up*(2f+0.1f) );
		_hpBar.transform.position =  vec ;
		_hpBar.transform.localScale = Vector3.one;

		if(this.gameObject.tag == "race_my"){
			_hpBar.transform.FindChild("HpValue").gameObject.GetComponent<UISprite>().spriteName = "green tiao";
			_hpBar.transform.FindChild("HpDeltaValue").gameObject.GetComponent<UISprite>().spriteName = "red tiao jianjin";
		}
		else if(this.gameObject.tag == "race_enemy"){
			_hpBar.transform.FindChild("HpValue").gameObject.GetComponent<UISprite>().spriteName = "red tiao";
			_hpBar.transform.FindChild("HpDeltaValue").gameObject.GetComponent<UISprite>().spriteName = "red tiao jianjin";
		}

		_hpBar.SetActive(true);
		hpBarLastTime = 1;

	}

	void OnGUI(){

	}

	/// <summary>
	/// Does nothing once the unit is in the die state. Otherwise it shows the bar, subtracts HP,
	/// checks the low-HP tip and shows the damage number, in that order.
	/// </summary>
	public void decreaseHp(int hurtVal ){
		if(this.voState as LiveStateDie != null){
			return;
		}
		createHpBar();

		myHp -= hurtVal;
		lowHpAlert();
		SingletonUnity<OrcUiManager>.Instance.showUiNumber(hurtVal, transform.position,false);
		if(myHp <= 0 ){
			// Without a "Dead" clip, no die state, fade or drops happen, though the bar is still
			// destroyed below.
			if(gameObject.animation && gameObject.animation["Dead"]){
				this.voState.transferState(new LiveStateDie(this.gameObject));
				StartCoroutine(Disappear(this.gameObject));
				StartCoroutine(itemDrop(this.gameObject.transform, new Vector3(0.7f, 0, 1), AssetsBundleManager.mInstance.dropBaoXiang, 0));

				// Values run from 0 to 99, so 61 to 99 (39 of the 100) add a silver box 0.3 s
				// later.
				int random = UnityEngine.Random.Range(0,100);
				if(random > 60){
					StartCoroutine(itemDrop(this.gameObject.transform, new Vector3(-0.7f, 0, 0.7f), AssetsBundleManager.mInstance.dropBaoXiangSilver, 0.3f));
				}

				// Integer Random.Range excludes its maximum, so this adds between 30 and 59 gold.
				PanelBattleScript.mInstance.endGoldCount += UnityEngine.Random.Range(30, 60);

				AudioMgr.Play(AudioMgr.AudioID.SE_DEATH, null, 1, false);
			}
			
			//隐藏血条
			if(_hpBar != null){
				UnityEngine.Object.Destroy(_hpBar);
			}
			if(this.objId == 0){
				UnityEngine.GameObject.Find("MainCamera").GetComponent<MainScene>().endGame();
				lowHpTipObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hero only: for example, a maximum of 200 and 30 HP gives 0.15, which shows the tip.
	/// </summary>
	void lowHpAlert(){
		if(objId != 0){
			return;
		}
		//低血提示
		int myHpMax = LiveTemplate.Instance().getInt(objId,"hp");
		float rate = myHp*1f/myHpMax;

		if(rate <= 0.15){
			lowHpTipObj.SetActive(true);
			is_low_hp = true;
		}
	}

	/// <summary>
	/// Hides the tip only after lowHpAlert has set it and HP has risen back above 15%.
	/// </summary>
	public void lowHpCheck(){
		if(objId != 0){
			return;
		}
		if(is_low_hp){
			int myHpMax = LiveTemplate.Instance().getInt(objId,"hp");
			float rate = myHp*1f/myHpMax;
			
			if(rate > 0.15){
				lowHpTipObj.SetActive(false);
				is_low_hp = false;
			}
		}

	}




	/** 简易受击特效 */
	IEnumerator changeColor(GameObject go){
		List<Material> ml = new List<Material>();
		OrcTools.GetMaterial(go.transform ,ml);
		for(int i=0; i<ml.Count;i++){
			ml[i].color = Color.red;
		}
		yield return new WaitForSeconds (0.2f);
		OrcTools.GetMaterial(go.transform ,ml);
		for(int i=0; i<ml.Count;i++){
			ml[i].color = Color.white;
		}
	}

	/** 简易死亡特效 */
	IEnumerator Disappear(GameObject go){
		// Knocks the body back away from the hero along a ray cast from 0.2 units high. It moves 3
		// units, or stops 0.5 short of any obstacle found within 5: a hit at 2 gives 1.5, and a
		// hit at 0.3 gives 0.
		Vector3 rayOrigin = new Vector3(go.transform.position.x, 0.2f, go.transform.position.z);
		GameObject masterGo = GameObject.Find("mon_orcWarrior_master");

		Vector3 rayDirection = go.transform.position - masterGo.transform.position;
		Ray ray = new Ray(rayOrigin, rayDirection);
		float beatBackDistance = 3;
		
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 5)) {
			Vector3 hitPoint = hit.point;
			float rayDistance = Vector3.Distance(hitPoint, rayOrigin);
			if(rayDistance < beatBackDistance){
				rayDistance -= 0.5f;
				rayDistance = rayDistance < 0 ? 0 : rayDistance;
				beatBackDistance = rayDistance;
			}
		}
		
		Vector3 endPosition = rayOrigin + beatBackDistance* rayDirection.normalized;
		endPosition.y = 0;
		while ( Vector3.Distance(endPosition, go.transform.position)>0.1f) {
			float moveSpeed = LiveTemplate.Instance().getFloat(objId, "move_speed");
			// Slides at four times the template move_speed.
			go.transform.position = Vector3.MoveTowards(go.transform.position, endPosition, Time.deltaTime *moveSpeed *4);

			yield return null;
		}


		// Waits out the death clip; a 2-second clip at speed 0.5 waits 4 seconds.
		float dieCostTime = go.animation["Dead"].length/go.animation["Dead"].speed;
		yield return new WaitForSeconds(dieCostTime);
		
		List<Material> ml = new List<Material>();
		OrcTools.GetMaterial (go.transform, ml);
		for (int i=0; i<ml.Count; i++) {
			// Switches to a transparent shader so that alpha can fade from 1 to 0 over about one
			// second before the object is destroyed.
			ml[i].shader = Shader.Find("Transparent/Diffuse");
			ml[i].SetColor("_Color", Color.white);
		}

		float time = 0;
		while(time < 1f){
			time += Time.deltaTime;
			for(int i=0; i<ml.Count; i++){
				ml[i].SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1-time));
			}
			yield return null;
		}

		UnityEngine.Object.Destroy(go);
	}

	/// <summary>
	/// Adds 0.4 s only to skills that are currently ready; skills already cooling down are left
	/// unchanged.
	/// </summary>
	public void addCommonCd(){
		if(skills != null){
			float pendant = 0.4f;
			foreach(var skill in skills.Values){
				if(skill.getCdLeftTime() <= 0){
					skill.addCdTime(pendant);
					if(skill is HeroSkillUi){
						((HeroSkillUi)skill).resetCommonCd(pendant);
					}
				}
			}
		}
	}



	/// <summary>
	/// After initWaite, spawns a box 1 unit high at the offset and tweens it to the ground. After
	/// 0.4 s it flies to the on-screen box icon, then is destroyed and the count goes up.
	/// </summary>
	IEnumerator itemDrop(Transform goTrans, Vector3 offsetXZ, GameObject boxPrefab, float initWaite){
		yield return new WaitForSeconds(initWaite);
		
		Vector3 baoXiangPosition = new Vector3(goTrans.position.x, 1f, 
		                                       goTrans.position.z) + offsetXZ;
		
		
		GameObject baoXiangInstance = Instantiate(boxPrefab, baoXiangPosition, Quaternion.identity)as GameObject;
		baoXiangInstance.GetComponent<TweenPosition>().from = baoXiangPosition;
		baoXiangInstance.GetComponent<TweenPosition>().to = new Vector3(goTrans.position.x, 0.2f, 
		                                                                     goTrans.position.z+1);
		
		yield return new WaitForSeconds(0.4f);
		
		GameObject baoXiangUi = AssetsBundleManager.mInstance.baoXiangUi;
		Vector3 baoXiangUiWorldPosition = UiTools.twoDCameraPositionToWorldPosition(UICamera.currentCamera, baoXiangUi.transform.position);
		Vector3 cameraPosition = Camera.main.transform.position;
		
		// Scales the camera-to-icon vector so that its z reaches the box's z. With the camera at z
		// -10, the box at 0 and the icon at -9, zRate is 10.
		float zRate = (baoXiangPosition.z-cameraPosition.z)/(baoXiangUiWorldPosition.z-cameraPosition.z);
		Vector3 towardVector3 = (baoXiangUiWorldPosition - cameraPosition)*zRate;
		
		Vector3 moveTargetPosition = cameraPosition + towardVector3;
		while(Vector3.Distance(moveTargetPosition, baoXiangInstance.transform.position) > 0.1f){
			baoXiangInstance.transform.position = Vector3.MoveTowards(baoXiangInstance.transform.position, moveTargetPosition, Time.deltaTime*10);
			yield return null;
			
			// The target is recomputed every frame, so the box follows a moving camera.
			baoXiangUiWorldPosition = UiTools.twoDCameraPositionToWorldPosition(UICamera.currentCamera, baoXiangUi.transform.position);
			cameraPosition = Camera.main.transform.position;
			
			zRate = (baoXiangPosition.z-cameraPosition.z)/(baoXiangUiWorldPosition.z-cameraPosition.z);
			towardVector3 = (baoXiangUiWorldPosition - cameraPosition)*zRate;
			
			moveTargetPosition = cameraPosition + towardVector3;
		}
		Destroy(baoXiangInstance);
		
		PanelBattleScript.mInstance.addBaoXiangCount();
		
	}
}
