/*
 * Builds the green turntable item: summon buttons for 1, 10 and 30 calls priced from OtherCore,
 * plus a free single call. InitStart sets the fixed labels and binds all three buttons to
 * OnBtnClickHandler. InitUI shows the no-free state, the free state or a countdown based on the
 * BallData RemineTime, and registers a TimerInterval that keeps running OnUpdateTimeHandler.
 * Obj_Effect is visible only while a free call is available. A click picks the call count and the
 * price and passes them to SendOpenBoxPanel.
 */
using UnityEngine;

public class TurntableItemGreen : TurntableItemBase
{
	public Transform Obj_Effect;

	public UILabel Lab_Time;
	public UILabel Lab_FreeNum;

	public UILabel Lab_Money_0;
	public UILabel Lab_Money_1;
	public UILabel Lab_Money_2;

	public UILabel Lab_Btn_0;
	public UILabel Lab_Btn_1;
	public UILabel Lab_Btn_2;

	public UIButton Btn_Summon_0;
	public UIButton Btn_Summon_1;
	public UIButton Btn_Summon_2;
	
	public UISprite Spr_CircleTips;

	protected override void InitAwake() {
		base.InitAwake();
	}

	protected override void InitOnEnable() {
		base.InitOnEnable();
		Singleton<NameManager>.Instance.SetName(Btn_Summon_0.gameObject, "greenPanel_sel");
	}

	protected override void InitStart() {
		base.InitStart();

		Lab_Money_1.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_green_call_ten);
		Lab_Money_2.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_green_call_thirty);

		Lab_Btn_0.text = Locallanguage.Get("bu_043");
		Lab_Btn_1.text = Locallanguage.GetFormat("bu_031",10);
		Lab_Btn_2.text = Locallanguage.GetFormat("bu_031",30);
		
		UIEventListener.Get(Btn_Summon_0.gameObject).onClick = OnBtnClickHandler;
		UIEventListener.Get(Btn_Summon_1.gameObject).onClick = OnBtnClickHandler;
		UIEventListener.Get(Btn_Summon_2.gameObject).onClick = OnBtnClickHandler;
	}

	protected override void InitUpdate() {
		base.InitUpdate();
	}

	protected override void InitOnDisable() {
		base.InitOnDisable();
	}

	protected override void InitUI() {
		base.InitUI();

		Lab_Title.text = Locallanguage.Get("sy_chest10" + (int)mTurntableType);
		Lab_Desc.text = Locallanguage.GetFormat("sy_chest05","[7ebf63]" + (10) + "[-]");
		Lab_FreeNum.text = Locallanguage.GetFormat("sy_chest10",_BallData.FreeTotalCount - _BallData.mTodayFreeCount,_BallData.FreeTotalCount);

		Spr_CircleTips.gameObject.SetActive(false);

		// No free calls are left today: the timer and the effect are hidden and the paid price is
		// shown.
		if (_BallData.mTodayFreeCount >= _BallData.FreeTotalCount) {
			Lab_Time.gameObject.SetActive(false);
			Obj_Effect.gameObject.SetActive(false);
			Lab_Money_0.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_green_call_one);
			Lab_FreeNum.text = Locallanguage.Get("sy_chest11");
		}else {
			// The first free call of the day is always available at once; after that, InitUI waits
			// on RemineTime.
			if (_BallData.mTodayFreeCount == 0) {
				SetFreeUI();
			}else {
				OnUpdateTimeHandler();
			}

			// The key includes the type so each item's timer is kept apart; the last argument is
			// RemineTime, at least 1.
			Singleton<TimerInterval>.Instance.Add("OnUpdateTimeHandler_" + mTurntableType.ToString(),OnUpdateTimeHandler,0.5f,0f, Mathf.Max(_BallData.RemineTime,1));
		}
	}
	
	private void OnUpdateTimeHandler() {
		// Does nothing while the item is inactive, although the timer keeps calling it.
		if (! gameObject.activeSelf) {
			return;
		}

		// A remaining time of zero or less makes the free call available again.
		if (_BallData.RemineTime <= 0) {
			SetFreeUI();
		}else {
			Lab_Time.gameObject.SetActive(true);
			// The effect marks a free call, so it is hidden during the countdown.
			Obj_Effect.gameObject.SetActive(false);
			Lab_Time.text = Locallanguage.GetFormat("sy_chest09",CFTools.GetFormatTimeHMS(_BallData.RemineTime,":"));
			Lab_Money_0.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_green_call_one);
		}
	}

	private void SetFreeUI() {
		Lab_Money_0.text = Locallanguage.Get("sy_chest08");
		Lab_Time.gameObject.SetActive(false);
		Obj_Effect.gameObject.SetActive(true);
		Spr_CircleTips.gameObject.SetActive(true);
	}

	private void OnBtnClickHandler(GameObject go) {
		int money = 0;
		if (go == Btn_Summon_0.gameObject) {
			// Free is detected from the label text that SetFreeUI writes.
			if (Lab_Money_0.text == Locallanguage.Get("sy_chest08")) {
				money = 0;
			}else {
				money = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_green_call_one);
			}
			// If go matches none of the three buttons, money stays 0 and mCallCount keeps its
			// earlier value.
			mCallCount = 1;
		}else if (go == Btn_Summon_1.gameObject) {
			money = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_green_call_ten);
			mCallCount = 10;
		}else if (go == Btn_Summon_2.gameObject) {
			money = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_green_call_thirty);
			mCallCount = 30;
		}

		Debug.Log("TurntableType:" + mTurntableType + ",Money:" + money);
		SendOpenBoxPanel(mCallCount,money);
	}
}
