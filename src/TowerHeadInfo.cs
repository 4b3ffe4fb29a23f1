/*
 * Fills a hero's head bar in the tower scene: a quality title and frame colour, the level, five
 * star slots, and hp and energy fills. It then scales itself down to 0.008 to fit the 3D view.
 */
using UnityEngine;

/// <summary>
/// 爬塔 名字 脑壳 
/// </summary>
public class TowerHeadInfo : MonoBehaviour {

	public UISprite[] stars;
	public UILabel lb_title;
	public UILabel lb_level;
	public UISprite sprite_blood;
	public UISprite sprite_energy;
	public UISprite sprite_bolder;

	public void Init(HeroCore hero)
	{
        // Quality 10 shows only the colour string, with no suffix.
        if (hero.mQuality == 10)
        {
            lb_title.text = CFTools.HeroQualityColorStr(hero.mQuality) + "[-]";
        }
        else {
            lb_title.text = CFTools.HeroQualityColorStr(hero.mQuality) + CFTools.GetQulityTypeAdd(hero.mQuality) + "[-]";
        }
		sprite_bolder.color = CFTools.HeroQualityColor(hero.mQuality);
		lb_level.text = hero.mLevel.ToString();
		// Always writes five slots, so stars needs at least five entries.
		for(int i = 0; i < 5; i ++)
		{
			if(i < hero.mStar)  stars[i].spriteName = "star mini";
			else stars[i].spriteName = "emptyStar";
		}
		// E.g. Hp 300 of HpMax 1200 gives a fill of 0.25; energy is measured against a fixed 1000.
		sprite_blood.fillAmount = (float)hero.attribute[AttributeType.Hp]/(float)hero.attribute[AttributeType.HpMax];
		sprite_energy.fillAmount = (float)hero.attribute[AttributeType.Energy]/1000f;
		transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
	}
}
