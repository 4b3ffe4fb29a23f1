/*
 * Shows a popup comparing damage between two sides after a battle, with one row and one fill bar
 * per combatant. ChangeData takes its left and right lists from the end-of-battle push in
 * SecretCore. ChangeGodsWarData instead matches the heroes of the local player and the enemy
 * against CraftManager.hurtStat. Each entry point resets m_nMaxDamage, scans for the largest
 * damage and then builds rows, and that order matters because every bar is that row's damage
 * divided by the maximum. Rows are tracked in m_pDataList and destroyed before the next build.
 * Closing shrinks the panel with iTween and deactivates it once the base alpha tween ends.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;

/// @ingroup Canvas_UI
public class PvpInjuryDataPanel :SystemTipsBase
{
    /// <summary>
    /// Template cloned once per left-side row; clones are parented under m_pLeftParent.
    /// </summary>
    public PvpBattleDataitem m_pLeftItem;

    /// <summary>
    /// Template cloned once per right-side row; clones are parented under m_pRightParent.
    /// </summary>
    public PvpBattleDataitem m_pRightitem;

    /// <summary>
    /// Only the GodsWar build path links its rows to this scroll view through UIDragScrollView.
    /// </summary>
    public UIScrollView m_pLeftScrollview;

    public UIScrollView m_pRightScrollview;

    public Transform m_pLeftParent;

    public Transform m_pRightParent;

    public UIButton m_pClosebtn;

    /// <summary>
    /// Reset to zero at the start of ChangeData and ChangeGodsWarData before the battle's
    /// damage is scanned.
    /// </summary>
    private int m_nMaxDamage;

    /// <summary>
    /// ChangeData assigns these from pushPvpEnd, so they share those list objects rather than
    /// holding copies.
    /// </summary>
    private List<BeanPvpEndItem> m_pLeftList=new List<BeanPvpEndItem>();
    private List<BeanPvpEndItem> m_pRightList=new List<BeanPvpEndItem>();

    /// <summary>
    /// Holds every row created by either build path, so that ClearDamageDataItem can destroy them
    /// all before a rebuild.
    /// </summary>
    private List<PvpBattleDataitem> m_pDataList = new List<PvpBattleDataitem>();

    void OnEnable()
    {
        // Uses assignment rather than +=, so enabling the panel again replaces the click handler
        // instead of adding a second one.
        UIEventListener.Get(m_pClosebtn.gameObject).onClick = Close_OnClickHandler;
    }

    /// <summary>
    /// 变化数据
    /// </summary>
    public void ChangeData()
    {
        m_pLeftList = Singleton<SecretCore>.Instance.pushPvpEnd.left_list;
        m_pRightList = Singleton<SecretCore>.Instance.pushPvpEnd.right_list;
        m_nMaxDamage = 0;
        // The maximum must be known before rows are created, because each row's bar is its
        // damage_sum divided by this maximum.
        CheckMaxDamage();
        CreateDamageDataItem();
    }

    /// <summary>
    /// 变化数据
    /// </summary>
    public void ChangeGodsWarData()
    {
        m_nMaxDamage = 0;
        GetGodsWarMaxDamage();
        CreateGodsWarDamageItem();
    }

    private void Close_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }

        // The 0.25 duration is also used by the override's scale-down tween.
        CloseTween(1f, 1f, 0.25f, 0f);
    }

    private void GetGodsWarMaxDamage()
    {
        // Keys are compared with hero template_id in CreateGodsWarDamageItem and values are
        // damage. The maximum stays 0 if the map is empty or holds no positive value.
        foreach (KeyValuePair<int,int> kv in SingletonUnity<CraftManager>.Instance.hurtStat)
        {
            if (kv.Value>m_nMaxDamage)
            {
                m_nMaxDamage = kv.Value;
            }
        }
    }

    /// <summary>
    /// 检测最大伤害值
    /// </summary>
    private void CheckMaxDamage()
    {
        //左侧玩家
        for (int i = 0; i < m_pLeftList.Count; i++)
        {
            // Uses strict greater-than, so equal values leave the maximum unchanged. For example,
            // left 300 and 500 with right 200 gives a maximum of 500.
            if (m_pLeftList[i].damage_sum>m_nMaxDamage)
            {
                m_nMaxDamage = m_pLeftList[i].damage_sum;
            }
        }
        //右侧玩家
        for (int i = 0; i < m_pRightList.Count; i++)
        {
            if (m_pRightList[i].damage_sum > m_nMaxDamage)
            {
                m_nMaxDamage = m_pRightList[i].damage_sum;
            }
        }
    }

    /// <summary>
    /// 重置左侧滚动条
    /// </summary>
    private void ResetLeftScrollview()
    {
        // Resets the position, transform and clip offset together, so the rebuilt list shows from
        // its start.
        m_pLeftScrollview.ResetPosition();
        m_pLeftScrollview.transform.localPosition = Vector3.zero;
        m_pLeftScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }

    /// <summary>
    /// 重置右侧滚动条
    /// </summary>
    private void ResetRightScrollview()
    {
        m_pRightScrollview.ResetPosition();
        // The right view goes back to this fixed local position rather than to the origin used for
        // the left view.
        m_pRightScrollview.transform.localPosition = new Vector3(157, 122, 0);
        m_pRightScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }

    /// <summary>
    /// 创建数据
    /// </summary>
    private void CreateGodsWarDamageItem()
    {
        // Clears old rows first, so an early return below leaves the left side, or both sides,
        // empty.
        ClearDamageDataItem();

        BeanCraftMatchPlayer player = null;

        //获取客户端当前玩家伤害
        for (int j = 0; j < Singleton<SecretCore>.Instance.craftMatchInfo.match_player.Count; j++)
        {
            // The loop has no break, so if more than one entry matches, the last one is used.
            if (Singleton<SecretCore>.Instance.craftMatchInfo.match_player[j].player_id == NetData.mPlayerData.mID)
            {
                player = Singleton<SecretCore>.Instance.craftMatchInfo.match_player[j];
            }
        }

        // If the local player is missing, nothing is built and the grids and scroll views are not
        // reset.
        if (player==null)
        {
            return;
        }

        bool isSameHero = false;

        for (int i = 0; i < player.heros.Count; i++)
        {
            // Reset for each hero so the fallback zero row below only appears for heroes that have
            // no hurtStat entry.
            isSameHero = false;
            foreach (KeyValuePair<int,int> kv in SingletonUnity<CraftManager>.Instance.hurtStat)
            {
                if (player.heros[i].template_id==kv.Key)
                {
                    PvpBattleDataitem pItem = Instantiate(m_pLeftItem) as PvpBattleDataitem;
                    pItem.transform.SetParent(m_pLeftParent);
                    pItem.gameObject.SetActive(true);
                    pItem.transform.localScale = Vector3.one;
                    //根据数量上下徘徊
                    pItem.transform.localPosition = new Vector3(0, i * 120, 0);
                    pItem.GetComponent<UIDragScrollView>().scrollView = m_pLeftScrollview;
                    // The bar is a fraction of the battle maximum. For example, 250 damage against
                    // a maximum of 1000 gives 0.25.
                    pItem.m_pSlide.value = (float) kv.Value/(float) m_nMaxDamage;
                    pItem.ChangeData(player.heros[i], kv.Value);

                    m_pDataList.Add(pItem);
                    //有该英雄则为真
                    isSameHero = true;
                }
            }

            // A hero with no damage record still gets a row with an empty bar, so every hero in
            // the roster is listed.
            if (!isSameHero)
            {
                PvpBattleDataitem pItem = Instantiate(m_pLeftItem) as PvpBattleDataitem;
                pItem.transform.SetParent(m_pLeftParent);
                pItem.gameObject.SetActive(true);
                pItem.transform.localScale = Vector3.one;
                //根据数量上下徘徊
                pItem.transform.localPosition = new Vector3(0, i * 120, 0);
                pItem.GetComponent<UIDragScrollView>().scrollView = m_pLeftScrollview;
                pItem.m_pSlide.value =0;
                pItem.ChangeData(player.heros[i], 0);
                m_pDataList.Add(pItem);
            }
        }

        // Cleared so that the enemy lookup below cannot fall back on the local player's entry.
        player = null;

        //获取敌人伤害
        for (int j = 0; j < Singleton<SecretCore>.Instance.craftMatchInfo.match_player.Count; j++)
        {
            // The enemy is found by CraftManager.EnemyPlayerId in the same match_player list.
            if (Singleton<SecretCore>.Instance.craftMatchInfo.match_player[j].player_id == SingletonUnity<CraftManager>.Instance.EnemyPlayerId)
            {
                player = Singleton<SecretCore>.Instance.craftMatchInfo.match_player[j];
            }
        }

        // If the enemy is missing, the left rows stay in place but the grid reposition and scroll
        // reset below are skipped.
        if (player == null)
        {
            return;
        }

        for (int i = 0; i < player.heros.Count; i++)
        {
            isSameHero = false;
            foreach (KeyValuePair<int, int> kv in SingletonUnity<CraftManager>.Instance.hurtStat)
            {
                if (player.heros[i].template_id == kv.Key)
                {
                    PvpBattleDataitem pItem = Instantiate(m_pRightitem) as PvpBattleDataitem;
                    pItem.transform.SetParent(m_pRightParent);
                    pItem.gameObject.SetActive(true);
                    pItem.transform.localScale = Vector3.one;
                    //根据数量上下徘徊
                    pItem.transform.localPosition = new Vector3(0, i * 120, 0);
                    pItem.GetComponent<UIDragScrollView>().scrollView = m_pRightScrollview;
                    pItem.m_pSlide.value = (float)kv.Value / (float)m_nMaxDamage;
                    pItem.ChangeData(player.heros[i], kv.Value);

                    m_pDataList.Add(pItem);
                    //有该英雄则为真
                    isSameHero = true;
                }
            }

            if (!isSameHero)
            {
                PvpBattleDataitem pItem = Instantiate(m_pRightitem) as PvpBattleDataitem;
                pItem.transform.SetParent(m_pRightParent);
                pItem.gameObject.SetActive(true);
                pItem.transform.localScale = Vector3.one;
                //根据数量上下徘徊
                pItem.transform.localPosition = new Vector3(0, i * 120, 0);
                pItem.GetComponent<UIDragScrollView>().scrollView = m_pRightScrollview;
                pItem.m_pSlide.value = 0;
                pItem.ChangeData(player.heros[i], 0);
                m_pDataList.Add(pItem);
            }
        }


        // Repositioning runs only after both sides are populated, and the scroll views are reset
        // afterwards so the resets see the final layout.
        m_pLeftParent.GetComponent<UIGrid>().Reposition();
        m_pRightParent.GetComponent<UIGrid>().Reposition();

        ResetLeftScrollview();
        ResetRightScrollview();
    }

    /// <summary>
    /// 创建数据
    /// </summary>
    private void CreateDamageDataItem()
    {
        // Returns before ClearDamageDataItem, so rows from a previous build stay on screen when
        // both lists are empty.
        if (m_pLeftList.Count<=0 && m_pRightList.Count<=0)
        {
            return;
        }

        ClearDamageDataItem();

        //左侧玩家
        for (int i = 0; i < m_pLeftList.Count; i++)
        {
            PvpBattleDataitem pItem = Instantiate(m_pLeftItem) as PvpBattleDataitem;
            pItem.transform.SetParent(m_pLeftParent);
            pItem.gameObject.SetActive(true);
            pItem.transform.localScale = Vector3.one;
            //根据数量上下徘徊
            pItem.transform.localPosition = new Vector3(0,i*120,0);

            // For example, a damage_sum of 300 with a maximum of 500 fills the bar to 0.6.
            pItem.m_pSlide.value = (float) m_pLeftList[i].damage_sum/(float) m_nMaxDamage;

            // Pairs the player record stored under this entry's player_id with the end-of-battle
            // entry for the row.
            PvpPlayerBean pvpPlayer = Singleton<PvpDataManager>.Instance.pvpPlayerMap[m_pLeftList[i].player_id];

            pItem.ChangeData(pvpPlayer,m_pLeftList[i]);

            m_pDataList.Add(pItem);
        }

        //右侧玩家
        for (int j = 0; j < m_pRightList.Count; j++)
        {
            PvpBattleDataitem pItem = Instantiate(m_pRightitem) as PvpBattleDataitem;
            pItem.transform.SetParent(m_pRightParent);
            pItem.gameObject.SetActive(true);
            pItem.transform.localScale = Vector3.one;
            //根据数量上下徘徊
            pItem.transform.localPosition = new Vector3(0, j*120, 0);

            pItem.m_pSlide.value = (float)m_pRightList[j].damage_sum / (float)m_nMaxDamage;

            PvpPlayerBean pvpPlayer = Singleton<PvpDataManager>.Instance.pvpPlayerMap[m_pRightList[j].player_id];

            pItem.ChangeData(pvpPlayer, m_pRightList[j]);

            m_pDataList.Add(pItem);
        }
    }

    private void ClearDamageDataItem()
    {
        if (m_pDataList.Count<=0)
        {
            return;
        }

        for (int i = 0; i < m_pDataList.Count; i++)
        {
            // Destroys the whole GameObject, not just the component, so each row's children go
            // with it.
            Destroy(m_pDataList[i].gameObject);
        }

        // Emptied after destroying so the next build starts tracking from zero.
        m_pDataList.Clear();
    }

    public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.CloseTween(from, to, duration, delay);
        // Starting from full scale means the shrink to zero, with easeInBack, runs the same way
        // every time.
        gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true,
            "time", duration,
            "easetype", iTween.EaseType.easeInBack,
            "oncompletetarget", gameObject));
    }

    public override void OpenTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.OpenTween(from, to, duration, delay);
        // Starts at zero and grows to full size with an easeOutBack overshoot, over the same
        // duration passed to the base tween.
        gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "islocal", true,
            "time", duration,
            "easetype", iTween.EaseType.easeOutBack,
            "oncompletetarget", gameObject));
    }

    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();
        // The panel is deactivated only after the base completion handler runs.
        gameObject.SetActive(false);
    }
}
