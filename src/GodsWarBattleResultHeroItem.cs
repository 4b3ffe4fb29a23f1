/*
 * One hero slot on the battle result screen. ChangeData and RecordChangeData both store an
 * IOHeroSimpleInfo and run Init, which sets the icon, the level and the visible stars. The record
 * variant also hides the level and life objects. After that, the panel either marks the slot dead
 * or sets its life bar. Player_id holds the hero's template id, and the panel uses it as the key
 * when looking up remaining HP.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.question;
using game.module.battle;

public class GodsWarBattleResultHeroItem : MonoBehaviour
{

    public UISprite m_pHeadFrame;

    public UISprite m_pIcon;

    public UISprite m_pLife;

    public UILabel m_pLevel;

    public GameObject lifeobj;
    public GameObject lvobj;

    private IOHeroSimpleInfo m_pHeroinfo;

    public List<UISprite> m_pStarList = new List<UISprite>();

    public int Player_id
    {
        get;
        set;
    }

	public void ChangeData(IOHeroSimpleInfo info)
	{
        m_pHeroinfo = info;

        Init();
	}

    public void RecordChangeData(IOHeroSimpleInfo info)
    {
        m_pHeroinfo = info;

        Init();

        ResetRecordData();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        Player_id = m_pHeroinfo.template_id;
        // Template ids below 1000 take their icon from the head circle table, and 1000 or above
        // from the hero table. For example, 999 uses the first and 1000 the second.
        if (m_pHeroinfo.template_id < 1000)
        {
            m_pIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(m_pHeroinfo.template_id).iconName;
        }
        else
        {
            m_pIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(m_pHeroinfo.template_id).icon;
        }
        
        m_pLevel.text = m_pHeroinfo.level.ToString();
        for (int i = 0; i < m_pStarList.Count; i++)
        {
            // With five star sprites and a star_count of 3, the first three are shown and the last
            // two are hidden. SetActive is skipped when the state already matches.
            if (i < m_pHeroinfo.star_count)
            {
                m_pStarList[i].spriteName = "star mini";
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

    /// <summary>
    /// 会放ui数据
    /// </summary>
    private void ResetRecordData()
    {
        if (lvobj.activeSelf)
        {
            lvobj.SetActive(false);
        }

        if (lifeobj.activeSelf)
        {
            lifeobj.SetActive(false);
        }

    }

    /// <summary>
    /// 英雄死亡
    /// </summary>
    public void SetHeroDie()
    {
        for (int i = 0; i < m_pStarList.Count; i++)
        {
            // Stars, frame and icon all get the same (0, 1, 1) tint, and the life bar's x scale is
            // set to 0.
            m_pStarList[i].color = new Color(0f, 1f, 1f);
        }
        m_pHeadFrame.color = m_pIcon.color = new Color(0f, 1f, 1f);
        m_pLife.transform.localScale = new Vector3(0f, 1f, 1f);
    }

    /// <summary>
    /// 英雄血量
    /// </summary>
    /// <param name="curLife"></param>
    /// <param name="maxLife"></param>
    public void SetHeroLife(int curLife, int maxLife)
    {
        // Casting to float avoids integer division, so 300 of 1200 gives a bar at 0.25 width. A
        // maxLife of 0 produces an infinite or NaN scale.
        float l = (float)curLife / maxLife;
        m_pLife.transform.localScale = new Vector3(l, 1f, 1f);
    }
}
