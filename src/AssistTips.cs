/*
 * Fills a support-skill tip for one hero, whose id arrives as the boxed int passed to ChangeData.
 * ChangeData looks up four things and stores them in fields: the hero core, the liking row for the
 * hero's favor level, the help-skill row, and the helper hero if the player owns it. InitUI and
 * ParseDescList then read those fields to write the labels, the favor bar and the effect text.
 * Only after that does ResetPosition stack the sections by their measured label sizes and InitUI
 * size the background, so Height and Width report the finished layout.
 */
using UnityEngine;
using game.module.equip;
using System.Collections.Generic;

public class AssistTips : ItemTipsBase ,IItemTips
{
    public UISprite Spr_Bg;
	public UILabel Lab_Title;
	public Transform Obj_Status;
	public UILabel Lab_StatusTitle;
	public UILabel Lab_Status;
	public Transform Obj_Active;
	public UILabel Lab_ActiveTitle;
	public UILabel Lab_Active;
	public UILabel Lab_ActiveEffectTitle;
	public UILabel Lab_ActiveEffect;
	public Transform Obj_Favor;
	public UILabel Lab_FavorLvTitle;
	public UILabel Lab_FavorLv;
	public UISprite Spr_Bar;

    private int _heroId;
    private SkillModel _skillModel;
    private LikingModel _likingModel;
    private HeroCore _heroCore;
    private HeroInfo _helpHerInfo;

    public override void ChangeData(object info)
    {
        base.ChangeData(info);
        _heroId = (int)info;
        _heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(_heroId);

        _likingModel = CTable<int, LikingModel, LikingList>.Find(_heroCore.mHeroInfo.favor_level);
        _skillModel = CTable<int, SkillModel, SkillList>.Find(_heroCore.heroModel.helpskill);

        // List.Find returns null when no owned hero has the help skill's template id, and InitUI
        // uses that null to pick the red status text rather than the green one.
        _helpHerInfo = NetData.mHeroInfoList.Find((A) => { if (A.template_id == _heroCore.heroModel.helpid) { return true; } return false; });

        InitUI();
    }

    public override float Height
    {
        get { return Spr_Bg.height; }
    }

    public override float Width
    {
        get { return Spr_Bg.width; }
    }

	private void InitUI() 
    {      
        Lab_Title.text = Locallanguage.Get(_skillModel.name);                
        Lab_StatusTitle.text = Locallanguage.Get("st_help_01_1");
        Lab_ActiveTitle.text = Locallanguage.Get("st_help_01_4");
        Lab_ActiveEffectTitle.text = Locallanguage.Get("st_help_01_5");

        if (_helpHerInfo == null)
        {
            Lab_Status.text = "[FF0000]"+Locallanguage.Get("st_help_01_3")+"[-]";
        }
        else
        {
            Lab_Status.text = "[c4ff53]"+ Locallanguage.Get("st_help_01_2")+"[-]";
        }

        // A liking id of 0 is treated as having no favor level: both numbers read 0 and the bar is
        // scaled to zero width.
        if (_likingModel.id == 0)
        {
            Lab_Active.text = "0";
            Lab_FavorLv.text = "0";
            Spr_Bar.transform.localScale = new Vector3(0, 1, 1);
        }
        else
        {
            Lab_FavorLv.text = _heroCore.mHeroInfo.favor_level + "";            
            // The probability is shown as a percentage, e.g. 0.25 becomes "25%".
            Lab_Active.text = _likingModel.probability * 100 + "%";
            // Dividing by the larger of exp, current exp and 1 caps the bar at full width, e.g. exp
            // 150 against a level cap of 100 gives 150/150 = 1; it also avoids dividing by zero
            // when the cap is 0.
            Spr_Bar.transform.localScale = new Vector3((float)_heroCore.mHeroInfo.favor_level_exp / Mathf.Max(_likingModel.exp, _heroCore.mHeroInfo.favor_level_exp, 1), 1, 1);
        }
        // ParseDescList must run before ResetPosition, because the effect label's measured height
        // decides where the favor section is placed.
        ParseDescList();

        ResetPosition();

        // The background reaches 50 units below the top of the favor section, e.g. Obj_Favor at y
        // -230 gives height 280; this is the value Height reports.
        Spr_Bg.height = -(int)Obj_Favor.transform.localPosition.y+50;
	}


    /// <summary>
    /// Lays the sections out top to bottom with 5-unit gaps, using each label's current size.
    /// Obj_Favor is placed last because it reads the positions of the effect label and Obj_Active
    /// that are set just before it.
    /// </summary>
    private void ResetPosition()
    {
        Lab_ActiveEffectTitle.transform.localPosition = new Vector3(Lab_ActiveEffectTitle.transform.localPosition.x, Lab_ActiveTitle.transform.localPosition.y - Lab_ActiveTitle.localSize.y - 5, Lab_ActiveEffectTitle.transform.localPosition.z);
        Lab_ActiveEffect.transform.localPosition = new Vector3(Lab_ActiveEffect.transform.localPosition.x, Lab_ActiveEffectTitle.transform.localPosition.y, Lab_ActiveEffect.transform.localPosition.z);
        Obj_Active.localPosition = new Vector3(Obj_Active.localPosition.x, Obj_Status.localPosition.y - Lab_StatusTitle.localSize.y - 5, Obj_Active.localPosition.z);
        Obj_Favor.localPosition = new Vector3(Obj_Favor.localPosition.x, Obj_Active.localPosition.y + Lab_ActiveEffect.transform.localPosition.y - Lab_ActiveEffect.localSize.y- 5, Obj_Favor.localPosition.z);
    }

    private void ParseDescList()
    {
        // The first entry of the skill description is plain localized text. Each later entry is a
        // language key whose func field supplies the values for its placeholders.
        List<string> effectTipList = CFTools.GetList(_skillModel.describe);        
        string effectStr = string.Empty;
        if (effectTipList.Count <= 0)
        {
            Lab_ActiveEffect.text = string.Empty;
            return;
        }

        effectStr += Locallanguage.Get(effectTipList[0]);       
        effectTipList.RemoveAt(0);

        if (effectTipList.Count == 0)
        {
            Lab_ActiveEffect.text = effectStr;
            return;
        }
        LikingModel _likingModel = CTable<int, LikingModel, LikingList>.Find(_heroCore.mHeroInfo.favor_level); // 始终是当前好感度等级产生的效果
        for (int i = 0; i < effectTipList.Count; i++)
        {
            LanguageModel languageModel = CTable<string, LanguageModel, LanguageList>.Find(effectTipList[i]);

            List<string> effectValueList = CFTools.GetList(languageModel.func);
            List<string> valueList = new List<string>();
            float resultValue = 0;
            for (int j = 0; j < effectValueList.Count; j++)
            {
                // Each token has the form "kind|factor". A kind of "time" multiplies the liking
                // row's time, e.g. time 3 and factor 2 give 6. Any other kind is an AttributeType
                // number: the hero's attribute is scaled by the liking effect and the factor, then
                // rounded up, e.g. 333 × 0.1 × 1 = 33.3 becomes 34.
                List<string> list = CFTools.GetList(effectValueList[j],'|');
                if (list[0] == "time")
                {
                    // Factors are parsed with the invariant culture, so a dot is the decimal
                    // separator on any device locale. Time values are not rounded, so a fractional
                    // product shows its decimals.
                    resultValue = _likingModel.time * float.Parse(list[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    AttributeType attType = (AttributeType)(int.Parse(list[0]));

                    float attValue = _heroCore.attribute[attType];
                    
                    resultValue = attValue * _likingModel.effect * float.Parse(list[1], System.Globalization.CultureInfo.InvariantCulture);
					resultValue=Mathf.CeilToInt(resultValue);
                }

                valueList.Add(resultValue + "");
            }

            // The values are filled into that key's formatted text in token order, and each entry
            // goes on its own line.
            effectStr += "\n" + Locallanguage.GetFormatByList(effectTipList[i], valueList);
        }

        Lab_ActiveEffect.text = "[FFFFFF]" + effectStr + "[-]";
    }


}
