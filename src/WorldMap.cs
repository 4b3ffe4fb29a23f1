/*
 * Fills a world's map prefab. ChangeData creates the background once, reads the selected world's
 * list of map ids, and hands each id to the Texture_MapBtn object whose suffix matches its list
 * position. Positions with no matching object are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMap : MonoBehaviour {
	public UIScrollView scrollView;
	private WorldInfo _WorldInfo;
	private GameObject _Obj_MapBg;
	private List<MapBtn> _mapBtnList = new List<MapBtn>();
	private List<int> _mapPlusIdList = new List<int>();
	
	public void ChangeData(){ 
		if(_Obj_MapBg==null)
		{
			_Obj_MapBg = Singleton<HudManager>.Instance.Create("WorldMapPanel/Obj_MapBg", scrollView.transform);
		}
		
		_WorldInfo = Singleton<WorldCore>.Instance.GetWorldInfo (Singleton<WorldCore>.Instance.SelectedWorldIndex);
		
        _mapPlusIdList = CFTools.AddIntList(_WorldInfo.worldModel.maps);
		
		InitMapBtn();
	}
	
	void InitMapBtn(){
		for (int i = 0; i < _mapPlusIdList.Count; i++)
        {
            // Searches the active scene first, then this object's direct children. In both cases
            // the name suffix is the position in the id list.
            GameObject go=GameObject.Find("Texture_MapBtn"+i) ?? transform.Find("Texture_MapBtn"+i)?.gameObject;
			if(go!=null)
			{
				MapBtn mapBtn=go.GetComponent<MapBtn>();
           		mapBtn.ChangeData(i, _mapPlusIdList[i]);
           		_mapBtnList.Add(mapBtn);
			}
        }
	}
}
