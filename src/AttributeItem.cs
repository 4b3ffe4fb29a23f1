/*
 * Fills one attribute row with a caption, the hero's previous value, its current value and the
 * gain between them. The hero is looked up again by id. The Fight type reads the fighting values,
 * and any other call reads the given attribute's old and new values rounded up.
 */
using UnityEngine;
using game.module.question;

public class AttributeItem : MonoBehaviour
{
    public UILabel Lab_Name;
    public UILabel Lab_OldValue;
    public UILabel Lab_NewValue;
    public UILabel Lab_AddValue;
    public UISprite Spr_bg;

    public void ChangeData(int index, int heroId, AttributeType attribute,OtherAttributeType otherAttributeType = OtherAttributeType.None)
    {
        HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroId);
        // Even indexes show the background and odd ones hide it, so rows alternate.
        Spr_bg.gameObject.SetActive(index % 2 == 0 ? true : false);
        string attributeName = string.Empty;
        float oldValue = 0;
        float value = 0;
        if(otherAttributeType != OtherAttributeType.None){
            if(otherAttributeType == OtherAttributeType.Fight){
                attributeName = Locallanguage.Get ("sy_rank_03");
                oldValue = heroCore.mOldFighting;
                value = heroCore.mFighting;
            }
        }else{
            attributeName = GameAssistManager.GetAttributeName(attribute);
            oldValue = Mathf.Ceil(heroCore.GetOldAttibute(attribute));
            value = Mathf.Ceil(heroCore.GetAttibute(attribute));
        }
        Lab_Name.text = attributeName + ":";
        Lab_OldValue.text = oldValue.ToString();
        Lab_NewValue.text = value.ToString();
        // For example, 120.2 and 130.6 round up to 121 and 131 and are shown as "(+10)".
        Lab_AddValue.text = "(+" + (value - oldValue) + ")";
    }
}
