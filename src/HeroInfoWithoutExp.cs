/*
 * Shows one hero's icon, quality frame, level and star row, built either from a network hero entry
 * or from a local HeroCore. Both overloads enable the first N of five star sprites, reparent them
 * under the grid and call Reposition so the visible stars are laid out together.
 */
using UnityEngine;
using game.module.question;
using System.Collections.Generic;

public class HeroInfoWithoutExp : MonoBehaviour {
	public UISprite Spr_HeroIcon;
	public UISprite Spr_HeroQuality;
	public UISprite Spr_Star1;
	public UISprite Spr_Star2;
	public UISprite Spr_Star3;
	public UISprite Spr_Star4;
	public UISprite Spr_Star5;
	public UILabel Lbl_Level;
	public UIGrid grid;
	/// <summary>
	/// Set only by the IOHeroSimpleInfo overload; the HeroCore overload leaves it unchanged.
	/// </summary>
	public IOHeroSimpleInfo iOHeroSimpleInfo;
	
	public void Init(IOHeroSimpleInfo msg)
	{
		iOHeroSimpleInfo = msg;
		List<UISprite> starList = new List<UISprite>();
		starList.Add(Spr_Star1);
		starList.Add(Spr_Star2);
		starList.Add(Spr_Star3);
		starList.Add(Spr_Star4);
		starList.Add(Spr_Star5);
		
		HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(iOHeroSimpleInfo.template_id);
		Spr_HeroIcon.spriteName = heroModel.icon;
		Lbl_Level.text = iOHeroSimpleInfo.level.ToString();
		// Quality frame names are "quality" plus the advance grade, for example "quality3".
		Spr_HeroQuality.spriteName = "quality"+iOHeroSimpleInfo.advance_grade.ToString();
		for (int i = 0; i < 5; i++) 
		{
			// Stars below the count are shown and moved under the grid. Example: a count of 3
			// shows stars 1 to 3 and hides 4 and 5. Counts above 5 show all five.
			if(i < iOHeroSimpleInfo.star_count)
			{
				starList[i].gameObject.SetActive(true);
				starList[i].transform.parent = grid.transform;
			}else{
				starList[i].gameObject.SetActive(false);
			}
		}
		
		grid.Reposition();
	}
	
	public void Init(HeroCore heroCore)
	{
		List<UISprite> starList = new List<UISprite>();
		starList.Add(Spr_Star1);
		starList.Add(Spr_Star2);
		starList.Add(Spr_Star3);
		starList.Add(Spr_Star4);
		starList.Add(Spr_Star5);
		
		Spr_HeroIcon.spriteName = heroCore.heroModel.icon;
		// Here quality comes from mQuality and stars from mStar instead of the network fields.
		Spr_HeroQuality.spriteName = "quality"+heroCore.mQuality.ToString();
		Lbl_Level.text = heroCore.mLevel.ToString();
		for (int i = 0; i < 5; i++) 
		{
			if(i < heroCore.mStar)
			{
				starList[i].gameObject.SetActive(true);
				starList[i].transform.parent = grid.transform;
			}else{
				starList[i].gameObject.SetActive(false);
			}
		}
		
		grid.Reposition();
	}
}
