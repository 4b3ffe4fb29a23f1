using System.Collections.Generic;
using UnityEngine;
using game.module.equip;

/// <summary>
/// Skill tab of HeroMsgPanel: one row per skill of the hero with its name and level, and the
/// player's skill points against their cap. Rows and points are refreshed when the server
/// reports an upgrade or a change of skill points while the tab is shown. A click on a row after
/// the first (whose skill has no level) asks to upgrade that skill; the buy button asks for points.
/// </summary>
public class HeroSkill : MonoBehaviour
{
	public UILabel Lab_SkillPoint;
	public UIGrid Grid_Skills;
	public UIButton Btn_BuySkillPoint;
	private List<UILabel> _skillLabelList = new List<UILabel>();
	private HeroCore _heroCore;

	void OnEnable()
	{
		UIEventListener.Get(Btn_BuySkillPoint.gameObject).onClick = OnBuySkillPointHandler;
		// Removed before adding so a second enable never registers the handlers twice.
		Messenger.RemoveListener(HeroChannel.Get("UpdateSkillPoint"), UpdateSkillPoint);
		Messenger.AddListener(HeroChannel.Get("UpdateSkillPoint"), UpdateSkillPoint);
		Messenger<S2CUpgradeHeroSkill>.RemoveListener(HeroChannel.Get("UpgradeHeroSkill"), OnUpgradeHeroSkillHandler);
		Messenger<S2CUpgradeHeroSkill>.AddListener(HeroChannel.Get("UpgradeHeroSkill"), OnUpgradeHeroSkillHandler);
	}

	void OnDisable()
	{
		Messenger.RemoveListener(HeroChannel.Get("UpdateSkillPoint"), UpdateSkillPoint);
		Messenger<S2CUpgradeHeroSkill>.RemoveListener(HeroChannel.Get("UpgradeHeroSkill"), OnUpgradeHeroSkillHandler);
	}

	public void ChangeData(HeroInfo heroInfo, HeroCore heroCore)
	{
		_heroCore = heroCore;
		UpdateSkillPoint();
		UpdateSkillList();
	}

	private void OnUpgradeHeroSkillHandler(S2CUpgradeHeroSkill msg)
	{
		UpdateSkillPoint();
		UpdateSkillList();
	}

	private void OnSkillClickHandler(GameObject row)
	{
		// skill_level holds the skills after the first, so row i is its index i - 1.
		int index = _skillLabelList.FindIndex(label => label.gameObject == row) - 1;
		if (_heroCore == null || index < 0)
		{
			return;
		}
		C2SUpgradeHeroSkill msg = new C2SUpgradeHeroSkill();
		msg.hero_template_id = _heroCore.mHeroInfo.template_id;
		msg.skill_index = index;
		Messenger<C2SUpgradeHeroSkill>.Invoke(ClientNetEvent.C2SUpgradeHeroSkill.ToString(), msg);
	}

	private void OnBuySkillPointHandler(GameObject button)
	{
		Singleton<HeroMsgCore>.Instance.SendC2SBuySkillPoint();
	}

	private void UpdateSkillPoint()
	{
		Lab_SkillPoint.text = Singleton<HeroMsgCore>.Instance.Skill_point + "/" + Singleton<HeroMsgCore>.Instance.FullSkillPoint;
	}

	/// <summary>
	/// Rows follow the hero's skill order; a skill the hero has not learnt shows level 0. Rows
	/// made for an earlier hero are reused and the ones left over are hidden.
	/// </summary>
	private void UpdateSkillList()
	{
		if (_heroCore == null)
		{
			return;
		}
		int count = _heroCore.mSkillIdList.Count;
		for (int i = 0; i < count; i++)
		{
			if (i >= _skillLabelList.Count)
			{
				_skillLabelList.Add(NGUITools.AddChild(Grid_Skills.gameObject).AddComponent<UILabel>());
				UIEventListener.Get(_skillLabelList[i].gameObject).onClick = OnSkillClickHandler;
			}
			_skillLabelList[i].gameObject.SetActive(true);
			_skillLabelList[i].text = Locallanguage.Get(CTable<int, SkillModel, SkillList>.Find(_heroCore.mSkillIdList[i]).name) + " Lv." + _heroCore.GetSkillLvByIndex(i);
		}
		for (int i = count; i < _skillLabelList.Count; i++)
		{
			_skillLabelList[i].gameObject.SetActive(false);
		}
		Grid_Skills.Reposition();
	}
}
