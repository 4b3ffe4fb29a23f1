/*
 * Fills one damage row in one of two ways. One takes a PvP player and their end-of-battle totals;
 * the other takes a hero's info with a given damage value. Only the hero overload takes the name
 * from the hero table and shows stars.
 */
using UnityEngine;
using System.Collections.Generic;
public class PvpBattleDataitem : MonoBehaviour
{
    public UISprite m_pIcon;
    public UISprite m_pHeadFrame;
    public UILabel m_pDamage;
    public UILabel m_pPlayerName;
    public UISlider m_pSlide;
    public GameObject m_pStar;
    public List<UISprite> m_pStarList = new List<UISprite>();
    private HeroModel heromodel;

    public void ChangeData(PvpPlayerBean pvpplayer, game.module.battle.BeanPvpEndItem enditem)
    {
         m_pDamage.text = enditem.damage_sum.ToString();
         m_pPlayerName.text = pvpplayer.name;
         // Ids below 1000 take their icon from the BaseHeadCircle table; others take it from the
         // hero table.
         if (pvpplayer.hero_info.mProtoId<1000)
         {
             m_pIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(pvpplayer.hero_info.mProtoId).iconName;
         }
         else
         {
             m_pIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(pvpplayer.hero_info.mProtoId).icon;
         }
         // The frame sprite is "quality" plus the quality number, so quality 3 gives "quality3".
         m_pHeadFrame.spriteName = "quality" + pvpplayer.hero_info.mQuality.ToString();
    }

    public void ChangeData(game.module.question.IOHeroSimpleInfo info, int _nDamage)
    {
        m_pDamage.text = _nDamage.ToString();
        heromodel = CTable<int, HeroModel, HeroList>.Find(info.template_id);
        m_pPlayerName.text = Locallanguage.Get(heromodel.name_id);
        if (info.template_id < 1000)
        {
            m_pIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(info.template_id).iconName;
        }
        else
        {
            m_pIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(info.template_id).icon;
        }
        // Here the frame follows advance_grade rather than a quality field.
        m_pHeadFrame.spriteName = "quality" + info.advance_grade.ToString();
        if (!m_pStar.activeSelf)
        {
            m_pStar.SetActive(true);
        }
        // Shows the first star_count stars and hides the rest, calling SetActive only when the
        // state actually changes; with star_count 2 and five sprites, two are shown.
        for (int i = 0; i < m_pStarList.Count; i++)
        {
            if (i < info.star_count)
            {
                if (!m_pStarList[i].gameObject.activeSelf)
                {
                    m_pStarList[i].gameObject.SetActive(true);
                }
            }
            else
            {
                if (m_pStarList[i].gameObject.activeSelf)
                {
                    m_pStarList[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
