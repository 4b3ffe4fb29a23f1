/*
 * Manages the world map panel. On each enable it wires the close button and instantiates the
 * selected world's map prefab under Obj_Map, then lets WorldMap set up its buttons. Disabling
 * destroys that instance, so the next enable builds a fresh one. The close button rewinds the
 * backtrack history toward the world map and steps back.
 */
using UnityEngine;

public class WorldMapPanel : BasePanelScript{
	public UIButton Btn_Close;
	public Transform Obj_Map;
	
	private WorldMap _WorldMap;
	
	// when enabled
	public override void OnBaseEnable() 
	{
        base.OnBaseEnable();
		
		UIEventListener.Get(Btn_Close.gameObject).onClick = OnBtnCloseClickHandler;
		Singleton<NameManager>.Instance.SetName(Btn_Close.gameObject, "mapClose_btn");
		
		InitUI();
	}

	// when start
    public override void OnBaseStart()
    {
        base.OnBaseStart();
    }
	
	
	// when disable
    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
		
		// Destroying the map here pairs with InitUI, which creates a new one on every enable.
		if(_WorldMap!=null)
		{
			Destroy(_WorldMap.gameObject);
		}
    }
	
	void OnBtnCloseClickHandler(GameObject go){
		UIManager.mInstance.Close ();
		// Counts the StageMap entries in the backtrack history and passes one less to
		// ClearUpToPartType before stepping back.
		int stageCount = Singleton<BacktrackManager>.Instance.GetStatusCount(PartType.StageMap);
		Singleton<BacktrackManager>.Instance.ClearUpToPartType(PartType.WorldMap, stageCount-1);
		Singleton<BacktrackManager>.Instance.Back();
	}
	
	private void InitUI()
	{
		TopTabPanel.Show(this.transform, TabModelType.TopTabToMain, TopTabType.GoldCoin, TopTabType.Diamond, TopTabType.Tili);
		// The prefab path ends in Map_ plus the world index; for example, index 2 loads
		// WorldMapPanel/map/Map_2.
		string strPath = "WorldMapPanel/map/" + "Map_" + Singleton<WorldCore>.Instance.SelectedWorldIndex;
		GameObject prefab = (GameObject)Instantiate(Singleton<HudLoader>.Instance.Load(strPath));
		prefab.transform.parent = Obj_Map;
		prefab.transform.localPosition = Vector3.zero;
		prefab.transform.localScale = Vector3.one;	
		// The prefab root must carry a WorldMap component, because ChangeData is called on it
		// straight away.
		_WorldMap = prefab.GetComponent<WorldMap>();
		_WorldMap.ChangeData();
	}
   
}
