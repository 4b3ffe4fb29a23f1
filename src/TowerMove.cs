/*
 * Runs the tower map scroll view. Init gathers the SkyTower floors under the scroll view in
 * reverse GetComponentsInChildren order and numbers them from 0. Every floor above 0 gets level
 * text and its recorded enemy name. A short coroutine then calls CenterOn. CenterOn reads
 * TowerMapCore to tint cleared floors, and then does one of three things: places an unclaimed
 * chest, centers on the top floor, or fills the current and next floors with enemies. Each of
 * these centers the view on a floor. The center callback pulls the view back whenever it settles
 * above the allowed floor. Listeners for UpdateTowerData and UpdateFloor are added on enable and
 * removed on disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TowerMove : MonoBehaviour {
	public UICenterOnChild uiCenterOnChild;
	public GameObject objScrollView;
	public UIScrollView scrollView;
	public GameObject objTowerUI;
	public GameObject objTitleUI;
	public Transform tranAward;
	
	private TowerMapPanel _TowerMapPanel;

	public int DefaultNumber = 5;
	public List<SkyTower> towerList = new List<SkyTower> ();

	// Use this for initialization
	void Start () { 
		// The loading panel opened here is hidden by DealyToInvoke one second after CenterOn
		// starts.
		UIManager.mInstance.AddOpen(HudType.LoadingPanel, PanelCloseType.Manual);
		Init();
    }
    private void OnEnable()
    {
		// A stiff spring makes centering snap. UpdateFloorHandler lowers it to 2.2 for a slow
		// glide, and the center callback sets it back to 100.
		uiCenterOnChild.springStrength = 100f;
		Messenger.AddListener(TowerChannel.Get("UpdateTowerData"), OnUpdateTowerDataHandler);
		Messenger.AddListener(TowerChannel.Get("UpdateFloor"), UpdateFloorHandler);
		if(!UIManager.mInstance.Exist(HudType.TowerMapPanel))
		{
			// The map panel is opened only if it is not already present, so re-enabling does not
			// stack a second copy.
			_TowerMapPanel = UIManager.mInstance.Open<TowerMapPanel>(HudType.TowerMapPanel, PanelCloseType.None);
		}
    }

    private void OnDisable()
    {
		Messenger.RemoveListener(TowerChannel.Get("UpdateTowerData"), OnUpdateTowerDataHandler);
		Messenger.RemoveListener(TowerChannel.Get("UpdateFloor"), UpdateFloorHandler);
    }
	
	private void UpdateFloorHandler()
	{
		uiCenterOnChild.springStrength = 2.2f;
	}

	private void OnUpdateTowerDataHandler() {
		Init();
	}

	private void ClearUI()
	{
		towerList.Clear ();
	}
	
	private void Init () {
		ClearUI ();
		uiCenterOnChild.onCenter = OnUICenterOnChildCenterHandler;
		
		// Passing true includes inactive floors. The loop walks from the last array entry down, so
		// that entry gets id and name 0; the center handler later parses this name.
		SkyTower[] skyTowerArray = objScrollView.GetComponentsInChildren<SkyTower>(true);
		if (skyTowerArray != null && skyTowerArray.Length > 0) {
			int count = skyTowerArray.Length;
			int index = 0;
			for (int i = count - 1; i >= 0; i--, index++) {
				skyTowerArray[i].Clear ();
				skyTowerArray[i].name = index.ToString();
				skyTowerArray[i].id = index;
				towerList.Add(skyTowerArray[i]);
				
				// floorIndex always equals index. Floor 0 gets no top UI, and floor 1 shows
				// record_enemy[0].
				int floorIndex = count - i - 1;
				if(floorIndex == 0){
					continue;
				}
				
				TowerTopUI scriptUI = null;
				// The top UI is created once per floor and reused when UpdateTowerData runs Init
				// again.
				if (skyTowerArray[i].scriptUI == null) {
					GameObject goUI = Instantiate(objTowerUI) as GameObject;
					goUI.SetActive(true);
					goUI.transform.parent = skyTowerArray[i].tran;
					goUI.transform.localPosition = Vector3.zero;
					scriptUI = goUI.GetComponent<TowerTopUI>();
					skyTowerArray[i].scriptUI = scriptUI;
				} else {
					scriptUI = skyTowerArray[i].scriptUI;
				}
				
				scriptUI.lbl_Level.text = Locallanguage.GetFormat("sy_tower_03", floorIndex);
				// Floors beyond the recorded enemies get an empty title.
				if ((floorIndex - 1) < Singleton<TowerMapCore>.Instance.s2cOpenTower.record_enemy.Count) {
					scriptUI.lbl_Title.text = Singleton<TowerMapCore>.Instance.s2cOpenTower.record_enemy[floorIndex - 1].name;
				} else {
					scriptUI.lbl_Title.text = string.Empty;
				}
			}
			// The last floor in towerList gets fixed positions for its title and level objects.
			TowerTopUI scriptUI1000 = towerList [skyTowerArray.Length - 1].scriptUI;
			scriptUI1000.go_Title.transform.localPosition = new Vector3 (0f, 217.5f, 162.7f);
			scriptUI1000.go_Level.transform.localPosition = new Vector3 (-4.3f, 7f, 81f);
		}
		DefaultNumber = Singleton<TowerMapCore>.Instance.CurrentTower;
		// Centering is deferred by 0.01 seconds through a coroutine instead of running inside
		// Init.
		StartCoroutine (yieldtime(0.01f));
	}

	private IEnumerator yieldtime(float time) {
		yield return new WaitForSeconds(time);
		CenterOn (DefaultNumber);
	}

	public void CenterOn(int _index)
	{
		//默认选中
        StartCoroutine(DealyToInvoke(1f));
        // A current tower of 0 is treated as 1. Above 1, every floor below DefaultNumber is tinted
        // as challenged; for example, 4 tints floors 0 to 3.
        if (DefaultNumber == 0)
        {
            DefaultNumber = 1;
        }
        if (DefaultNumber > 1)
        {
            for (int i = 0; i < DefaultNumber; i++)
            {
                towerList[i].SetChallenge();
            }
        }

		Singleton<TowerMapCore>.Instance.TowerStatusType = TowerStatusType.OpenNullBox;
		// Mathf.Max makes server floor 0 read tower row 1.
		TowerModel model = CTable<int, TowerModel, TowerList>.Find(Mathf.Max(Singleton<TowerMapCore>.Instance.s2cOpenTower.floor, 1));
		// For an unclaimed chest, the reward goes onto towerList[floor] and the view centers one
		// floor lower, not below 0; floor 3 puts the award on 3 and centers on 2. Only floor 0's
		// collider stays on.
		if (!Singleton<TowerMapCore>.Instance.s2cOpenTower.is_get_box && model.chest != string.Empty) {
			towerList[Singleton<TowerMapCore>.Instance.s2cOpenTower.floor].OpenAward(tranAward);
			int index = Mathf.Max(Singleton<TowerMapCore>.Instance.s2cOpenTower.floor -1,0);
			uiCenterOnChild.CenterOn(towerList[index].tran);
            Singleton<TowerMapCore>.Instance.TowerStatusType = TowerStatusType.OpenBox;
			SetFloorColliderEnabled(0, true);
		} else {
			// At the top floor, the view centers on the highest floor and no enemies are loaded.
			if(Singleton<TowerMapCore>.Instance.IsMaxTower){
				//打到了最后一层
				uiCenterOnChild.CenterOn(towerList[Singleton<TowerMapCore>.Instance.MaxTower-1].tran);
				return;
			}
			// The current floor gets the current enemy list. When DefaultNumber is below MaxTower,
			// the next floor up gets the next list, so towerList needs an entry at DefaultNumber +
			// 1.
			towerList [DefaultNumber].Init (Singleton<TowerMapCore>.Instance.CurTowerEnemyList, 
			                                 DefaultNumber, Singleton<TowerMapCore>.Instance.current_name, objTitleUI);
			if (DefaultNumber > 0 && DefaultNumber < Singleton<TowerMapCore>.Instance.MaxTower) {
				int _nextFloor = Singleton<TowerMapCore>.Instance.CurrentTower;
				towerList [DefaultNumber+1].Init (Singleton<TowerMapCore>.Instance.NextTowerEnemyList, 
				                                 _nextFloor, Singleton<TowerMapCore>.Instance.next_name, objTitleUI);
			}
			// The view centers one floor below DefaultNumber. Colliders from 0 through
			// DefaultNumber are enabled and the rest disabled, then the box request is sent with
			// false.
			uiCenterOnChild.CenterOn(towerList[DefaultNumber-1].tran);
			SetFloorColliderEnabled(DefaultNumber, true);
			Singleton<TowerMapCore>.Instance.SendC2SOpenTowerBox(false);
		}

	}

    IEnumerator DealyToInvoke(float dealyTime)
    {
        yield return new WaitForSeconds(dealyTime);
        // Hides the loading panel opened in Start.
        UIManager.mInstance.Close(HudType.LoadingPanel, PanelCloseType.Hidden);
    }
	
	private void SetFloorColliderEnabled (int maxFloorIndex, bool isEnabled)
	{
		for (int i = 0; i < towerList.Count; i++) {
			// With maxFloorIndex 2 and isEnabled true, floors 0 to 2 are enabled and floors 3 and
			// up are disabled.
			towerList [i].SetColliderEnabled (i <= maxFloorIndex? isEnabled : !isEnabled);
		}
	}
	
	private void OnUICenterOnChildCenterHandler(GameObject go)
	{
		int checkFloor = 0;
		// The floor number comes from the GameObject name set in Init; a name that is not a number
		// parses to 0.
		int.TryParse(go.name, out checkFloor);
		// Settling on a floor above DefaultNumber - 1 snaps back with the stiff spring. For
		// example, DefaultNumber 5 allows floors 0 to 4.
		if (checkFloor > DefaultNumber - 1) {
			uiCenterOnChild.springStrength = 100f;
			uiCenterOnChild.CenterOn(towerList[DefaultNumber-1].tran);
		}
	}
}
