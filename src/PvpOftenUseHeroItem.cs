/*
 * Fills one often-used hero slot from a hero summary. The icon table is chosen by template id, the
 * frame by advance grade, and the visible stars by star count.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpOftenUseHeroItem : MonoBehaviour
{
    public List<UISprite> m_pStarList = new List<UISprite>();
    public UISprite m_pHeadFrame;
    public UISprite m_pIcon;
    public void ChangeData(game.module.question.IOHeroSimpleInfo _heroinfo)
    {
        // Ids below 1000 are looked up in the head-circle table and others in the hero table. For
        // example, 1005 uses HeroModel.icon.
        if (_heroinfo.template_id < 1000)
        {
            m_pIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(_heroinfo.template_id).iconName;
        }
        else {
            m_pIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(_heroinfo.template_id).icon;
        }
        // The frame sprite name is built from the grade, so grade 3 gives "quality3".
        m_pHeadFrame.spriteName = "quality" + _heroinfo.advance_grade.ToString();
        // With no star sprites assigned, only the icon and frame are set.
        if (m_pStarList.Count <= 0)
            return;
        for (int i = 0; i < m_pStarList.Count;i++)
        {
            // Slots below star_count are shown. With star_count 2 and five sprites, the first two
            // show and the other three are hidden with the "star di" sprite.
            if (i < _heroinfo.star_count)
            {
                m_pStarList[i].gameObject.SetActive(true);
                m_pStarList[i].spriteName = "star mini";
            }
            else {
                m_pStarList[i].gameObject.SetActive(false);
                m_pStarList[i].spriteName = "star di";
            }
        }
    }
}
