/*
 * Runs the 3D turntable scene: orbs on a gear that a TweenRotation turns, title widgets that
 * follow the orbs, and a summoner model shown during a call. Messenger channels connect it to the
 * rest: "BallClicked" leads to SetBallSelected, which turns the gear and opens TimeTurntablePanel
 * for that type. "UpdateData" refreshes the titles and the panel. "ShowCallResult" fades in the
 * summoner and plays its Call animation; the animator's ShowCallEffect callback then makes the
 * panel show the result. The listeners are added in OnEnable and removed in OnDisable.
 * _oldTurntableType, _curAngle and _PositionTypeList carry the selection and gear state between
 * calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeTurntableScene : BasePanelScript 
{
	public Camera mainCamera;
	public GameObject gearFarther;
	public List<Transform> BallList = new List<Transform>();
	public List<Transform> PointList = new List<Transform>();
	public Transform summoner;
	public SummonerAnimator summonerAnimator;
	
	/// <summary>
	/// Entry i is the type shown by the title at PointList[i]; this list, PointList and BallList
	/// are indexed in parallel.
	/// </summary>
	public List<TurntableType> TurntableTypeList = new List<TurntableType>() { TurntableType.Green, TurntableType.Blue, TurntableType.Purple };
	
	public AnimationCurve turnAnimationCurve = new AnimationCurve(new Keyframe[2] { new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f) });
	public float turnStartDealy;
	public float turnDuration = 1f;
	public bool turnIgnoreTimeScale;
	public TurnType turnType;

	public float alphaFrom;
	public float alphaTo = 1f;
	public AnimationCurve alphaAnimationCurvenew = new AnimationCurve(new Keyframe[2] { new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f) });
	public float alphaDuration = 1f;
	public float alphaStartDealy;
	public bool alphaIgnoreTimeScale;

	private TweenRotation _tweenRotation;
	private TurntableType _oldTurntableType;
	private float _curAngle;

	private bool _isRuning;
	private float _angleSpeed;
	private float _centerIndex;

	private TimeTurntablePanel _TimeTurntablePanel;
	
	/// <summary>
	/// Ring order of the orbs. GetOffsetAngleByPosition rotates this list on every swing, so the
	/// entry at _centerIndex is always the one the gear is turned to.
	/// </summary>
	private List<TurntableType> _PositionTypeList = new List<TurntableType>(){TurntableType.Blue,TurntableType.Green,TurntableType.Purple};
	private List<TurntableTitle> _TurntableTitleList = new List<TurntableTitle>();
	void OnEnable() {
		_tweenRotation = gearFarther.GetComponent<TweenRotation>();
		_tweenRotation.enabled = false;
		
		NGUITools.SetActive(summoner.gameObject,false);

		Singleton<NameManager>.Instance.SetOtherName(BallList[0].gameObject, "greenBall");
		Singleton<NameManager>.Instance.SetOtherName(BallList[1].gameObject, "blueBall");

		// With three entries, each step is 360 / 3 = 120 degrees and the center index is
		// Floor(1.5) = 1.
		_angleSpeed = 360f / _PositionTypeList.Count;
		_centerIndex = Mathf.Floor(_PositionTypeList.Count / 2f);

		// The same delegates are removed in OnDisable; the add and remove calls must stay paired
		// or handlers pile up across enables.
		Messenger<TurntableType>.AddListener(TimeTurntableChannel.Get("BallClicked"),OnBoxClickHandler);
		Messenger.AddListener(TimeTurntableChannel.Get("UpdateData"),OnUpdateDataHandler);
		Messenger.AddListener(TimeTurntableChannel.Get("ShowCallResult"),OnShowCallResultHandler);

		// On a re-enable this reuses the titles that already exist and only refreshes their data.
		CreateTurntableTitle();
		UpdateTitlePosition();

		_TimeTurntablePanel = UIManager.mInstance.Open<TimeTurntablePanel>(HudType.TimeTurntablePanel,PanelCloseType.None);
		_TimeTurntablePanel.OnResetHandler = OnResetSceneHandler;
	}
	
	void OnDisable() {
		// Shows every orb and title again, undoing the hiding done during a call.
		HideOtherBall(true);
		
		Messenger<TurntableType>.RemoveListener(TimeTurntableChannel.Get("BallClicked"),OnBoxClickHandler);
		Messenger.RemoveListener(TimeTurntableChannel.Get("UpdateData"),OnUpdateDataHandler);
		Messenger.RemoveListener(TimeTurntableChannel.Get("ShowCallResult"),OnShowCallResultHandler);

		if (_tweenRotation != null) {
			_tweenRotation.enabled = false;
		}

		if (summoner != null) {
			NGUITools.SetActive(summoner.gameObject,false);
		}
	}

	void Update() {
		// Titles track the orbs only while a turn is running; TweenCompleteHandler does one last
		// update when it ends.
		if (_isRuning) {
			UpdateTitlePosition();
		}
	}

	private void OnBoxClickHandler(TurntableType turntableType) {
		SetBallSelected(turntableType);
	}

	private void OnUpdateDataHandler() {
		for (int i = 0; i < _TurntableTitleList.Count; i++) {
			if (_TurntableTitleList[i] != null) {
				_TurntableTitleList[i].ChangeData(_TurntableTitleList[i].mTurntableType);
			}
		}

		if (_TimeTurntablePanel != null) {
			_TimeTurntablePanel.UpdateUI();
		}
	}

	private void OnShowCallResultHandler() {
		_TimeTurntablePanel.ClearOldBoxList();
		ShowCallResultHandler();
	}
	
	private void CreateTurntableTitle() {
		for (int i = 0; i < PointList.Count; i++) {
			// A title that already exists at index i only gets new data; a new one is created only
			// for an index with no title yet.
			if (i < _TurntableTitleList.Count && _TurntableTitleList[i] != null) {
				_TurntableTitleList[i].ChangeData(TurntableTypeList[i]);
				continue;
			}
			TurntableTitle turntableTitle = Singleton<HudManager>.Instance.Create<TurntableTitle>("TimeTurntable/TurntableTitle",PointList[i]);
			turntableTitle.transform.localPosition = new Vector3(0,180,0);
			turntableTitle.ChangeData(TurntableTypeList[i]);
			_TurntableTitleList.Add(turntableTitle);
		}
	}

	public void SetBallSelected(TurntableType turntableType,bool autoOpenUI = true,bool hasTween = true) {
		// Purple is locked below the VIP chest level. The player gets an alert that leads to
		// recharge, and the selection and gear stay unchanged.
		if (turntableType == TurntableType.Purple && 
			NetData.mPlayerData.mVipLevel < Singleton<VipCore>.Instance.ChestOpenLevel) {
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_chest04",Singleton<VipCore>.Instance.ChestOpenLevel),delegate(AlertBtnType type) {
				GameAssistManager.DoAlertRechargeHandler(type);
			},Locallanguage.GetFormat("bu_114"));
			return;	
		}

		// Choosing the type that is already selected does not turn the gear or reopen the panel.
		if (_oldTurntableType == turntableType) {
			return;
		}
		
		_oldTurntableType = turntableType;

		float endAngle = 0;
		// Swing turns the shortest way to the chosen orb; ToLeft and ToRight always turn one
		// step whatever was chosen.
		if (turnType == TurnType.Swing) {
			endAngle = _curAngle + GetOffsetAngleByPosition(_oldTurntableType);
		}else if (turnType == TurnType.ToLeft) {
			endAngle = _curAngle + _angleSpeed;
		}else {
			endAngle = _curAngle - _angleSpeed;
		}

		TweenRotationStart(_curAngle,endAngle,hasTween);

		// Passing autoOpenUI false lets a caller turn the gear without opening the panel.
		if (autoOpenUI) {
			_TimeTurntablePanel.Open(_oldTurntableType);
		}
	}

	/// <summary>
	/// Turns one step toward the chosen type and updates the ring. Example with [Blue, Green,
	/// Purple] and center 1: Purple is at index 2, so Blue moves to the end, giving [Green, Purple,
	/// Blue], and +120 is returned. Blue is at index 0, so Purple moves to the front, giving
	/// [Purple, Blue, Green], and -120 is returned. Green is at the center and returns 0.
	/// </summary>
	private float GetOffsetAngleByPosition(TurntableType turntableType) {
		int index = _PositionTypeList.IndexOf(turntableType);
		if (index > _centerIndex) {
			TurntableType _turntableType = _PositionTypeList[0];
			_PositionTypeList.RemoveAt(0);
			_PositionTypeList.Add(_turntableType);
			return _angleSpeed;
		}else if(index < _centerIndex) {
			TurntableType _turntableType = _PositionTypeList[_PositionTypeList.Count - 1];
			_PositionTypeList.RemoveAt((_PositionTypeList.Count - 1));
			_PositionTypeList.Insert(0,_turntableType);
			return -_angleSpeed;
		}
		return 0;
	}

	private void TweenRotationStart(float start,float end,bool hasTween = true) {
		// The target angle is stored right away, so a selection made while a turn is still running
		// starts from this end angle, not from where the gear is drawn.
		_curAngle = end;

		_tweenRotation.from = new Vector3(0f, start, 0f);
		_tweenRotation.to = new Vector3(0f, end, 0f);
		_tweenRotation.animationCurve = turnAnimationCurve;
		// With hasTween false the duration is 0, so the gear jumps to the end angle.
		_tweenRotation.duration = hasTween ? turnDuration : 0;
		_tweenRotation.delay = turnStartDealy;
		_tweenRotation.ignoreTimeScale = turnIgnoreTimeScale;
		_tweenRotation.enabled = true;
		_tweenRotation.SetOnFinished(TweenCompleteHandler);
		// Restarts the tween from the new from value, even if an earlier turn is still playing.
		_tweenRotation.ResetToBeginning();

		_isRuning = true;
	}
	
	private void TweenCompleteHandler() {
		_tweenRotation.enabled = false;
		_isRuning = false;
		UpdateTitlePosition();
	}
	
	private void UpdateTitlePosition() {
		for (int i = 0; i < PointList.Count; i++) {
			// Each title point is paired with the orb at the same index, so BallList needs at
			// least as many entries as PointList.
			PointList[i].position = GetFllowPositon(BallList[i]);
		}
	}

	private Vector3 GetFllowPositon(Transform target) {
		// Going world to screen and back with the same camera returns the orb's world position
		// (screen z keeps the depth), so each point lands on its orb.
		Vector3 v3 = mainCamera.WorldToScreenPoint(target.position);
		Vector3 fllowPos = mainCamera.ScreenToWorldPoint(v3);
		return fllowPos;
	}
	
	private void ShowCallResultHandler() {
		if (summoner == null) {
			return;
		}
		
		NGUITools.SetActive(summoner.gameObject,true);
		// On the first call the summoner fades in and StartCompleteHandler runs when the fade
		// ends. Later calls go straight to it. The animator's OnEnable clears IsInitedComplete, so
		// a summoner that was hidden fades in again.
		if (! summonerAnimator.IsInitedComplete) {
			summonerAnimator.OnStartCompleteHandler = StartCompleteHandler;
			summonerAnimator.SetTweenTime(1.0f);
			summonerAnimator.Play(SummonerAnimatorType.Start);
			HideOtherBall(false);
		}else {
			StartCompleteHandler(SummonerAnimatorType.Call);
		}
	}

	private void HideOtherBall(bool showAll) {
		for (int i = 0; i < BallList.Count; i++) {
			if (_TurntableTitleList[i] != null) {
				_TurntableTitleList[i].gameObject.SetActive(showAll);
			}
			if (BallList[i] != null) {
				BallList[i].gameObject.SetActive(showAll);
			}
		}

		if (showAll) {
			return;
		}
		
		// Expects the enum value of the selected type to be its BallList index plus one; the
		// selected orb is the one left visible.
		BallList[(int)_oldTurntableType - 1].gameObject.SetActive(true);
	}

	private void StartCompleteHandler(SummonerAnimatorType summonerAnimatorType) {
		SoundManager.Instance.Play (628);
		HideOtherBall(false);
		// Turns the close button off for the call; nothing in this class turns it back on.
		_TimeTurntablePanel.SetCloseBtn(false);
		summonerAnimator.Play(SummonerAnimatorType.Call);
		// Assigned after Play; the handler must be in place before the animation raises
		// ShowCallEffect.
		summonerAnimator.OnShowCallEffect = OnShowCallEffect;
	}

	private void OnShowCallEffect() {
		_TimeTurntablePanel.OpenEffect();
		_TimeTurntablePanel.ShowCallResult();
	}
	
	/// <summary>
	/// Reopens the panel for the current type, shows every orb again and hides the summoner, which
	/// will fade in again on the next call.
	/// </summary>
	private void OnResetSceneHandler() {
		_TimeTurntablePanel.Open(_oldTurntableType);

		HideOtherBall(true);
		
		NGUITools.SetActive(summoner.gameObject,false);
	}
}
