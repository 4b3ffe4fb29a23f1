/*
 * Fills one hero slot in a hero-choosing panel, showing it as an owned hero with stars, an enemy
 * hero without stars or clicks, or an empty slot. Each fill method sets the icon, frame, name and
 * the HasHero flag, and toggles child objects only when their state differs. The slot's collider
 * is turned off by ChangeEnemyData and back on only by ShowCanSelect, so the order of calls
 * decides whether the slot can be clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class GodsWarChoseHeroItem : MonoBehaviour {
    public UISprite m_pHeadFrame;
    public UISprite m_pIcon;
    public List<UISprite> m_pStarList = new List<UISprite>();
    public UILabel m_pLevel;
    public UILabel m_pName;
    public GameObject m_pStar;
    public GameObject m_pNoHero;
    public GameObject m_pLevelObj;
    public UISprite m_pSelect;
    public UISprite m_pMask;
    public TweenScale m_pTweenScale;
    public UISprite m_pLock;
    public UISprite m_pWarmframe;

    //当前人物的信息
    public SelectHeroInfo m_pSelectHeroInfo { get; set; }
    //当前是否拥有人物
    public bool HasHero { get; set; }
    //当前玩家拥有的人物的ID
    public int heroid { get; set; }
    //当前位置
    public int pos { get; set; }

    /// <summary>
    /// Ids below 1000 take their icon from the head-circle table and other ids from the hero table,
    /// but the name comes from the hero table in both cases. The level text is fixed at "60".
    /// </summary>
    public void ChangeData(HeroCore _herocore)
    {
        heroid = _herocore.mProtoId;
        if (heroid < 1000)
        {
            m_pIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(heroid).iconName;
        }
        else
        {
            m_pIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(heroid).icon;
        }
        m_pHeadFrame.spriteName = "quality10";
        if (m_pNoHero.activeSelf)
            m_pNoHero.SetActive(false);
        if (!m_pStar.activeSelf)
            m_pStar.SetActive(true);
        if (!m_pHeadFrame.gameObject.activeSelf)
            m_pHeadFrame.gameObject.SetActive(true);
        // Shows the first mStar star sprites and hides the rest. With mStar 3 and five sprites,
        // indices 0 to 2 show and 3 to 4 hide; an mStar of zero or less hides them all.
        for (int i = 0; i < m_pStarList.Count; ++i)
        {
            if (i < _herocore.mStar)
            {
                m_pStarList[i].spriteName = "star mini";
                if (!m_pStarList[i].gameObject.activeSelf)
                    m_pStarList[i].gameObject.SetActive(true);
            }
            else
            {
                if (m_pStarList[i].gameObject.activeSelf)
                    m_pStarList[i].gameObject.SetActive(false);
            }
        }
        HeroModel _temp = CTable<int, HeroModel, HeroList>.Find(heroid);
        m_pName.text = Locallanguage.Get(_temp.name_id);
        HasHero = true;
        m_pLevel.text = "60";
    }

    public void ChangeEnemyData(int id)
    {
        heroid = id;
        if (id < 1000)
        {
            m_pIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(id).iconName;
        }
        else
        {
            m_pIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(id).icon;
        }
        m_pHeadFrame.spriteName = "quality10";
        if (m_pNoHero.activeSelf)
            m_pNoHero.SetActive(false);
        // Enemy slots hide the whole star row rather than setting a star count.
        if (m_pStar.activeSelf)
            m_pStar.SetActive(false);
        if (!m_pHeadFrame.gameObject.activeSelf)
            m_pHeadFrame.gameObject.SetActive(true);
        HeroModel _temp = CTable<int, HeroModel, HeroList>.Find(id);
        m_pName.text = Locallanguage.Get(_temp.name_id);
        HasHero = true;
        this.collider.enabled = false;
        m_pLevel.text = "60";
    }

    /// <summary>
    /// Resets the slot to empty and clickable and hides the mask, while heroid and the icon keep
    /// their last values.
    /// </summary>
    public void ShowCanSelect()
    {
        HasHero = false;
        m_pMask.gameObject.SetActive(false);
        if (!m_pNoHero.activeSelf)
            m_pNoHero.SetActive(true);
        if (m_pStar.activeSelf)
            m_pStar.SetActive(false);
        if (m_pHeadFrame.gameObject.activeSelf)
            m_pHeadFrame.gameObject.SetActive(false);
        m_pName.text = Locallanguage.Get("sy_godswar_013");
        this.collider.enabled = true;
    }
}
