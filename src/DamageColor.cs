/*
 * Turns a combat event on a hero into floating text at the hero's head and, for hit-point changes,
 * a health-bar animation. Set picks a Show method by attribute type. For hit-point changes it also
 * computes the bar's starting and ending fill as fractions of HpMax and hands them to
 * TipsBloodManager. Each Show method passes a position, text and color pair to one tip manager.
 * Several of them replace the text they are given with a localized string.
 */
using UnityEngine;

public class DamageColor: Singleton<DamageColor>
{
	/// <summary>
	/// Returns at once when the hero has no avatar, since every branch needs its head position.
	/// </summary>
	public void Set(AttributeType attribute, float _showInfo, HeroCore heroCore, bool isCrit = false)
	{
		if(heroCore.avatar == null)
			return;
		// The amount is shown floored: 12.7 prints "12" and -12.7 prints "-13".
		string strInfo = Mathf.FloorToInt(_showInfo).ToString();
		float persenCurrentHp = 0;
		float persenTargetHp = 0;
		switch(attribute)
		{
		case AttributeType.Hp:
			// A zero change shows no number but can still refresh the bar.
			if(_showInfo != 0)
				ShowBlood(heroCore.avatar.HeaderPos(), strInfo);
			// Current hit points are clamped to HpMax, and the target is lowered by the absolute
			// amount and floored at 0. Both are then divided by HpMax: Hp 80, HpMax 100 and 30
			// damage give 0.8 falling to 0.5.
			persenCurrentHp = heroCore.attribute[AttributeType.Hp];
			if(persenCurrentHp > heroCore.attribute[AttributeType.HpMax])
			    persenCurrentHp = heroCore.attribute[AttributeType.HpMax];
			persenTargetHp = persenCurrentHp - Mathf.Abs(_showInfo);
			if(persenTargetHp < 0)
				persenTargetHp = 0;
			persenCurrentHp /= heroCore.attribute[AttributeType.HpMax];
			persenTargetHp /= heroCore.attribute[AttributeType.HpMax];

			// The bar is skipped when the hero is already at zero or when its monster model's
			// blood_fragment is nonzero.
			if(persenCurrentHp != 0){
				if(heroCore.monsterModel.blood_fragment==0)
					TipsBloodManager.Instance.Dequeue(heroCore.avatar.tran,heroCore.avatar.height, persenCurrentHp, persenTargetHp, heroCore.id,heroCore.avatarType);
			}

			break;
		case AttributeType.UseTreatment:
			if (isCrit) {
				ShowTreatmentCirt(heroCore.avatar.HeaderPos(), strInfo);
			}else{
				ShowTreatment(heroCore.avatar.HeaderPos(), strInfo);
			}
			persenCurrentHp = heroCore.attribute[AttributeType.Hp];
			if(persenCurrentHp > heroCore.attribute[AttributeType.HpMax])
				persenCurrentHp = heroCore.attribute[AttributeType.HpMax];
			// Healing raises the target by the absolute amount and caps it at HpMax: Hp 90, HpMax
			// 100 and 30 healing give 0.9 rising to 1.0.
			persenTargetHp = persenCurrentHp + Mathf.Abs(_showInfo);
			if(persenTargetHp > heroCore.attribute[AttributeType.HpMax])
				persenTargetHp = heroCore.attribute[AttributeType.HpMax];
			persenCurrentHp /= heroCore.attribute[AttributeType.HpMax];
			persenTargetHp /= heroCore.attribute[AttributeType.HpMax];
			if(persenCurrentHp != 0){
				if(heroCore.monsterModel.blood_fragment==0)
					TipsBloodManager.Instance.Dequeue(heroCore.avatar.tran, heroCore.avatar.height,persenCurrentHp, persenTargetHp, heroCore.id,heroCore.avatarType);
			}
			break;
		case AttributeType.Physicalcrit:
			ShowCrit(heroCore.avatar.HeaderPos(), strInfo);
			// Unlike the Hp case, crit damage clamps neither value and does not check for zero hit
			// points, so the target fraction can fall below 0.
			persenCurrentHp = heroCore.attribute[AttributeType.Hp];
			persenTargetHp = persenCurrentHp - Mathf.Abs(_showInfo);
			persenCurrentHp /= heroCore.attribute[AttributeType.HpMax];
			persenTargetHp /= heroCore.attribute[AttributeType.HpMax];
			if(heroCore.monsterModel.blood_fragment==0)
				TipsBloodManager.Instance.Dequeue(heroCore.avatar.tran,heroCore.avatar.height, persenCurrentHp, persenTargetHp, heroCore.id,heroCore.avatarType);
			break;
		case AttributeType.Magiccrit:
			ShowCrit(heroCore.avatar.HeaderPos(), strInfo);
			persenCurrentHp = heroCore.attribute[AttributeType.Hp];
			persenTargetHp = persenCurrentHp - Mathf.Abs(_showInfo);
			persenCurrentHp /= heroCore.attribute[AttributeType.HpMax];
			persenTargetHp /= heroCore.attribute[AttributeType.HpMax];
			if(heroCore.monsterModel.blood_fragment==0)
				TipsBloodManager.Instance.Dequeue(heroCore.avatar.tran,heroCore.avatar.height, persenCurrentHp, persenTargetHp, heroCore.id,heroCore.avatarType);
			break;
		case AttributeType.Dodge:
			// The text passed here is discarded, because ShowDodge substitutes a localized string.
			ShowDodge(heroCore.avatar.HeaderPos(), "dodge");
			break;
		case AttributeType.Energy:
			// Uses the position overload, which prefixes the amount with '+'.
			ShowEnergy (heroCore.avatar.HeaderPos(), strInfo);
			break;
		case AttributeType.None:
			break;
		}
	}

	//显示伤害
	public void ShowBlood(Vector3 pos, string strInfo)
	{
		TipManagerNumber.Instance.Dequeue(pos, strInfo, ColorDefault.c_blood_top, ColorDefault.c_blood_bottom);
	}

	//治疗伤害
	public void ShowTreatment(Vector3 pos, string strInfo)
	{
		TipManagerTreatmentFont.Instance.Dequeue(pos, strInfo, ColorDefault.c_treatment_top, ColorDefault.c_treatment_bottom);
	}
	
	//治疗伤害
	public void ShowTreatmentCirt(Vector3 pos, string strInfo)
	{
		TipManagerTreatmentCirtFont.Instance.Dequeue(pos, strInfo, ColorDefault.c_treatment_top, ColorDefault.c_treatment_bottom);
	}
	
	//暴击
	public void ShowCrit(Vector3 pos, string strInfo)
	{
		TipManagerCirtFont.Instance.Dequeue(pos, strInfo, ColorDefault.c_crit_top, ColorDefault.c_crit_bottom);
	}

	//免疫伤害
	public void ShowImmunity(Vector3 pos, string strInfo)
	{
		// The caller's text is ignored and replaced by a localized string, as in the absorb, dodge
		// and taunt methods below.
		strInfo = Locallanguage.Get ("at_005");
		TipManagerIncreaseFont.Instance.Dequeue(pos, strInfo, ColorDefault.c_increase_top, ColorDefault.c_increase_bottom);
	}
	
	//吸收伤害
	public void ShowAbsorb(Vector3 pos, string strInfo)
	{
		strInfo = Locallanguage.Get ("at_006");
		TipManagerIncreaseFont.Instance.Dequeue(pos, strInfo, ColorDefault.c_increase_top, ColorDefault.c_increase_bottom);
	}
	
	//闪避
	public void ShowDodge(Vector3 pos, string strInfo)
	{
		strInfo = Locallanguage.Get ("at_007");
		TipManagerIncreaseFont.Instance.Dequeue(pos, strInfo, ColorDefault.c_increase_top,ColorDefault.c_increase_bottom);
	}
	
	public void ShowMiss(Vector3 pos)
	{
		string strInfo = Locallanguage.Get("at_Miss");
		TipManagerIncreaseFont.Instance.Dequeue(pos, strInfo, ColorDefault.c_increase_top, ColorDefault.c_increase_bottom);
	}
	
	//嘲讽
	public void ShowTaunt(Vector3 pos, string strInfo)
	{
		strInfo = Locallanguage.Get ("at_008");
		// Taunt uses the decrease colors, while immunity, absorb, dodge and miss share the
		// increase colors.
		TipManagerIncreaseFont.Instance.Dequeue(pos, strInfo, ColorDefault.c_decrease_top, ColorDefault.c_decrease_bottom);
	}

	//显示能量
	public void ShowEnergy(HeroCore hero, string strInfo){
		// Builds a full tip model for the hero and queues it through DequeueQueue. The text gets
		// no '+' prefix here, unlike the other overload.
		IconLeftModel model = new IconLeftModel ();
		model.id = hero.id;
		model.pos = hero.avatar.HeaderPos();
		model.info = strInfo;
		model.iconString = "energy_icon";
		model.top_color = ColorDefault.c_energy_top;
		model.bottom_color = ColorDefault.c_energy_bottom;
		model.speed_percent = 1;
		model.offsetY = 0;
		TipsIconLeftManager.Instance.DequeueQueue (model);
	}

	public void ShowEnergy(Vector3 pos, string strInfo,float offsetY =0,bool isMove=false)
	{
		strInfo = "+"+strInfo;
		TipsIconLeftManager.Instance.Dequeue(pos, strInfo, "energy_icon", ColorDefault.c_energy_top, ColorDefault.c_energy_bottom,offsetY,isMove);
	}

	//恢复药水
	public void ShowBloodEnd(Vector3 pos, string strInfo)
	{
		strInfo = "+"+strInfo;
		// Potion recovery uses the medicine icon with treatment colors, a fixed 32.5 vertical
		// offset and movement enabled.
		TipsIconLeftManager.Instance.Dequeue(pos, strInfo, "medicine_icon", ColorDefault.c_treatment_top, ColorDefault.c_treatment_bottom,32.5f,true);
	}
}
