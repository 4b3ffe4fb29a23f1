/*
 * Builds the blue turntable item: summon buttons for 1, 10 and 30 calls priced from OtherCore,
 * plus a free single call that comes back after a cooldown. InitStart sets the fixed labels and
 * binds all three buttons to OnBtnClickHandler. InitUI fills the title and free-count text, then
 * shows either the no-free state or the free/countdown state, and registers a TimerInterval that
 * keeps running OnUpdateTimeHandler. A click picks the call count and the price and hands both to
 * SendOpenBoxPanel.
 */
using UnityEngine;

public class TurntableItemBlue : TurntableItemBase
{
	public UILabel Lab_FreeNum;
	public UILabel Lab_Time;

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
		Singleton<NameManager>.Instance.SetName(Btn_Summon_0.gameObject, "bluePanel_sel");
	}
	
	protected override void InitStart() {
		base.InitStart();

		Lab_Money_1.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_blue_call_ten);
		Lab_Money_2.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_blue_call_thirty);
		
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
		
		// The key is built by appending the enum's numeric value.
		Lab_Title.text = Locallanguage.Get("sy_chest10" + (int)mTurntableType);
		Lab_Desc.text = Locallanguage.GetFormat("sy_chest05","[54b1f9]" + (10) + "[-]");
		// Remaining free calls are the total minus those used today; a total of 5 with 2 used
		// passes 3 and 5.
		Lab_FreeNum.text = Locallanguage.GetFormat("sy_chest10",_BallData.FreeTotalCount - _BallData.mTodayFreeCount,_BallData.FreeTotalCount);

		Spr_CircleTips.gameObject.SetActive(false);

		// All free calls are used up: the timer is hidden, the one-call price is shown, and the
		// free-count text is replaced.
		if (_BallData.mTodayFreeCount >= _BallData.FreeTotalCount) {
			Lab_Time.gameObject.SetActive(false);
			Lab_Money_0.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_blue_call_one);
			Lab_FreeNum.text = Locallanguage.Get("sy_chest11");
		}else {
			// The free call is back once the elapsed time reaches FreeTimeInterval; until then a
			// countdown shows.
			if (_BallData.FreeTimeInterval <= _BallData.mElapseTime) {
				SetFreeUI();
			}else {
				OnUpdateTimeHandler();
			}
			
			// The key includes the type so each item's timer is kept apart. The last argument is
			// the remaining interval, at least 1.
			Singleton<TimerInterval>.Instance.Add("OnUpdateTimeHandler_" + mTurntableType.ToString(),OnUpdateTimeHandler,0.5f,0f, Mathf.Max(_BallData.FreeTimeInterval - _BallData.mElapseTime,1));
		}
	}
	private void OnUpdateTimeHandler() {
		// Does nothing while the item is inactive, although the timer keeps calling it.
		if (! gameObject.activeSelf) {
			return;
		}

		// Only reads mElapseTime; this handler never advances it.
		if (_BallData.FreeTimeInterval <= _BallData.mElapseTime) {
			SetFreeUI();
		}else {
			Lab_Time.gameObject.SetActive(true);
			Lab_Time.text = Locallanguage.GetFormat("sy_chest09",CFTools.GetFormatTimeHMS(_BallData.FreeTimeInterval - _BallData.mElapseTime,":"));
			Lab_Money_0.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_blue_call_one);
		}
	}
	
	private void SetFreeUI() {
		Lab_Money_0.text = Locallanguage.Get("sy_chest08");
		Lab_Time.gameObject.SetActive(false);
		Spr_CircleTips.gameObject.SetActive(true);
	}
	
	private void OnBtnClickHandler(GameObject go) {
		int money = 0;
		if (go == Btn_Summon_0.gameObject) {
			// Free and paid are told apart by comparing the label with the localized free text, so
			// only SetFreeUI can make this call cost 0.
			if (Lab_Money_0.text == Locallanguage.Get("sy_chest08")) {
				money = 0;
			}else {
				money = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_blue_call_one);
			}
			// If go matches none of the three buttons, money stays 0 and mCallCount keeps its
			// earlier value.
			mCallCount = 1;
		}else if (go == Btn_Summon_1.gameObject) {
			money = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_blue_call_ten);
			mCallCount = 10;
			
		}else if (go == Btn_Summon_2.gameObject) {
			money = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_blue_call_thirty);
			mCallCount = 30;
		}

		Debug.Log("TurntableType:" + mTurntableType + ",Money:" + money);
		SendOpenBoxPanel(mCallCount,money);
	}
}
