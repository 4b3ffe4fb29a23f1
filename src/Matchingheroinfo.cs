/*
 * Fills one player slot of a PVP matching view: a name, a colored status line built from localized
 * text, a state icon, and for a hero its portrait, quality frame, level and star row. ChangeData
 * puts the slot into its waiting look with the mask on. ChangeEnemyData and ChangeDataMySelfTest
 * hide the mask and both panels, then show whichever one the state code picks. ChangeIconData
 * fills the portrait and hands on to Init for the level and stars. The bracketed hex prefixes are
 * NGUI color tags inside the label text.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;

public class Matchingheroinfo : MonoBehaviour
{
    public GameObject m_pIconShow;
    public GameObject m_pStateShow;
    public SelectHeroInfo m_pSelectHero;
    public UILabel m_pName;
    public UILabel m_pState;
    public UISprite m_pStateIconFrame;
    public UISprite m_pStateIcon;
    public GameObject mask;

    /// <summary>
    /// Resets the slot to its placeholder: icon panel hidden, state panel and mask shown, and the
    /// same waiting text in the name label and, in red, in the state label.
    /// </summary>
    public void ChangeData()
    {
        if (null != m_pIconShow)
        {
            m_pIconShow.gameObject.SetActive(false);
        }
        m_pStateShow.gameObject.SetActive(true);

        m_pStateIcon.spriteName = "Pvpsur";
        mask.SetActive(true);
        m_pName.text = "等待玩家加入..";
        m_pState.text = "[FF0000]等待玩家加入..";

    }


    /// <summary>
    /// Everything is hidden first so only the panel picked by the state code stays visible. State 1
    /// gives the red "Pvpsur" line and state 2 the cyan "Pvpadd" line. State 3 sets the "Pvpok"
    /// icon and green text without showing the state panel again. Any other code leaves both panels
    /// hidden and only updates the name.
    /// </summary>
    public void ChangeEnemyData(string name, int state)
    {
        if (mask.activeSelf)
        {
            mask.gameObject.SetActive(false);
        }
        if (null != m_pIconShow)
        {
            m_pIconShow.gameObject.SetActive(false);
        }

        if (null != m_pStateShow)
        {
            m_pStateShow.gameObject.SetActive(false);
        }
        switch (state)
        {
            case 1:
                m_pStateShow.gameObject.SetActive(true);
                m_pStateIcon.spriteName = "Pvpsur";
                m_pState.text = "[FF0000]" + Locallanguage.Get("sy_pvp_012");
                break;
            case 2:
                m_pStateShow.gameObject.SetActive(true);
                m_pStateIcon.spriteName = "Pvpadd";
                m_pState.text = "[3FF3FE]" + Locallanguage.Get("sy_pvp_013");
                break;
            case 3:

                m_pStateIcon.spriteName = "Pvpok";
                m_pState.text = "[00EE00]" + Locallanguage.Get("sy_pvp_014");
                break;
        }


        m_pName.text = "[b]" + name + "[/b]";
    }

    /// <summary>
    /// Only the status text changes here. Codes 1 and 11 share one cyan message, codes 2 and 12
    /// share the green message also used for state 3. Code 20, and any other code, leaves the label
    /// as it was.
    /// </summary>
    public void ChangePvpState(int type)
    {
        switch (type)
        {
            case 1:
            case 11:
                m_pState.text = "[3FF3FE]" + Locallanguage.Get("sy_pvp_047");
                break;
            case 2:
            case 12:
                m_pState.text = "[00EE00]" + Locallanguage.Get("sy_pvp_014");
                break;
            case 20:
                break;
        }
    }

    /// <summary>
    /// Template ids below 1000 are looked up in the head-circle table, larger ones in the hero
    /// table. The quality frame name is "quality" plus the advance grade, so grade 3 gives
    /// "quality3".
    /// </summary>
    public void ChangeIconData(IOHeroSimpleInfo heroinfo)
    {
        if (heroinfo.template_id < 1000)
        {
            m_pSelectHero.Spr_HeroIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(heroinfo.template_id).iconName;
        }
        else
        {
            m_pSelectHero.Spr_HeroIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(heroinfo.template_id).icon;
        }
        m_pSelectHero.Spr_HeroQuality.spriteName = "quality" + heroinfo.advance_grade;
        Init(heroinfo);
    }

    private void Init(IOHeroSimpleInfo heroinfo)
    {
        List<UISprite> spr = new List<UISprite>();
        spr.Add(m_pSelectHero.Spr_Star1);
        spr.Add(m_pSelectHero.Spr_Star2);
        spr.Add(m_pSelectHero.Spr_Star3);
        spr.Add(m_pSelectHero.Spr_Star4);
        spr.Add(m_pSelectHero.Spr_Star5);
        m_pSelectHero.Lbl_Level.text = heroinfo.level.ToString();
        m_pSelectHero.bar.gameObject.SetActive(false);


        // With star_count 3, stars 1 to 3 are shown and moved under the grid, and stars 4 and 5
        // are hidden. A count of 0 or less hides all five; 5 or more shows all five.
        for (int i = 0; i < 5; i++)
        {
            if (i < heroinfo.star_count)
            {
                spr[i].gameObject.SetActive(true);
                spr[i].transform.parent = m_pSelectHero.grid.transform;
            }
            else
            {
                spr[i].gameObject.SetActive(false);
            }
        }
        m_pSelectHero.grid.Reposition();
    }

    /// <summary>
    /// Follows the same flow as ChangeEnemyData, except that state 3 shows the icon panel with the
    /// green text instead of setting the state icon sprite.
    /// </summary>
    public void ChangeDataMySelfTest(string name, int state)
    {
        if (mask.activeSelf)
        {
            mask.gameObject.SetActive(false);
        }
        if (null != m_pIconShow)
        {
            m_pIconShow.gameObject.SetActive(false);
        }

        if (null != m_pStateShow)
        {
            m_pStateShow.gameObject.SetActive(false);
        }

        switch (state)
        {
            case 1:
                m_pStateShow.gameObject.SetActive(true);
                m_pStateIcon.spriteName = "Pvpsur";
                m_pState.text = "[FF0000]" + Locallanguage.Get("sy_pvp_012");
                break;
            case 2:
                m_pStateShow.gameObject.SetActive(true);
                m_pStateIcon.spriteName = "Pvpadd";
                m_pState.text = "[3FF3FE]" + Locallanguage.Get("sy_pvp_013");
                break;
            case 3:
                m_pIconShow.gameObject.SetActive(true);
                m_pState.text = "[00EE00]" + Locallanguage.Get("sy_pvp_014");
                break;
        }
        m_pName.text = "[b]" + name + "[/b]";
    }
}
