/*
 * Builds the purple turntable item: one paid single call and a preview of future heroes from
 * _BallData.mFutureHeroId. The first hero goes in the head icon and the rest go in a grid as
 * HeroBox instances. InitUI rebuilds the preview every time it runs, and the button sends count 1
 * with the purple price.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurntableItemPurple : TurntableItemBase
{
	public UILabel Lab_Money_0;
	public UILabel Lab_Btn_0;

	public UIButton Btn_Summon_0;

	public UISprite Spr_HeadIcon;

	public UISprite Spr_Border;
	public UIGrid Grid_Heros;

	private List<int> _heroIdList = new List<int>();
	private List<HeroBox> _HeroBoxList = new List<HeroBox>();
	
	protected override void InitAwake() {
		base.InitAwake();
	}
	
	protected override void InitOnEnable() {
		base.InitOnEnable();
	}
	
	protected override void InitStart() {
		base.InitStart();

		Lab_Money_0.text = Singleton<OtherCore>.Instance.GetValue(OtherRatioType.timeTurnTable_purple_call_one);

		Lab_Btn_0.text = Locallanguage.Get("bu_043");
		
		UIEventListener.Get(Btn_Summon_0.gameObject).onClick = OnBtnClickHandler;
	}
	
	protected override void InitUpdate() {
		base.InitUpdate();
	}
	
	protected override void InitOnDisable() {
		base.InitOnDisable();
	}
	
	protected override void InitUI() {
		base.InitUI();
		
		Lab_Title.text = "[b]" + Locallanguage.Get("sy_chest10" + (int)mTurntableType) + "[/b]" ;
		Lab_Desc.text = Locallanguage.Get("sy_chest07");

		_heroIdList.Clear();
		_heroIdList.AddRange(_BallData.mFutureHeroId);
		InitHeroIconList();
	}
	
	private void InitHeroIconList() {
		// Destroys the boxes from the last build so that repeated InitUI calls do not stack them.
		ClearHeroBoxList();
		
		// With no future heroes the head icon is cleared and the grid is not rebuilt.
		if (_heroIdList.Count == 0) {
			Spr_HeadIcon.spriteName = string.Empty;
		}else {
			HeroModel hm = CTable<int,HeroModel,HeroList>.Find(_heroIdList[0]);
			Spr_HeadIcon.spriteName = hm.icon;

			HeroBox heroIcon;
			// Starts at 1 because index 0 is the head icon; four ids give one icon and three
			// boxes.
			for (int i = 1; i < _heroIdList.Count; i++) {
				heroIcon = Singleton<HudManager>.Instance.CreateHeroBox(Grid_Heros.transform,Vector3.zero,true);
				heroIcon.transform.localScale = new Vector3 (0.9f,0.9f,0.9f);
				heroIcon.ChangeData(_heroIdList[i],HeroGridType.Hero,1);
				_HeroBoxList.Add(heroIcon);
			}

			Grid_Heros.enabled = true;
			Grid_Heros.Reposition();
			Grid_Heros.onReposition = OnReposition;
		}
	}

	private void OnReposition() {
		// Puts the grid back at its fixed offset after every layout pass.
		Grid_Heros.transform.localPosition = new Vector3(0,-105,0);
	}
	
	private void ClearHeroBoxList() {
		for (int i = 0; i < _HeroBoxList.Count; i++) {
			Destroy(_HeroBoxList[i].gameObject);
		}
		_HeroBoxList.Clear();
	}
	
	private void OnBtnClickHandler(GameObject go) {
		// There is no free path here: every call uses the purple one-call price and a count of 1.
		int money = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_purple_call_one);
		mCallCount = 1;
		
		SendOpenBoxPanel(mCallCount,money);
	}
}
