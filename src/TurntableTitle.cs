/*
 * Draws the floating title above each orb: a name with a gradient for its type, plus a free
 * marker, a countdown or a VIP lock. ChangeData loads the BallData from TimeTurntableCore and
 * calls InitUI, which sets the colors and then calls UpdateUI. For green and blue, UpdateUI either
 * marks the orb free or starts a TimerInterval that runs UpdateTimeHandler. For purple it shows
 * the VIP level needed. FreeNow tells outside code whether a free call is available now.
 */
using UnityEngine;

public class TurntableTitle : MonoBehaviour 
{
	public TurntableType mTurntableType;
	
	public UISprite Spr_Bg;
	public UISprite Spr_Clock;
	public UISprite Spr_CircleTips;

	public	UILabel Lab_Name;
	public	UILabel Lab_Time;

	private BallData _BallData;
	private int _RemineTime;

	public bool FreeNow = false;

	void OnEnable() {
		InitUI();
	}

	void Start () {
	}

	void Update () {
	}

	void OnDisable() {
		// Uses the same key as UpdateUI, so this timer stops while the title is hidden.
		Singleton<TimerInterval>.Instance.Clear("TurntableTitle_" + mTurntableType.ToString());
	}

	public void ChangeData(TurntableType turntableType) {
		mTurntableType = turntableType;
		_BallData = Singleton<TimeTurntableCore>.Instance.GetBallData(mTurntableType);
		
		InitUI();
	}
	
	private void InitUI() {
		Spr_Clock.gameObject.SetActive(false);
		Spr_CircleTips.gameObject.SetActive(false);
		Lab_Name.text = string.Empty;
		Lab_Time.text = string.Empty;
		if (mTurntableType == TurntableType.Green) {
			Lab_Name.gradientTop = new Color(197 / 255f,236 / 255f,145 / 255f);
			Lab_Name.gradientBottom = new Color(130 / 255f,182 / 255f,74 / 255f);
			Lab_Time.applyGradient = false;
			Lab_Time.color = Lab_Name.gradientTop;
		}else if(mTurntableType == TurntableType.Blue) {
			Lab_Name.gradientTop = new Color(146 / 255f,225 / 255f,1);
			Lab_Name.gradientBottom = new Color(69 / 255f,169 / 255f,193 / 255f);
			Lab_Time.applyGradient = false;
			Lab_Time.color = Lab_Name.gradientTop;
		}else if(mTurntableType == TurntableType.Purple) {
			Lab_Name.gradientTop = new Color(210 / 255f,187 / 255f,1);
			Lab_Name.gradientBottom = new Color(166 / 255f,98 / 255f,1);
			Lab_Time.applyGradient = true;
			Lab_Time.color = Color.white;
			Lab_Time.gradientTop = new Color(1,150 / 255f,150 / 255f);
			Lab_Time.gradientBottom = new Color(206 / 255f,53 / 255f,56 / 255f);
		}else {
			return;
		}
		
		// The key is built by appending the enum's numeric value.
		Lab_Name.text = Locallanguage.Get("sy_chest0" + (int)mTurntableType);

		UpdateUI();
	}

	public void UpdateUI() {
		// Clears this title's earlier timer first, so calling UpdateUI again does not start a
		// second ticker.
		Singleton<TimerInterval>.Instance.Clear("TurntableTitle_" + mTurntableType.ToString());
		Lab_Time.gameObject.SetActive(true);
		if (mTurntableType == TurntableType.Green) {
			if (_BallData.mTodayFreeCount >= _BallData.FreeTotalCount) {
				Spr_Clock.gameObject.SetActive(false);
				Spr_CircleTips.gameObject.SetActive(false);
				Lab_Time.gameObject.SetActive(false);
				FreeNow = false;
			}else {
				// For green, the first free call of the day is always ready; after that the
				// countdown runs from FreeTimeInterval minus mElapseTime.
				if (_BallData.mTodayFreeCount == 0) {
					SetFreeUI();
				}else {
					UpdateTimeHandler();
					Singleton<TimerInterval>.Instance.Add("TurntableTitle_" + mTurntableType.ToString(),UpdateTimeHandler,1f,0f,Mathf.Max(_BallData.FreeTimeInterval - _BallData.mElapseTime,1));
				}
			}
		}else if (mTurntableType == TurntableType.Blue) {
			// For blue, the free marker depends only on the elapsed time; the daily count is not
			// checked here.
			if (_BallData.FreeTimeInterval <= _BallData.mElapseTime) {
				SetFreeUI();
			}else {
				UpdateTimeHandler();
				Singleton<TimerInterval>.Instance.Add("TurntableTitle_" + mTurntableType.ToString(),UpdateTimeHandler,1f,0f,Mathf.Max(_BallData.FreeTimeInterval - _BallData.mElapseTime,1));
			}
		}else if (mTurntableType == TurntableType.Purple) {
			Lab_Time.text = Locallanguage.GetFormat("sy_chest105",Singleton<VipCore>.Instance.ChestOpenLevel);
			// The VIP requirement shows only while the player is below the chest level.
			Lab_Time.gameObject.SetActive(NetData.mPlayerData.mVipLevel < Singleton<VipCore>.Instance.ChestOpenLevel);
		}
	}

	private void UpdateTimeHandler() {
		// Stops once the object is destroyed or inactive, because the timer can still fire.
		if (this.gameObject == null || ! this.gameObject.activeSelf) {
			return;
		}
		
		// Each tick adds one to mElapseTime on the BallData from TimeTurntableCore, so other
		// readers of that data see the count move. With an interval of 600 and 598 elapsed, one
		// tick shows 1 left, and the next tick reaches 0 and marks the orb free.
		_BallData.mElapseTime++;
		_RemineTime = _BallData.FreeTimeInterval - _BallData.mElapseTime;
		if (_RemineTime <= 0) {
			SetFreeUI();
		}else {
			Lab_Time.text = CFTools.GetFormatTimeHMS(_RemineTime,":");
			Spr_CircleTips.gameObject.SetActive(false);
			Spr_Clock.gameObject.SetActive(true);
			FreeNow = false;
		}
	}
	
	private void SetFreeUI() {
		Lab_Time.text = Locallanguage.Get("sy_chest08");
		Spr_CircleTips.gameObject.SetActive(true);
		Spr_Clock.gameObject.SetActive(false);
		FreeNow = true;
	}
}
