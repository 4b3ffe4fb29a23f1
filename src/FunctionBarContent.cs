/*
 * Builds a horizontal bar of function buttons that slide out to the left of a main toggle button,
 * resizing a background sprite to fit them. Each enable runs InitUI, which creates or reuses
 * buttons and computes one slot per button from accumulated widths. It then applies layout, guide
 * registration and red-dot state. Buttons report dot changes back through OnUpdateTaskHandler,
 * which drives the single circle shown on the collapsed bar. Messenger events for bag items,
 * friend messages, player data and task tips keep the dots and level locks current.
 */
using System.Collections.Generic;
using game.module.question;
using UnityEngine;
using System.Linq;

public class FunctionBarContent : MonoBehaviour {
	/// <summary>
	/// Gap in units added after each button's width when slots and the background width are
	/// computed.
	/// </summary>
	const float GRAY = 3;
	/// <summary>
	/// Background width of the collapsed bar, also added on top of the open buttons' widths.
	/// </summary>
	const int MIN_WIDTH = 90;

	public UIButton Btn_Main;
	public UISprite Spr_Bg;
	public UISprite Spr_Circle;
	public UISprite Spr_JanTou;

	bool _HasUnfinishedTask;
	bool _isOpen;//设置功能按钮列表打开、收起状态
	/// <summary>
	/// Running edge used by CreateFunctionBtn; reset to -20 in InitUI before slots are rebuilt.
	/// </summary>
	float offsetX;
	FunctionBtn _FunctionBtn;
	List<FunctionBtn> _FunctionBtnList = new List<FunctionBtn>();//保存具体功能按钮
	List<Vector3> _positionList = new List<Vector3>();//保存所有功能按钮原始位置

	void Start() {
		UIEventListener.Get(Btn_Main.gameObject).onClick = OnBtnMainClickHandler;
		// Subscribed once in Start, while the other listeners follow OnEnable and OnDisable.
		Messenger.AddListener(TaskChannel.Get(TaskMsg.FunctionTaskRed),OnFreshTaskFunctionRed);//任务红点通知更新
	}
	void OnEnable() {
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
        Messenger<int,PartType>.AddListener(MainChannel.Get("NewMsgToMain"), OnNewMsgToMainHandler);//添加好友红点通知
        Messenger<PropertyType>.AddListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
		InitUI();
	}

	void OnDisable() {
		Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
        Messenger<int,PartType>.RemoveListener(MainChannel.Get("NewMsgToMain"), OnNewMsgToMainHandler);
        Messenger<PropertyType>.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
	}
	//添加好友通知
	void OnNewMsgToMainHandler(int _length,PartType _parttype)
    {
        // Reduces the message count to 0 or 1, so the friend button shows a dot without a number,
        // because FunctionBtn only prints counts above 1.
        TALNORELLogin.Instance.InitFriendMsgInfo();
        SetUnfinishedTask(_parttype, _length > 0 ? 1:0);    
    }

	void OnBagItemsChangedHandler() {
		// Clearing the key before adding replaces any pending entry, so a burst of bag changes
		// leaves one scheduled UpdateHeroAbout.
		Singleton<TimerInterval>.Instance.Clear("FunctionBarContent_UpdateHeroAbout");
		Singleton<TimerInterval>.Instance.Add("FunctionBarContent_UpdateHeroAbout", UpdateHeroAbout , 0, 0.5f, 1);
	}
	//处理红点通知
	void OnFreshTaskFunctionRed()
	{
		if(Singleton<TaskCore>.Instance.taskCntTips > 0){
			SetUnfinishedTask(PartType.Task, 1);
		}else{
			SetUnfinishedTask(PartType.Task, 0);
		}
	}
	/// <summary>
	/// 玩家信息有改变
	/// </summary>
	/// <param name="propertyType">Property type.</param>
	void OnPlayerDataChangedHandler(PropertyType propertyType) {
		// A level change can unlock modules, so locks are rechecked only then; the task dot is
		// refreshed for every property change.
		if(propertyType == PropertyType.LEVEL){
			UpdateFunctionLock();
		}
		OnFreshTaskFunctionRed();
    }
	/// <summary>
	/// 更新功能锁定
	/// </summary>
	public void UpdateFunctionLock() {
		for (int i = 0; i < _FunctionBtnList.Count; i++) {
			_FunctionBtnList[i].UpdateLvLock();
		}
	}
	/// <summary>
	/// 设置按钮激活状态
	/// </summary>
	public void SetBtnActived(PartType partType, bool isActived,bool hasTween=true) {
		FunctionBtn functionBtn = GetFunctionBtn(partType);
		if(functionBtn == null){
			return;
		}
		functionBtn.SetActived(isActived);
		// Re-runs layout with the current open state so slots are redistributed around the changed
		// button.
		SetShrinkage(_isOpen,hasTween);
		
	}
    /// <summary>
	/// 设置按钮状态
	/// </summary>
	public void SetUnfinishedTask(PartType partType, int taskCount) {
        FunctionBtn functionBtn = GetFunctionBtn(partType);
        if(functionBtn == null){
            return;
        }
        functionBtn.SetUnfinishedTask(taskCount);
	}


	/// <summary>
	/// 设置按钮等级说明
	/// </summary>
	public void SetBtnEnabled(PartType partType, bool isEnabled) {
		FunctionBtn functionBtn = GetFunctionBtn(partType);
		if(functionBtn == null){
			return;
		}
		functionBtn.SetEnabled(isEnabled);
	}
    /// <summary>
	/// 获得相应的按钮
	/// </summary>
	/// <returns>The function button.</returns>
	public FunctionBtn GetFunctionBtn(PartType partType) {
		for (int i = 0; i < _FunctionBtnList.Count; i++) {
			if (_FunctionBtnList[i].PartType == partType) {
				return _FunctionBtnList[i];
			}
		}
		return null;
	}
	/// <summary>
	/// 初始化
	/// </summary>
	void InitUI() {
		// Only slots and offset are reset; _FunctionBtnList persists, so on re-enable existing
		// buttons are reused and slots are rebuilt in the same order.
		_positionList.Clear();
		offsetX = -20;
		// Creation order fixes slot order: HeroTavern takes the slot nearest the toggle and
		// Setting the one farthest left.
		CreateFunctionBtn(PartType.HeroTavern);
		CreateFunctionBtn(PartType.Enhance);
		CreateFunctionBtn(PartType.Bag);
		CreateFunctionBtn(PartType.Shop);
		CreateFunctionBtn(PartType.Task);
        CreateFunctionBtn(PartType.Friends);
        CreateFunctionBtn(PartType.Setting);
        // Recomputes the summary dot from whatever states the buttons already hold.
        OnUpdateTaskHandler();
        // While a guide step is running the bar is forced open; otherwise the previous open state
        // is kept.
        if(Singleton<ModuleGuideManager>.Instance.CurrentStep != -1)
        {
            _isOpen = true;
        }
        SetShrinkage(_isOpen,false);
        // Must follow button creation, because RegisterGuide uses the looked-up buttons without
        // null checks.
        RegisterGuide();
        if (TALNORELLogin.Instance.friendmsgs != null && TALNORELLogin.Instance.friendmsgs.Count > 0) {
			OnNewMsgToMainHandler(TALNORELLogin.Instance.friendmsgs.Count, PartType.Friends);
		}
		OnBagItemsChangedHandler();
		OnFreshTaskFunctionRed();
		// Passing LEVEL runs both the lock check and the task dot refresh.
		OnPlayerDataChangedHandler(PropertyType.LEVEL);
	}
    void RegisterGuide() {
        Singleton<NameManager>.Instance.SaveBeginGuideBtn(GetFunctionBtn(PartType.Task).gameObject, "task_btn");//联盟任务按钮
        Singleton<NameManager>.Instance.SaveBeginGuideBtn(GetFunctionBtn(PartType.Bag).gameObject, "bag_btn");//主界面装备背包按钮
        Singleton<NameManager>.Instance.SaveBeginGuideBtn(GetFunctionBtn(PartType.HeroTavern).gameObject, "hero_btn");//联盟召唤按钮
        Singleton<NameManager>.Instance.SaveBeginGuideBtn(GetFunctionBtn(PartType.Enhance).gameObject, "alchemy_btn");//联盟工坊按钮
    }

	/// <summary>
	/// Creates a button only when none exists for the part type, but always advances offsetX and
	/// adds a slot at the negated centre of the button. Example: with width 80, the first call
	/// gives offsetX = -20 + 83 = 63 and x = -(63 + 40) = -103; a second width-80 button gives
	/// offsetX 146 and x -186.
	/// </summary>
	FunctionBtn CreateFunctionBtn(PartType partType) {
		FunctionBtn functionBtn = GetFunctionBtn(partType);
		if ( functionBtn == null) {
		    functionBtn = Singleton<HudManager>.Instance.Create<FunctionBtn>("MainPanel/FunctionBtn", transform);
			functionBtn.OnClickCallbackHandler = OnClickCallbackHandler;
		    functionBtn.OnUpdateTaskHandler = OnUpdateTaskHandler;
			functionBtn.ChangeData(partType);
			_FunctionBtnList.Add(functionBtn);
		}
		offsetX += functionBtn.Width + GRAY;
		_positionList.Add(new Vector3(-(offsetX + functionBtn.Width / 2), 0, 0));
		return functionBtn;
	}

	void OnClickCallbackHandler(FunctionBtn functionBtn) {
		Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
		Singleton<GameStatus>.Instance.Go(functionBtn.PartType);
	}

	void OnBtnMainClickHandler(GameObject go) {
        _isOpen = !_isOpen;
        SetShrinkage(_isOpen);
	}
	/// <summary>
	/// Open and active buttons take slots in sequence and add their width plus GRAY to val; all
	/// others go to x = 500. The arrow sprite turns 180 degrees when the bar is open.
	/// </summary>
	void SetShrinkage(bool isOpen, bool hasTween = true) {
        _isOpen = isOpen;
        Spr_JanTou.transform.localRotation = Quaternion.Euler(0, 0, _isOpen ? 180 : 0);
		Vector3 position = Vector3.zero;
		int num = 0;
        float val = 0;
		for (int i = 0; i < _FunctionBtnList.Count; i++) {
            FunctionBtn functionbtn = _FunctionBtnList[i];
            if ((_isOpen) && (functionbtn.IsActived)) {
				position = _positionList[num];
				val += functionbtn.Width + GRAY;
				num++;
			} else {
				position = new Vector3(500, 0, 0);
			}
            if(functionbtn == null)
                continue;
            
            if (hasTween)
            {
                iTween.MoveTo(functionbtn.gameObject, iTween.Hash("position", position, "islocal", true, "time", 0.15f));
            }
            else
            {
                functionbtn.transform.localPosition = position;
            }
		}
        // Example: three open buttons of width 80 give val = 249 and width 339. The background
        // tweens from 90 up to that width when opening and back down when closing. ResetSprBgWidth
        // receives each value through iTween's onupdate message on this gameObject, so that method
        // name must stay as written.
        float width = val + MIN_WIDTH;
        if (hasTween)
        {
            iTween.ValueTo(Spr_Bg.gameObject, iTween.Hash("from", _isOpen ? MIN_WIDTH : width, 
                    "to", _isOpen ? width : MIN_WIDTH, "time", 0.15f, 
                    "onupdate", "ResetSprBgWidth", "onupdatetarget", gameObject));
        }
        else
        {
            ResetSprBgWidth(_isOpen ? width : MIN_WIDTH);
        }
        // Runs after every layout because the collapsed circle depends on _isOpen.
        ChangeCircle();
	}
    //重置内容
    void ResetSprBgWidth(float width) {
        Spr_Bg.width = (int)width;
	}
	void OnUpdateTaskHandler() {
		// Becomes true when at least one button has a dot.
		_HasUnfinishedTask = false;
		for (int i = 0; i < _FunctionBtnList.Count; i++) {
			if (_FunctionBtnList[i].HasUnfinishedTask) {
				_HasUnfinishedTask = true;
			}
		}
		ChangeCircle();
	}
	//调整红点
	void ChangeCircle() {
		// The summary circle is hidden while the bar is open and shows the aggregated dot only
		// when collapsed.
		if (_isOpen) {
			Spr_Circle.gameObject.SetActive(false);
		} else {
			Spr_Circle.gameObject.SetActive(_HasUnfinishedTask);
		}
	}
	void UpdateHeroAbout() {
        // 装备能力不足
        if (Singleton<PlayerCore>.Instance.GetCanEquipHeroList.Count > 0){
            SetUnfinishedTask(PartType.HeroTavern, 1);
        // 英雄可以合成此卡片
        } else if (Singleton<PlayerCore>.Instance.GetCanHeChengEquipList.Count > 0){
            SetUnfinishedTask(PartType.HeroTavern, 1);
        // 英雄可以进行抽卡
        } else if (Singleton<PlayerCore>.Instance.GetNoOwnButCanGetHeroList.Count > 0){
            SetUnfinishedTask(PartType.HeroTavern, 1);
        // 英雄可以提升等级
        } else if (Singleton<PlayerCore>.Instance.GetCanElevationHeroList.Count > 0){
            SetUnfinishedTask(PartType.HeroTavern, 1);
        // 英雄可以进行进阶
        } else if (Singleton<PlayerCore>.Instance.GetCanAdvancedHeroList.Count > 0){
            SetUnfinishedTask(PartType.HeroTavern, 1);
        } else{
            SetUnfinishedTask(PartType.HeroTavern, 0);
        }
    }
}
