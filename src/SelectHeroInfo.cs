/*
 * Drives one hero tile on the hero selection screen, used both in the owned-heroes grid and in the
 * chosen-heroes row. Init looks up the hero by template id, fills in the icon, quality, level and
 * stars, scales the HP and energy bars, and in pick mode shows whether the hero is already chosen.
 * Clicks add the hero to or remove it from the shared SelectHeroCore lists, then raise the static
 * IsChanged flag, which SelectHeroPanel polls to rebuild its chosen row.
 */
using UnityEngine;
using System.Collections.Generic;
public class SelectHeroInfo : MonoBehaviour
{
	//人物图标
	public UISprite Spr_HeroIcon;

	//人物品質图片
	public UISprite Spr_HeroQuality;

	//12345 星
	public UISprite Spr_Star1;
	public UISprite Spr_Star2;
	public UISprite Spr_Star3;
	public UISprite Spr_Star4;
	public UISprite Spr_Star5;


	//等级
	public UILabel Lbl_Level;

	public UISprite Spr_selected;

	/// <summary>
	/// Shared by every tile. It is set after any change to the chosen lists and cleared by
	/// SelectHeroPanel.Update once that has rebuilt the chosen grid.
	/// </summary>
	static public bool IsChanged = false;

	public UISprite hpBar;
	public UISprite energyBar;
	public UIGrid grid;
	public GameObject bar;

	public HeroCore heroCore;


	private int id;
	private bool IsSelected;
	/// <summary>
	/// True for tiles in the owned grid, where a click toggles selection. False for chosen-row
	/// tiles, where a click removes the hero.
	/// </summary>
	private bool upDown;

	void Awake()
	{
		UIEventListener.Get(gameObject).onClick = Hero_OnClickHandler;
	}
	void OnDisable()
	{
	}

	/// <summary>
	/// Refreshes the icon, quality, level and stars from the heroCore already set, and hides the
	/// bar group. It does nothing when heroCore is null.
	/// </summary>
	public void ChangeData()
	{

		if (heroCore == null)
		{
			return;
		}

		List<UISprite> SprStarList = new List<UISprite>();
		SprStarList.Add(Spr_Star1);
		SprStarList.Add(Spr_Star2);
		SprStarList.Add(Spr_Star3);
		SprStarList.Add(Spr_Star4);
		SprStarList.Add(Spr_Star5);


		Spr_HeroIcon.spriteName = heroCore.heroModel.icon;
		Spr_HeroQuality.spriteName = "quality" + heroCore.mQuality;
		Lbl_Level.text = heroCore.mLevel.ToString();
		bar.SetActive(false);
		// Example: mStar 3 shows stars 0 to 2 and moves them under the grid, while stars 3 and 4
		// are hidden. The grid is then laid out again.
		for (int i = 0; i < 5; i++)
		{
			if (i < heroCore.mStar)
			{
				SprStarList[i].gameObject.SetActive(true);
				SprStarList[i].transform.parent = grid.transform;
			}
			else
			{
				SprStarList[i].gameObject.SetActive(false);
			}
		}
		grid.Reposition();
	}

	public void Init(int template_id, bool _upDown)
	{
		if (template_id == 0)
		{
			Debug.LogError("Null id");
			return;
		}
		upDown = _upDown;
		id = template_id;

		// The hero found here is kept in heroCore, where later clicks and ChangeData use it.
		heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(id);
		List<UISprite> SprStarList = new List<UISprite>();
		SprStarList.Add(Spr_Star1);
		SprStarList.Add(Spr_Star2);
		SprStarList.Add(Spr_Star3);
		SprStarList.Add(Spr_Star4);
		SprStarList.Add(Spr_Star5);


		Spr_HeroIcon.spriteName = heroCore.heroModel.icon;
		Spr_HeroQuality.spriteName = "quality" + heroCore.mQuality;
		Lbl_Level.text = heroCore.mLevel.ToString();

		for (int i = 0; i < 5; i++)
		{
			if (i < heroCore.mStar)
			{
				SprStarList[i].gameObject.SetActive(true);
				SprStarList[i].transform.parent = grid.transform;
			}
			else
			{
				SprStarList[i].gameObject.SetActive(false);
			}
		}
		grid.Reposition();

		float _curHp = heroCore.attribute[AttributeType.Hp];
		float _MaxHp = heroCore.attribute[AttributeType.HpMax];
		float _curEnergy = heroCore.attribute[AttributeType.Energy];
		float _Energy = Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.energy_limit);

		// Both ratios are capped at 1. For example, 300 HP of 600 max gives an x scale of 0.5, and
		// energy above energy_limit draws a full bar.
		float percentHp = _curHp / _MaxHp;
		percentHp = percentHp >= 1 ? 1 : percentHp;

		float EnergyScale = _curEnergy / _Energy;
		EnergyScale = EnergyScale >= 1 ? 1 : EnergyScale;
		hpBar.transform.localScale = new Vector3(percentHp, 1f, 1f);
		energyBar.transform.localScale = new Vector3(EnergyScale, 1f, 1f);

		bar.SetActive(Singleton<SelectHeroCore>.Instance.isHaveBar);
		// Only owned-grid tiles check DefenceHeroListId here. A hero that is already chosen starts
		// tinted (0,1,1) with its selection sprite shown.
		if (upDown)
		{
			if (Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Contains(id))
			{
				Spr_selected.gameObject.SetActive(true);
				Spr_HeroIcon.color = new Color(0, 1, 1);
				Spr_HeroQuality.color = new Color(0, 1, 1);
				IsSelected = true;
			}
			else
			{
				Spr_selected.gameObject.SetActive(false);
				Spr_HeroIcon.color = new Color(1, 1, 1);
				Spr_HeroQuality.color = new Color(1, 1, 1);
				IsSelected = false;
			}
		}
	}

	public void Hero_OnClickHandler(GameObject Go)
	{
		if (upDown)
		{
			if (IsSelected)
			{
				Spr_selected.gameObject.SetActive(false);
				Spr_HeroIcon.color = new Color(1, 1, 1);
				Spr_HeroQuality.color = new Color(1, 1, 1);
				IsSelected = false;
				// The id list and the HeroCore list are kept in step: every add or remove here
				// touches both.
				Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Remove(id);
				Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Remove(heroCore);
				IsChanged = true;
			}
			else
			{
				// The pick limit is 5 when the battle summary type equals its enum default,
				// otherwise 6. For example, with 5 already chosen under the default type, another
				// pick shows the sy_base19 tip instead.
				int num = Singleton<WorldCore>.Instance._battle_summary_type == default(BATTLE_SUMMARY_TYPE) ? 5 : 6;
				if (Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count < num)
				{
					Spr_selected.gameObject.SetActive(true);
					Spr_HeroIcon.color = new Color(0, 1, 1);
					Spr_HeroQuality.color = new Color(0, 1, 1);
					IsSelected = true;
					Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Add(id);
					Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Add(heroCore);
					IsChanged = true;

				}
				else
				{
					Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_base19"),
					                                               Vector2.zero,
					                                               Vector3.zero,
					                                               true,
					                                               1f,
					                                               true,
					                                               0,100,string.Empty,
					                                               DirType.Up);
				}

			}
		}
		else
		{
			//delete selected
			Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Remove(id);
			Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Remove(heroCore);
			IsChanged = true;
			// After the removal, the ResetGrid message asks the panel to rebuild the owned grid
			// for SelectHeroCore.position, so the removed hero's tile there is drawn unselected
			// again.
			Messenger<SelectHeroResetGridMsg>.Invoke(SelectHeroChannel.Get(SelectHeroMsg.ResetGrid), new SelectHeroResetGridMsg(Singleton<SelectHeroCore>.Instance.position));
		}
	}

	void Start()
	{

	}

	void Update()
	{

	}




}
