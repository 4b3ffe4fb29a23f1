/*
 * Fills one player slot in the PvP waiting-to-match panel from a BeanPvpPlayer: id, name, icon and
 * quality frame, and lets the panel tint the icon.
 */
using game.module.battle;
using UnityEngine;

public class PvpWaitMatchItem : MonoBehaviour
{
    public UILabel m_pPlayerName;
    public UISprite m_pHeadFrame;
    public UISprite m_pIcon;

    public int Player_id { get; set; }

    public void ChangeData(BeanPvpPlayer pvpplayer)
    {
        Player_id = pvpplayer.id;
        m_pPlayerName.text = pvpplayer.name;
        // Template ids below 1000 take the icon from the head-circle table and others from the
        // hero table.
        if (pvpplayer.hero.template_id < 1000)
        {
            m_pIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(pvpplayer.hero.template_id).iconName;
        }
        else
        {
            m_pIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(pvpplayer.hero.template_id).icon;
        }
        // For example, advance_grade 3 gives the sprite "quality3".
        m_pHeadFrame.spriteName = "quality"+pvpplayer.hero.advance_grade;
        SetWaitItemState(true);
    }

    /// <summary>
    /// true tints the icon with (0,1,1), false restores white.
    /// </summary>
    public void SetWaitItemState(bool isGray)
    {
        if (isGray)
        {
            m_pIcon.color = new Color(0, 1, 1);
        }
        else
        {
            m_pIcon.color = Color.white;
        }
    }

}
