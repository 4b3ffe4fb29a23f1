/*
 * Drives the battle scene. Update steps a music state machine and turns left clicks into orders
 * for myGameObj: a click on the ground named Island_02 moves it, and a click on an enemy-tagged
 * object chases that enemy. winGame and endGame pause time and show the result panel. The static
 * mInstance points at the most recently awakened instance.
 */
using UnityEngine;
using System.Collections;

public class MainScene : MonoBehaviour
{
	
	private static MainScene _Instance;

	public static MainScene mInstance {
		get { return _Instance; }
	}
	
	/// <summary>
	/// Each Wait_ value is a holding step. Wait_Begin polls the intro music, and Wait_Battle and
	/// Wait_End do nothing until currentStep is changed.
	/// </summary>
	public enum GameStep {
		Begin,
		Wait_Begin,
		Battle,
		Wait_Battle,
		End,
		Wait_End
	}
	
	public Animation orcAnimation;
	
	public Animation enemyAnimation;

	private Vector3 endPosition;
	
	public GameObject myGameObj;

	public GameObject enemyGameObj;

	public Texture2D myTexture;

	public Texture2D enemyTexture;

	public Texture2D friendTexture;

	public GameObject clickArrow;

	public GameObject clickArrowEnemy;

	public GameObject miniMapPanel;

	public GameObject winPanel;

	public GameObject loosePanel;

	public UIAtlas uiAtlas;

	public Camera uiCamera;

	public GameObject lowHpTipObj;

	private GameStep m_step;
	
	public GameStep currentStep {
		get { return m_step; }
		set { m_step = value; }
	}

	void Awake()
	{
		_Instance = this;
		// The time scale is reset here because winGame and endGame set it to 0, and that would
		// otherwise carry over when this scene is loaded again.
		Time.timeScale = 1;
	}
	
	void Start ()
	{
		UICamera.currentCamera = uiCamera;
		currentStep = GameStep.Begin;
	}

	void Update () {

		switch (currentStep) {
		case GameStep.Begin:
			AudioMgr.Play(AudioMgr.AudioID.BGM_Battle_Begin);
			this.currentStep = GameStep.Wait_Begin;
			break;
		case GameStep.Wait_Begin:
			Transform bgmBeginTransform = AudioMgr.SoundDic[AudioMgr.AudioID.BGM_Battle_Begin];
			AudioEvent bgmBeginAudioEvent = bgmBeginTransform.GetComponent<AudioEvent>();
			// The battle loop starts only once the intro music's AudioEvent reports it has stopped
			// playing.
			if(!bgmBeginAudioEvent.isPlaying())
			{
				this.currentStep = GameStep.Battle;
			}
			break;
		case GameStep.Battle:
			AudioMgr.Play(AudioMgr.AudioID.BGM_Battle, null, 1, true);
			this.currentStep = GameStep.Wait_Battle;
			break;
		// The switch never moves into End on its own; End has to be assigned through currentStep.
		// Once entered, it runs a single time because it moves straight to Wait_End.
		case GameStep.End:
			AudioMgr.Stop(AudioMgr.AudioID.BGM_Battle);
			AudioMgr.Play(AudioMgr.AudioID.SE_Battle_Cheer);
			AudioMgr.Play(AudioMgr.AudioID.BGM_Battle_Win);
			this.currentStep = GameStep.Wait_End;
			
			this.winGame();
			break;
		case GameStep.Wait_End:
			break;
		default:
			break;
		}

		// A click only counts when NGUI has no hovered object, so presses on UI do not reach the
		// world. The ray is cast up to 100 units.
		if (Input.GetMouseButtonDown (0) && UICamera.hoveredObject ==null ) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 100)) {
				GameObject hitObj = hit.collider.gameObject;
				if (hitObj.name == "Island_02") {
					endPosition = hit.point;
					// The y value is flattened to 0 so the move target lies on the ground plane.
					endPosition = new Vector3(endPosition.x, 0, endPosition.z);
					
					NPCControl npcControl = myGameObj.GetComponent<NPCControl>();
					// A unit already moving by click just gets a new end point. Chasing,
					// preparing, attacking or pathing units switch to LiveStateClickMove. In any
					// other state the unit ignores the move, but the click arrow is still spawned.
					if(npcControl.voState is LiveStateClickMove) {
						LiveStateClickMove move = npcControl.voState as LiveStateClickMove;
						move.endPosition = endPosition;
						myGameObj.transform.forward = endPosition - myGameObj.transform.position;
					} else if(npcControl.voState is LiveStateChase || npcControl.voState is LiveStatePrepareAttack || npcControl.voState is LiveStateAttack || npcControl.voState is LiveStatePathing) {
						npcControl.voState.transferState(new LiveStateClickMove(myGameObj, endPosition));
						myGameObj.transform.forward = endPosition - myGameObj.transform.position;
					}
					GameObject.Instantiate(clickArrow, endPosition, Quaternion.identity);
					
				} else if("race_enemy" == hitObj.tag) {
					NPCControl npcControl = myGameObj.GetComponent<NPCControl>();
						ArrayList ar = new ArrayList();
						ar.Add(hitObj);
						// The chase gets a one-item list holding the clicked enemy, whatever state
						// the unit is in.
						npcControl.voState.transferState(new LiveStateChase(myGameObj, ar, true));
				}
			}
		}

		updateMiniMap ();
	}

	

	private void updateMiniMap()
	{
	}
	
	/// <summary>
	/// Clears the map markers and redraws dots for myGameObj and every object tagged race_my and
	/// race_enemy. Each offset is the fixed birth point minus the unit's position, scaled by
	/// 200/43, about 4.65 map units per world unit. Example: a unit at (-5, 0, -42) has offset
	/// (-10, 0) and is drawn at about (-46.5, 0).
	/// </summary>
	private void createMiniMap() {
		int miniMapSize = 200;
		Vector3 masterBirthPos = new Vector3(-15, 0, -42);

		// 与部分游戏类似，小地图的显示是为了方便在战斗同时关注全局
		int worldAreaSize = 43;
		
		// 清空小地图标记
		while(miniMapPanel.transform.childCount > 0) {
			// Always removes child 0, so the loop ends only when the panel has no children left.
			NGUITools.Destroy(miniMapPanel.transform.GetChild(0).gameObject);
		}
		
		// 创建我处于小地图位置,目前小地图就是以自己为中心
		Vector3 selfOffset = masterBirthPos - myGameObj.transform.position;
		Vector2 selfOffsetNormal = new Vector2(selfOffset.x*miniMapSize/worldAreaSize, selfOffset.z*miniMapSize/worldAreaSize);
		
		drawMiniMapPoint("white_point", selfOffsetNormal);
		
		// 友军坐标 friendTex
		GameObject[] myOthers = GameObject.FindGameObjectsWithTag("race_my");
		foreach(GameObject go in myOthers) {
			if(go == myGameObj) {
				continue;
			}
			Vector3 otherOffset = masterBirthPos - go.transform.position;
			Vector2 otherOffsetNormal = new Vector2(otherOffset.x*miniMapSize/worldAreaSize, otherOffset.z*miniMapSize/worldAreaSize);
			
			drawMiniMapPoint("yellow_point", otherOffsetNormal);
		}
		
		// 敌军坐标 enemyTex
		GameObject[] enemyTextGameObjs = GameObject.FindGameObjectsWithTag("race_enemy");
		foreach(GameObject go in enemyTextGameObjs) {
			if(go == myGameObj) {
				continue;
			}
			Vector3 otherOffset = masterBirthPos - go.transform.position;
			Vector2 otherOffsetNormal = new Vector2(otherOffset.x*miniMapSize/worldAreaSize, otherOffset.z*miniMapSize/worldAreaSize);
			
			drawMiniMapPoint("red_point", otherOffsetNormal);
		}
	}
	
	private void drawMiniMapPoint(string spriteName, Vector2 offsetNormal) {
		// The depth is read before the sprite is added, so each marker gets the next depth above
		// what the panel already holds. The placeholder sprite name is replaced right after.
		int depth = NGUITools.CalculateNextDepth(miniMapPanel);
		UISprite marker = NGUITools.AddSprite(miniMapPanel, uiAtlas, "masterPoint", int.MaxValue);
		marker.type = UIBasicSprite.Type.Simple;
		marker.spriteName = spriteName;
		
		marker.depth = depth;
		marker.transform.localPosition = new Vector3(offsetNormal.x, offsetNormal.y, 0);
		marker.transform.localScale = Vector3.one;
		marker.MakePixelPerfect();
	}
	
	
	private void OnGUI() {
		GUI.Box(new Rect(0, 0, 30, 20), string.Empty);
	}
	
	public void winGame() {
		this.lowHpTipObj.SetActive(false);
		// A time scale of 0 stops time-based motion, but Update still runs. The win and lose
		// panels share one parent, which is turned on while only the win panel is shown.
		Time.timeScale = 0;
		loosePanel.transform.parent.gameObject.SetActive(true);
		loosePanel.SetActive(false);
		winPanel.SetActive(true);

	}
	
	public void endGame() {
		// The same pause and parent panel as winGame, but the lose panel is shown and the lose
		// music plays.
		Time.timeScale = 0;
		loosePanel.transform.parent.gameObject.SetActive(true);
		loosePanel.SetActive(true);
		winPanel.SetActive(false);
		AudioMgr.Play(AudioMgr.AudioID.BGM_Battle_Lose);
	}
	
	public void jumpLogin() {
		Application.LoadLevel(0);
	}

}
