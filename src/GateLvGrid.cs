/*
 * Runs one stage difficulty tile in the bottom row. setData marks the tile active when the
 * player's level meets the stage level. An active tile shows its stars, and a locked tile shows
 * the required level. Selecting a stage broadcasts GateLvGridClick to every tile. The matching
 * tile lights up, writes point_id and gateOpen into LaboratoryCore, and fires SweepCnt so the
 * panel refreshes its costs.
 */
using UnityEngine;

public class GateLvGrid : MonoBehaviour {

	public GateLvActive activeObj;
	public GateLvUnlock lockObj;
	//亮灯图片
	public UISprite light;
	public UILabel lv;

	private bool _isActive;
	private int _index;
	private laboratoryStageModel _data;
	/// <summary>
	/// Difficulty "1" to "10" maps to indexes 0 to 9, so "3" shows "III". Any value outside that
	/// range throws IndexOutOfRangeException.
	/// </summary>
	private string[] LuoMaCode = new string[]{"I","II","III","IV","V","VI","VII","VIII","IX","X"};

	void Awake ()
	{
		UIEventListener.Get(this.gameObject).onPress = OnPress_handler;
	}

	void OnEnable()
	{
		Messenger<laboratoryStageModel>.AddListener(BossMapChannel.Get(BossMapMsg.GateLvGridClick), clickWhich); 
		light.alpha = 0f;
	}

	void OnDisable()
	{
		Messenger<laboratoryStageModel>.RemoveListener(BossMapChannel.Get(BossMapMsg.GateLvGridClick), clickWhich);
	}

	void clickWhich(laboratoryStageModel data)
	{
		// _index is the stage id copied in setData, so this matches the tile that holds the
		// broadcast stage.
		if(data.id == _index)
		{
			Singleton<LaboratoryCore>.Instance.point_id = _data.id;
			Singleton<LaboratoryCore>.Instance.gateOpen = _isActive;
			light.alpha = 1f;
			Messenger.Invoke(BossMapChannel.Get(BossMapMsg.SweepCnt));
		}
		else
		{
			light.alpha = 0f;
		}
	}

	void OnPress_handler(GameObject obj, bool ta)
	{
		// On press-down, a locked tile shows the required-level tip at its position. If the tile
		// is on the right half of the screen, the tip is moved 300 units left and 200 up. Every
		// other case falls to else: an active tile broadcasts on both press-down and release, and
		// the tip is hidden.
		if(!isActive && ta) 
		{
			BossMapTips.ShowTips(Locallanguage.Get("sy_lab_04")+ _data.lv.ToString());
			BossMapTips.Instance.gameObject.transform.position =
				obj.transform.position; 
			Vector3 offsert = BossMapTips.Instance.gameObject.transform.localPosition;
			//如果按钮在右边偏移量就取反
			if(SingletonUnity<GameManager>.Instance.uiCamera.WorldToScreenPoint(obj.transform.position).x > Screen.width/2)
			{
				offsert.x -= 300f;
				offsert.y += 200f;
			}

			BossMapTips.Instance.gameObject.transform.localPosition = offsert;
		}
		else
		{
			if(isActive)
			{
				Messenger<laboratoryStageModel>.Invoke (BossMapChannel.Get (BossMapMsg.GateLvGridClick), _data);
			}
			if(BossMapTips.Instance)
			{
				BossMapTips.Instance.SetShow(false);
			}
		}


	}
	public void LetFg()
	{
		// LetFg lights the tile and broadcasts its stage, with the same effect as a player
		// selecting it.
		light.alpha = 1f;
		Messenger<laboratoryStageModel>.Invoke (BossMapChannel.Get (BossMapMsg.GateLvGridClick), _data);
	}
	public void setData(laboratoryStageModel data, int picId)
	{
		_data = data;
		_index = data.id;
		int lv_num = data.lv;
		//设置类型
		lv.text = LuoMaCode[int.Parse(data.difficulty) - 1];
		//列入==4级时会显示激活
		isActive = NetData.mPlayerData.mLevel >= lv_num ? true : false;

		//判断是否达到
		if(isActive)
		{
			activeObj.gameObject.SetActive(true);
			lockObj.gameObject.SetActive(false);
			activeObj.setdate(picId,
				Singleton<LaboratoryCore>.Instance.getAdvanceById(data.id)
				);
			PictureGrayOrBright.Normal(this.gameObject);
		}
		else
		{
			activeObj.gameObject.SetActive(false);
			lockObj.gameObject.SetActive(true);
			lockObj.setdate(lv_num);
			PictureGrayOrBright.Gray(this.gameObject);
		}
		// The tile may have just been grayed, so the highlight sprite is put back to normal
		// colours.
		PictureGrayOrBright.Normal(light.gameObject);
	}

	bool isActive
	{
		get{return _isActive;}
		set{_isActive = value;}

	}
}
