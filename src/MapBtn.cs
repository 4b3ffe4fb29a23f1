/*
 * Drives one chapter button on the world map. WorldMap calls ChangeData with the button's list
 * position and map id; ChangeData reads the selected world's map info, creates a MapTitle label
 * under the button, and grays the texture unless the chapter is Open or Current. OnEnable wires
 * the click handler and caches the texture and collider, and GetMapTitle parents to that cached
 * texture, so OnEnable must have run before ChangeData. A click on an unlocked button writes the
 * chosen chapter into WorldCore, closes all panels and switches the game to the stage map.
 */
using UnityEngine;

public class MapBtn : MonoBehaviour
{
	private UITexture _Texture;
	private MapTitle _MapTitle;
	private int _index;
	private int _mapPlusId;
	private int _worldId; 
	private BoxCollider _boxCollider;
	private MapPlusInfo _MapPlusInfo;
	private MapModel _MapModel;
	private MapPlusModel _MapPlusModel;
	
	
	/// <summary>
	/// Copied from the map info in ChangeData. Both the gray or bright look and whether clicks go
	/// through depend on it.
	/// </summary>
	public ButtonStateType _state;

	void OnEnable()
    {
        UIEventListener.Get(this.gameObject).onClick = OnIconClickHandler;
		_Texture = this.gameObject.GetComponent<UITexture>();
		_boxCollider = this.gameObject.GetComponent<BoxCollider>();
		if(_boxCollider!=null)
		{
			// Forces a 100 by 100 click area, whatever size the collider had on the prefab.
			_boxCollider.size=new Vector3(100,100,0);
		}
    }

    private void OnDisable()
    {
        
    }

    public void ChangeData(int index,int mapPlusId)
    {
        _index = index;
        _mapPlusId = mapPlusId;
		// Treats SelectedWorldIndex as a position in the world table's list and keeps that row's
		// id.
		_worldId = CTable<int ,WorldModel, WorldList>.list [Singleton<WorldCore>.Instance.SelectedWorldIndex].id;
		// Map info is fetched by this button's index within the selected world. Its id then picks
		// the MapPlusModel row that the title uses.
		_MapPlusInfo = Singleton<WorldCore>.Instance.GetMapPlusInfo(_index, Singleton<WorldCore>.Instance.SelectedWorldIndex);
		_MapPlusModel = CTable<int, MapPlusModel, MapPlusList>.Find (_MapPlusInfo.id);
		_state = _MapPlusInfo.state;
		// Registers the object as map0, map1 and so on, by index.
		Singleton<NameManager>.Instance.SetName(this.gameObject, "map" + _index);
		InitUI();
    }
	
	void InitUI(){
		// Every InitUI call instantiates a new title under the texture, so each ChangeData call
		// adds one more title object.
		_MapTitle = GetMapTitle();
		string str=string.Empty;
		
		_MapTitle.ChangeData(_index, _state, _MapPlusModel);
		
		if(_state == ButtonStateType.Open || _state == ButtonStateType.Current)
        {
			PictureGrayOrBright.Normal(_Texture);
        }
        else    // 未开启
        {
			PictureGrayOrBright.Gray(_Texture); 
        }
	}
	
	MapTitle GetMapTitle(){
		// Loads the MapTitle prefab and parents it to the texture at unit scale, 40 units above
		// the texture's center.
		GameObject goUITemp = (GameObject)Instantiate(Singleton<HudLoader>.Instance.Load("WorldMapPanel/MapTitle"));
        goUITemp.transform.parent = _Texture.transform;
        goUITemp.transform.localScale = Vector3.one;
		goUITemp.transform.localPosition = new Vector3(0,40,0);
        MapTitle _MapTitle = goUITemp.GetComponent<MapTitle>();
		return _MapTitle;
	}

    // 按钮点击处理
    private void OnIconClickHandler(GameObject go)
    {
		Debug.Log("index:"+_index+",mapPlusId:"+_mapPlusId);
		
		// Locked chapters ignore clicks. Only Open and Current get through, which matches the gray
		// or bright split in InitUI.
		if(_state != ButtonStateType.Open && _state != ButtonStateType.Current)
        {
            return;
        }
		
		// Selection state is written before panels close and Go is called, so whatever the
		// StageMap part reads already holds this chapter.
		Singleton<WorldCore>.Instance.OpenNewChapter = false;
		Singleton<WorldCore>.Instance.SelectedChapterIndex = _index;
		Singleton<WorldCore>.Instance.SelectedStageTypeIndex = 1;
		Singleton<WorldCore>.Instance.OldTabMenuIndex = 0;
		UIManager.mInstance.CloseAll();
        Singleton<GameStatus>.Instance.Go(PartType.StageMap);
    }
}
