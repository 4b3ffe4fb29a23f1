/*
 * Builds and lays out the main panel's activity buttons and keeps their red-dot counts in line
 * with module tip counts. Each enable runs InitUI, which creates or reuses buttons through
 * CreateActivityBtn and records one grid slot per call in _positionList. InitUI then calls every
 * handler once so the buttons match current data. SetShrinkage hands the stored slots, in order,
 * to active buttons only, so hiding a button closes the gap. Messenger events later refresh
 * counts, or drop the first-recharge button once the player has recharged.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityContent : MonoBehaviour {
	int _index;//记录按钮索引
	bool _isOpen = true;//设置活动按钮列表的打开｜关闭状态
	List<ActivityBtn> _ActivityBtnList = new List<ActivityBtn>();//保存具体活动按钮
	/// <summary>
	/// One entry per CreateActivityBtn call; entries are handed out in order to active buttons and
	/// do not follow list indices.
	/// </summary>
	List<Vector3> _positionList = new List<Vector3>();//保存所有手活动按钮的原始位置
	ActivityBtn _ActivityBtn;//首充按钮
	/// <summary>
	/// Position in _ActivityBtnList of the first-recharge button, taken from _index when that
	/// button is created; ClearSpecifiedBtn uses it to find what to remove.
	/// </summary>
	int num;
	void Start() {

	}
	void OnEnable() {
		Messenger.AddListener(MainChannel.Get("FirstRechargeMessage"), FirstRechargeHandler);
        Messenger.AddListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
        // Every listener added here is removed again in OnDisable.
        Messenger<int,PartType,bool>.AddListener(MainChannel.Get("NewMsgToMain"), OnRefreshActivityBtnHanlder);
		InitUI();
	}
	void OnDisable() {
        Messenger.RemoveListener(MainChannel.Get("FirstRechargeMessage"), FirstRechargeHandler);
        Messenger.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
        Messenger<int,PartType,bool>.RemoveListener(MainChannel.Get("NewMsgToMain"), OnRefreshActivityBtnHanlder);
	}

	/// <summary>
	/// Runs from InitUI and from the FirstRechargeMessage event. Once is_recharge is non-zero it
	/// removes the first-recharge button a single time, because the reference is nulled first and
	/// later calls skip the branch.
	/// </summary>
	void FirstRechargeHandler() {
		if(NetData.mPlayerData.is_recharge != 0){
            if (null != _ActivityBtn)
            {
                _ActivityBtn = null;
                ClearSpecifiedBtn(num);
            }
		}
	}

	void OnPlayerDataChangedHandler() {

    }

    /// <summary>
    /// The three sign-in style modules all feed one button, so any of them recomputes the sum of
    /// all three tip counts. Unknown module types return without touching a button. Example: tips
    /// 1, 0 and 2 give count 3.
    /// </summary>
    void OnRefreshActivityBtnHanlder(int moduleType,PartType partType = PartType.Award,bool hasTask = true){
		int count = 0;
        switch (moduleType){
            case (int)MainModuleType.SignIn:
            case (int)MainModuleType.OnLineAward:
            case (int)MainModuleType.InviteCodeAward:
                count += GameAssistManager.GetMainTipsCount(MainModuleType.SignIn);
                count += GameAssistManager.GetMainTipsCount(MainModuleType.OnLineAward);
                count += GameAssistManager.GetMainTipsCount(MainModuleType.InviteCodeAward);
                break;
            case (int)MainModuleType.OperationalActivityGrenaral:
                count += GameAssistManager.GetMainTipsCount(MainModuleType.OperationalActivityGrenaral);
                break;
            case (int)MainModuleType.OperationalActivityAnswer:
                count += GameAssistManager.GetMainTipsCount(MainModuleType.OperationalActivityAnswer);
                break;
            default:
                return;
        }

        SetBtnState(partType, count);
	}
        
	/// <summary>
	/// 设置按钮状态
	/// </summary>
	public void SetBtnState(PartType partType, int count) {
		ActivityBtn activityBtn = GetActivityBtn(partType);
		if(activityBtn == null){
			return;
		}
        activityBtn.SetUnfinishedTask(count);
	}

	/// <summary>
	/// 设置按钮激活状态
	/// </summary>
	public void SetBtnActived(PartType partType, bool isActived,bool hasTween=true) {
		ActivityBtn activityBtn = GetActivityBtn(partType);
		if(activityBtn == null){
			return;
		}
		activityBtn.SetActived(isActived);
        // Re-runs layout with the current open state so slots are handed out again around the
        // shown or hidden button.
        SetShrinkage(_isOpen, hasTween);
	}

	/// <summary>
	/// 获得相应的按钮
	/// </summary>
	/// <returns>The function button.</returns>
	public ActivityBtn GetActivityBtn(PartType partType) {
		for (int i = 0; i < _ActivityBtnList.Count; i++) {
			if (_ActivityBtnList[i].PartType == partType) {
				return _ActivityBtnList[i];
			}
		}
		// Null when the type was never created or was removed, as FirstRecharge is after recharge;
		// callers check for it.
		return null;
	}
	/// <summary>
	/// 初始化
	/// </summary>
	void InitUI() {
        // Only the slot list and counter are reset; _ActivityBtnList persists across disable and
        // enable, so on re-enable CreateActivityBtn finds the existing buttons and just records
        // fresh slots.
        _positionList.Clear();
        _index = 0;
		CreateActivityBtn(PartType.Recharge,ActivedType.Auto);
        CreateActivityBtn(PartType.Award, ActivedType.Auto);
               
        // The first-recharge button exists only for players who have not recharged, and its
        // presence shifts the slots of every button created after it.
        if (NetData.mPlayerData.is_recharge == 0) {
			CreateActivityBtn(PartType.FirstRecharge,ActivedType.Auto);
		}
        CreateActivityBtn(PartType.OperationalActivityGrenaral, ActivedType.Auto);
        // Starts inactive, so SetShrinkage parks it until SetBtnActived shows it.
        CreateActivityBtn(PartType.OperationalActivityAnswer, ActivedType.False);

        // The first layout is applied directly, without a tween.
        SetShrinkage(_isOpen,false);
        FirstRechargeHandler();
        OnPlayerDataChangedHandler();
        // Each call syncs one button's count with current tip data; the three Award calls all end
        // with the same summed count.
        OnRefreshActivityBtnHanlder((int)MainModuleType.SignIn,PartType.Award);
        OnRefreshActivityBtnHanlder((int)MainModuleType.OnLineAward,PartType.Award);
        OnRefreshActivityBtnHanlder((int)MainModuleType.InviteCodeAward,PartType.Award);
        OnRefreshActivityBtnHanlder((int)MainModuleType.OperationalActivityGrenaral, PartType.OperationalActivityGrenaral);
        OnRefreshActivityBtnHanlder((int)MainModuleType.OperationalActivityAnswer, PartType.OperationalActivityAnswer, true);
        // These lookups use the result without a null check, which relies on both buttons having
        // been created above.
        Singleton<NameManager>.Instance.SaveBeginGuideBtn(GetActivityBtn(PartType.OperationalActivityGrenaral).gameObject, "Operational_btn");
        Singleton<NameManager>.Instance.SaveBeginGuideBtn(GetActivityBtn(PartType.Award).gameObject, "AwardBtn");//活动奖励按钮
    }

    /// <summary>
    /// Creates a button only if none exists for the part type, but always records a slot and
    /// advances _index, so a second call for the same type yields a second slot.
    /// </summary>
    ActivityBtn CreateActivityBtn(PartType partType, ActivedType activedType = ActivedType.Auto) {
		ActivityBtn activityBtn = GetActivityBtn(partType);
        if (activityBtn == null){
			GameObject go = Singleton<HudManager>.Instance.Create("MainPanel/ActivityBtn", transform);
			activityBtn = go.GetComponent<ActivityBtn>();
			activityBtn.OnClickCallbackHandler = OnClickCallbackHandler;
            activityBtn.ChangeData(partType);
            // Auto keeps the button's own active state; True or False overrides it.
            if (activedType != ActivedType.Auto) {
                activityBtn.SetActived(activedType == ActivedType.True ? true : false);
            }
            _ActivityBtnList.Add(activityBtn);
            if (partType == PartType.FirstRecharge) {
                _ActivityBtn = activityBtn;
                num = _index;
            }
        }
        // Slots form columns of four going down, each new column 100 units to the left. Example:
        // _index 5 gives px = -(5/4)*100 = -100 and py = -(5%4)*100 = -100.
        float px = -(_index / 4) * 100;
        float py = -(_index % 4) * 100;
		// Until SetShrinkage runs, the button sits at x = 100 with its row's y; the column x
		// stored below is applied later.
		activityBtn.transform.localPosition = new Vector3(100, py, 0);
		_positionList.Add(new Vector3(px, py, 0));
        _index++;
        return activityBtn;
	}

	/// <summary>
	/// Destroys the transform child at the same index as the list entry, which relies on children
	/// and list entries having been added in the same order.
	/// </summary>
	void ClearSpecifiedBtn(int index) {
        if (null != _ActivityBtnList[index].gameObject)
        {
            Destroy(transform.GetChild(index).gameObject);
        }
        _ActivityBtnList.RemoveAt(index);
    }

	void Clear() {
		for (int i = 0; i < _ActivityBtnList.Count; i++) {
			Destroy(_ActivityBtnList[i].gameObject);
		}
		_ActivityBtnList.Clear();
		_positionList.Clear();
	}

	/// <summary>
	/// Navigates to the screen for the button's part type and reports the click to the guide
	/// manager so a running guide step can react.
	/// </summary>
	void OnClickCallbackHandler(ActivityBtn activityBtn) {
		Singleton<GameStatus>.Instance.Go(activityBtn.PartType);
		Singleton<ModuleGuideManager>.Instance.JudgeClick(activityBtn.gameObject);
	}

	void OnBtnArrowClickHandler(GameObject go) {
        _isOpen = !_isOpen;
        SetShrinkage(_isOpen);
	}
	/// <summary>
	/// Open and active buttons take stored slots in sequence; all others go to x = 500. Example:
	/// with the second button inactive, the third button gets _positionList[1]. With hasTween false
	/// buttons are placed at once; otherwise iTween moves them in local space over 0.15 seconds.
	/// </summary>
	void SetShrinkage(bool isOpen , bool hasTween = true) {
        _isOpen = isOpen;
		Vector3 position = Vector3.zero;
		int num = 0;
        for (int i = 0; i < _ActivityBtnList.Count; i++) {
            ActivityBtn activityBtn = _ActivityBtnList[i];
			if ((_isOpen) && (activityBtn.IsActived)) {
				position = _positionList[num];
				num++;
			} else {
				position = new Vector3(500, 0, 0);
			}
            if (hasTween)
            {
                iTween.MoveTo(activityBtn.gameObject, iTween.Hash("position", position, "islocal", true, "time", 0.15f));
            }
            else
            {
                activityBtn.transform.localPosition = position;
            }
		}
	}
}
