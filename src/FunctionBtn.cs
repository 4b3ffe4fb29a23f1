/*
 * Drives one function-bar button. ChangeData sets its label, icon and lock state from a part type,
 * and SetUnfinishedTask shows a red dot and count. Clicks and dot changes go to the owning bar
 * through the two callback fields. Width and Height come from the BoxCollider, which the bar uses
 * for layout.
 */
using UnityEngine;

public class FunctionBtn : MonoBehaviour {
	
	public UISprite Spr_Bg;
	public UISprite Btn_Icon;
	public UISprite Spr_Circle;
	public UILabel Lab_Name;
	public UILabel Lab_Count;

	internal PartType PartType;
	internal bool IsActived = true;
	internal bool IsEnabled;
	internal bool HasUnfinishedTask;//设置是否有任务红点通知
	BoxCollider _BoxCollider;

	public Callback<FunctionBtn> OnClickCallbackHandler;
    public Callback OnUpdateTaskHandler;//任务回调API

	void Awake() {
		Spr_Circle.gameObject.SetActive(false);
	}

	void Start () {

	}

	void OnEnable() {
		// Width and Height read this collider, so they need OnEnable to have run first.
		_BoxCollider = gameObject.GetComponent<BoxCollider>();
		UIEventListener.Get(gameObject).onClick = OnBtnClickHandler;
		UIEventListener.Get(gameObject).onPress += OnBtnPressHandler;
	}

	void OnDisable() {
        
    }
	
	public float Width {
		get {
			return _BoxCollider.size.x;
		}
	}

	public float Height {
		get {
			return _BoxCollider.size.y;
		}
	}

	public void OnLocalize() {
		ChangeData(PartType);
	}

	/// <summary>
	/// The icon sprite name is the enum name; part types outside the switch get an empty label.
	/// </summary>
	public void ChangeData(PartType partType) {
		PartType = partType;
		string name = string.Empty;
		switch (partType) {
		case PartType.HeroTavern://英雄工会
			name = Locallanguage.Get("bu_100");
			break;
		case PartType.HeroAssist:
			name = Locallanguage.Get("bu_106");
			break;
		case PartType.Enhance://工坊
			name = Locallanguage.Get("bu_101");
			break;
		case PartType.Bag://装备背包
			name = Locallanguage.Get("bu_102");
			break;
		case PartType.Shop://商城
			name = Locallanguage.Get("bu_103");
			break;
		case PartType.Task://联盟任务
			name = Locallanguage.Get("bu_104");
			break;
		case PartType.Setting:
			name = Locallanguage.Get("bu_105");
			break;
		case PartType.Friends://好友
			name = "好友";
			break;
		}
		LocalSetting.addBold(Lab_Name,name);
		Btn_Icon.spriteName = partType.ToString();
		Btn_Icon.MakePixelPerfect();
		UpdateLvLock();
	}

	public void UpdateLvLock() {
		SystemModuleModel model = Singleton<SystemModuleCore>.Instance.GetModuleModel(PartType);
		// An id of 0 leaves the button enabled; otherwise it locks when the required level exceeds
		// the player's. Example: lv 10 at player level 8 disables it.
		if (model.id != 0 && NetData.mPlayerData != null && model.lv > NetData.mPlayerData.mLevel) {
			SetEnabled(false);
		} else {
			SetEnabled(true);
		}
    }
	public void SetActived(bool isActived) {
		IsActived = isActived;
	}
	public void SetEnabled(bool isEnabled) {
		IsEnabled = isEnabled;
        

		// The sprite name is reapplied before graying, and the flag passed to CFTools.SetGray
		// always equals IsEnabled.
		Btn_Icon.spriteName = PartType.ToString();

        if (IsEnabled)
        {
            CFTools.SetGray(Btn_Icon.gameObject, true);

        }
        else
        {
            CFTools.SetGray(Btn_Icon.gameObject, false);

        }

	}
    public void SetUnfinishedTask(int taskCount)
	{
		// Count 0 hides dot and number, 1 shows the dot only, and 3 shows the dot with "3". The
		// owner is then notified so it can recompute its summary circle.
		HasUnfinishedTask = taskCount > 0 ? true : false;
		Spr_Circle.gameObject.SetActive(HasUnfinishedTask);
		Lab_Count.text = taskCount > 1 ? taskCount + string.Empty : string.Empty;
        
		if(OnUpdateTaskHandler != null){
			OnUpdateTaskHandler();
		}
        
	}
    
	void OnBtnClickHandler(GameObject go) {
		OnClickCallbackHandler(this);

	}

	/// <summary>
	/// Swaps the background sprite while pressed and back on release.
	/// </summary>
	void OnBtnPressHandler(GameObject go, bool state) {
		if (state) {
			Spr_Bg.spriteName = "mainICON_disquarePress";
		} else {
			Spr_Bg.spriteName = "mainICON_disquare";
		}
	}
}
