/*
 * Drives the online-time reward tab. ChangeData builds one closed chest and one opened chest per
 * row of the online award table, picks which to show, lights the progress arrows and starts a
 * local timer from the server's online_time. While the timer runs, FixedUpdate advances it, moves
 * both sliders along a three-part curve, ticks every chest's countdown and updates the arrows and
 * minute label. Pressing a claimable chest flips it with an iTween rotation, swaps to the open
 * face halfway and sends the claim request once. The openOnlineAward message then shows the
 * OnlineReward popup.
 */
using UnityEngine;
using game.module.award;
using System.Collections.Generic;

public class OnLineRewardPanel : MonoBehaviour {

    public UILabel onLineTimeLable;
    public UISlider slider_zi;
    public UISlider slider_light;

    public UISprite line1;
    public UISprite line2;
    public UISprite line3;
    public UISprite line4;
    public UISprite line5;

    public OnlineReward onLineReward;

    /// <summary>
    /// Filled from line1 to line5 in OnEnable and emptied in clear() on disable, so each enable
    /// starts with five entries.
    /// </summary>
    private List<UISprite> _lineList = new List<UISprite>();

    /// <summary>
    /// This list and _onLineGirdOpenList are filled in step, so index i in both refers to the same
    /// table row.
    /// </summary>
    private List<OnlineGrid> _onlineGridList = new List<OnlineGrid>();

    private List<OnLineOpenGrid> _onLineGirdOpenList = new List<OnLineOpenGrid>();

    private OnlineGrid _clickGrid;

    private OnLineOpenGrid _clickOpenGird;

    private float currentTime;

    private bool isStart;

    private float scale;

    private bool hasSendMsg;

    void OnEnable() {
        _lineList.Add(line1);
        _lineList.Add(line2);
        _lineList.Add(line3);
        _lineList.Add(line4);
        _lineList.Add(line5);
        Messenger<int>.AddListener(AwardChannel.Get(AwardMsg.openOnlineAward), openOnlineAward);
    }
	void Start () {
        RefreshTime();
	}
    void OnDisable() {
        Messenger<int>.RemoveListener(AwardChannel.Get(AwardMsg.openOnlineAward), openOnlineAward);
        clear();
    }

	/// <summary>
	/// Time.deltaTime read inside FixedUpdate gives the fixed step, so the timer advances once per
	/// physics step.
	/// </summary>
	void FixedUpdate () {

        
        if (isStart) {

            currentTime += Time.deltaTime;
            // Slider curve: the first 900 s fill 0 to 0.6, the next 900 s fill 0.6 to 0.8, and the
            // final 1800 s fill 0.8 to 1. For example, 1350 s gives 0.6 + 450 × 0.2 / 900 = 0.7.
            if (currentTime <= 900f) {
                scale = currentTime / 1500;
            } else if (currentTime <= 1800f) {
                scale = 0.6f + (currentTime - 900) * 0.2f / 900;
            } else {
                scale = 0.8f + (currentTime - 1800) * 0.2f / 1800;
            }
           
            // At one hour the timer stops, the label is pinned to 60 minutes and the sliders are
            // set full.
            if (currentTime >= 3600) {
                isStart = false;
                onLineTimeLable.text = Locallanguage.GetFormat("award_51", 60);
                scale = 1;
            }
            slider_zi.value= slider_light.value = scale;

            // Runs over five rows, matching the five arrow sprites, and advances each chest's
            // countdown through SetState.
            for (int i = 0; i < 5; i++) {
                _onlineGridList[i].SetState();
                // Arrow i lights once the elapsed time reaches the table time of award id i + 1.
                if (currentTime >= CTable<int, OnlineAwardModel, OnlineAwardList>.Find(i + 1).time) {
                    _lineList[i].spriteName = "guide_arrow";
                    _lineList[i].MakePixelPerfect();
                }else{
                    _lineList[i].spriteName = "guide_arrow_di";
                }
            }

            // Minutes are whole because the cast truncates; for example, 119 s shows 1.
            onLineTimeLable.text = Locallanguage.GetFormat("award_51", (int)currentTime/60);
        }
	}

    private void RefreshTime() {
        
        // When the timer is idle and already at an hour or more, this pins the label to 60
        // minutes.
        if (!isStart) {
            if (currentTime >= 3600) {
                onLineTimeLable.text = Locallanguage.GetFormat("award_51", 60);
            }
        }

    }

    public void ChangeData(S2CListOnlineAward data) {
        onLineTimeLable.text = Locallanguage.GetFormat("award_51", (int)currentTime / 60);
        for (int i = 0; i < CTable<int, OnlineAwardModel, OnlineAwardList>.list.Count;i++){

            OnlineGrid grid = Singleton<HudLoader>.Instance.Load<OnlineGrid>("RewardPanel/OnlineGrid");
            grid.transform.parent = this.transform;
            grid.transform.localScale = Vector3.one;
            // Rows are spaced 178 apart starting at -354, so row 0 sits at x -354 and row 4 at
            // 358. The open grid is placed at the same spot, so the two faces overlap.
            grid.transform.localPosition = new Vector3(-354 + 178 * i, 50, 0);
            grid.ChangeData(CTable<int, OnlineAwardModel, OnlineAwardList>.list[i]);
            grid.GridOnPress = OnGridOnPress;
            _onlineGridList.Add(grid);

            OnLineOpenGrid opengrid = Singleton<HudLoader>.Instance.Load<OnLineOpenGrid>("RewardPanel/OnLineOpenGrid");
            opengrid.transform.parent = this.transform;
            opengrid.transform.localPosition = new Vector3(-354 + 178 * i, 50, 0);
            opengrid.transform.localScale = Vector3.one;
            opengrid.SetData(CTable<int, OnlineAwardModel, OnlineAwardList>.list[i]);
            _onLineGirdOpenList.Add(opengrid);

            // An id i + 1 listed in AwardCore's OnlineIndexList shows the opened face; any other
            // id shows the closed chest with its countdown.
            if (Singleton<AwardCore>.Instance.OnlineIndexList.Contains(i + 1)) {
                opengrid.gameObject.SetActive(true);
                grid.gameObject.SetActive(false);

            } else {
                grid.gameObject.SetActive(true);
                opengrid.gameObject.SetActive(false);
            }

            //判断主页面中线段是否变亮
            int time = data.online_time;
            OnlineAwardModel tempData = CTable<int, OnlineAwardModel, OnlineAwardList>.Find(i + 1);
            // Uses the same arrow rule as FixedUpdate, but from the server time, so the arrows are
            // set before the timer's first step.
            if (time >= tempData.time) {
                _lineList[i].spriteName = "guide_arrow";
            } else {
                _lineList[i].spriteName = "guide_arrow_di";
            }
            _lineList[i].MakePixelPerfect();
        }

        currentTime = data.online_time;

        // Below one hour the local timer runs. Otherwise it never starts, and the sliders are set
        // full at once.
        if (currentTime < 3600) {
            isStart = true;
        } else {
            slider_zi.value = slider_light.value = 1;
        }

    }

    private void clear() {
        // Destroys both faces pairwise by index, relying on the two lists having equal length.
        for (int i = 0; i < _onlineGridList.Count;i++ ) {
            Destroy(_onlineGridList[i].gameObject);
            Destroy(_onLineGirdOpenList[i].gameObject);
        }
        _onlineGridList.Clear();
        _onLineGirdOpenList.Clear();
        _lineList.Clear();
    }

    private void OnGridOnPress(OnlineGrid grid, bool state) {
        // state is true on press and false on release; a release hides the tip.
        if (state) {

            
            // Already-claimed chests only show their reward tip, and so do chests still counting
            // down.
            if (Singleton<AwardCore>.Instance.IsGetOnlineAward(grid.gridId)) {
                showTip(grid);
            }else if (grid.CanGetOnlineAward) {
                // The guide mask stays open for the flip and is closed in OnUpdateHandler.
                UIManager.mInstance.AddOpen(HudType.GuideMask, PanelCloseType.None);
                _clickGrid = grid;
                // The open face is looked up at gridId - 1, which relies on the list order
                // matching ids counted from 1.
                _clickOpenGird = _onLineGirdOpenList[grid.gridId - 1];
                // Rotates the chest to 180 degrees on y over five seconds and calls
                // OnUpdateHandler on this object at each update.
                iTween.RotateTo(grid.gameObject,iTween.Hash("rotation",new Vector3(0,180f,0),"time",5f,"onupdatetarget",this.gameObject,"onupdate","OnUpdateHandler"));
                hasSendMsg = false;
            } else {
                showTip(grid);
            }
        } else {

            OnLineRewardTip.Instance.SetShow(false);
        }
        
    }

    private void OnUpdateHandler() {
        // Runs on every iTween update past the halfway angle, so the face swap repeats.
        // hasSendMsg, reset in OnGridOnPress, lets the claim go out only once per flip.
        if (_clickGrid.gameObject.transform.localEulerAngles.y > 90 ) {
            UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);
            _clickOpenGird.gameObject.SetActive(true);
            _clickGrid.gameObject.SetActive(false);
            if (!hasSendMsg) {
                C2SGetOnlineAward msg = new C2SGetOnlineAward();
                msg.online_temp = _clickGrid.gridId;
                Messenger<C2SGetOnlineAward>.Invoke(ClientNetEvent.C2SGetOnlineAward.ToString(), msg);
                hasSendMsg = true;
            }
        }
    }

    private void showTip(OnlineGrid grid) {
        // showTip sets a size, but setData then recomputes the background width from the items, so
        // only the height of 135 stays.
        OnLineRewardTip.Instance.showTip(true, 400, 135);
        OnLineRewardTip.Instance.setData(grid.gridId);
        Vector3 pos = grid.gameObject.transform.localPosition;
        // The offset is applied in the tip's current parent space. Assigning transform.parent
        // afterwards keeps the tip's world position.
        OnLineRewardTip.Instance.gameObject.transform.localPosition = pos + new Vector3(-100f, 200f, 0); 
        OnLineRewardTip.Instance.gameObject.transform.parent = this.transform;
    }


    /// <summary>
    /// Handles the openOnlineAward broadcast carrying an award id and shows the popup listing that
    /// award's rewards.
    /// </summary>
    private void openOnlineAward(int id) {
        onLineReward.gameObject.SetActive(true);
        onLineReward.setData(id);
    }
}
