/*
 * Fills one leaderboard row from a rank item: avatar and frame, name, level, today's count, score,
 * a rank badge, and a horizontal line of often-used hero items. ChangeData stores the item, and
 * SetRankinfo does all the drawing from it.
 */
using UnityEngine;
using game.module.battle;

public class PvpHeroRankInfo:MonoBehaviour
{
    public UILabel m_pHeroname;
    public UILabel m_pHeroLevel;
    public UILabel m_pHeroWin;
    public UILabel m_pHeroIntegral;
    public UILabel m_pHeroLab_Rank;
    public UISprite m_pHeroSpr_Rank;
    public UISprite m_pHeroIcon;
    public UISprite m_pHeroIconFrame;
    public UISprite m_pSpr_di;
    public PvpOftenUseHeroItem useheroitem;
    public Transform m_pUseparent;
    public int m_nRank;
    private BeanPvpRankItem m_pPvpRankItem;
    void OnEnable()
    {
    }

    void OnDisable()
    {


    }

    public void ChangeData(BeanPvpRankItem rankitem)
    {
        m_pPvpRankItem = rankitem;
        SetRankinfo();
    }

    private void SetRankinfo()
    {
        if (m_pPvpRankItem == null)
        {
            return;
        }

        // Ranks outside 1 to 1000 leave the row as it was.
        if (m_pPvpRankItem.rank <= 0 || m_pPvpRankItem.rank > 1000)
        {
            return;
        }

        // Icon ids below 1000 use the head-circle table, others the hero table, each with a "C"
        // prefix.
        if (m_pPvpRankItem.head_icon < 1000)
        {
            m_pHeroIcon.spriteName = "C" + CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(m_pPvpRankItem.head_icon).iconName;
        }
        else
        {
            m_pHeroIcon.spriteName = "C" + CTable<int, HeroModel, HeroList>.Find(m_pPvpRankItem.head_icon).icon;
        }
        m_pHeroIconFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(m_pPvpRankItem.head_frame).icon_name;
        m_pHeroname.text = m_pPvpRankItem.name;
        m_pHeroLevel.text = m_pPvpRankItem.level.ToString();
        m_pHeroWin.text = m_pPvpRankItem.today_count.ToString();
        m_pHeroIntegral.text = m_pPvpRankItem.score.ToString();

        // Both rank displays are hidden first so only one shows. Ranks 1 to 3 use a sprite named
        // after the rank; any other rank shows its number on the label, so rank 42 shows "42".
        m_pHeroSpr_Rank.gameObject.SetActive(false);
        m_pHeroLab_Rank.gameObject.SetActive(false);
        switch (m_pPvpRankItem.rank)
        {
            case 1:
                if (!m_pHeroSpr_Rank.gameObject.activeSelf)
                {
                    m_pHeroSpr_Rank.gameObject.SetActive(true);
                }
                m_pHeroSpr_Rank.spriteName = "1";

                break;
            case 2:
                if (!m_pHeroSpr_Rank.gameObject.activeSelf)
                {
                    m_pHeroSpr_Rank.gameObject.SetActive(true);
                }
                m_pHeroSpr_Rank.spriteName = "2";
                break;
            case 3:
                if (!m_pHeroSpr_Rank.gameObject.activeSelf)
                {
                    m_pHeroSpr_Rank.gameObject.SetActive(true);
                }
                m_pHeroSpr_Rank.spriteName = "3";
                break;
            default:
                m_pHeroLab_Rank.gameObject.SetActive(true);
                m_pHeroLab_Rank.text = m_pPvpRankItem.rank.ToString();
                break;
        }

        // Without a prefab the hero line is skipped. Each copy sits 130 units right of the one
        // before, so the third hero is at x = 260. Each call adds new copies under m_pUseparent.
        if (null == useheroitem)
        {
            return;
        }
        for (int i = 0; i < m_pPvpRankItem.hero_info.Count; i++)
        {
            PvpOftenUseHeroItem go = Instantiate(useheroitem) as PvpOftenUseHeroItem;
            go.transform.SetParent(m_pUseparent);
            go.gameObject.SetActive(true);
            go.transform.localPosition = new Vector3(i * 130, 0f, 0f);
            go.transform.localScale = Vector3.one;
            go.ChangeData(m_pPvpRankItem.hero_info[i]);
        }
    }
}
