/*
 * Shows the skill a hero unlocks next. ChangeData looks up the hero and takes the skill id at the
 * position in mSkillIdList equal to the hero's current skill level count. It then loads that
 * skill's model, and InitUI builds a skill box, a title and the first description line. The block
 * has scale one only when the hero has more skill levels than in its previous info, and zero scale
 * otherwise.
 */
using System.Collections.Generic;
using game.module.question;
using UnityEngine;

public class SkillUnLockContent : MonoBehaviour
{
    public UILabel Lab_Title;
    public UILabel Lab_Desc;
    public UISprite Spr_Bg;
    public Transform Obj_Box;
    private int _heroId;
    private int _skillId;
    private HeroCore _HeroCore;
    private SkillModel _SkillModel;
    private SkillBox _SkillBox;

    /// <summary>
    /// Height follows the background sprite's height, not the content.
    /// </summary>
    public int Height { get { return Spr_Bg.height; } }

    public void ChangeData(int heroId)
    {
        _heroId = heroId;
        _HeroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroId);
        // For an unknown hero, nothing is built and the UI is left as it was.
        if(_HeroCore == null){
            return;
        }
        // With two levelled skills the count is 2, so the id comes from mSkillIdList[2], the third
        // entry.
        _skillId = _HeroCore.mSkillIdList[_HeroCore.mHeroInfo.skill_level.Count];
        _SkillModel = CTable<int, SkillModel, SkillList>.Find(_skillId);
        InitUI();
    }

    private void InitUI()
    {
        _SkillBox = Singleton<HudManager>.Instance.CreateSkillBox(Obj_Box, new Vector3(0, 0, 0));
        _SkillBox.ChangeData(_skillId, _heroId);
        Lab_Title.text = Locallanguage.Get(_SkillModel.name);
        List<string> list = CFTools.GetList(_SkillModel.describe);
        // The description is split by CFTools.GetList. An empty result gives an empty label;
        // otherwise only the first entry is localized and shown.
        Lab_Desc.text = list.Count <= 0 ? string.Empty : Locallanguage.Get(list[0]);
        if (_HeroCore.mOldHeroInfo.skill_level.Count < _HeroCore.mHeroInfo.skill_level.Count)
        {
            transform.localScale = Vector3.one;
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }
}
