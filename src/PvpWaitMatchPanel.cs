/*
 * Lays out the players of both PvP sides in the waiting-to-match panel. ChangeData takes the left
 * and right player lists from SecretCore's pvpPlayerInfo and clones one PvpWaitMatchItem per
 * player. Left players go under the top parent and right players under the bottom parent. Every
 * clone is kept in m_pMatchItemList so it can be destroyed when the items are rebuilt or the panel
 * is disabled.
 */
using game.module.battle;
using UnityEngine;
using System.Collections.Generic;

public class PvpWaitMatchPanel : MonoBehaviour
{
    public PvpWaitMatchItem m_pWaitItem;
    public UILabel m_pWaitNumber;
    public Transform m_pTopparent;
    public Transform m_pBottomparent;

    private List<BeanPvpPlayer> m_pLeftList = new List<BeanPvpPlayer>();
    private List<BeanPvpPlayer> m_pRightList = new List<BeanPvpPlayer>();
    private List<PvpWaitMatchItem> m_pMatchItemList = new List<PvpWaitMatchItem>();

    private void OnDisable()
    {
        ClearPlayerItem();
    }

    public void ChangeData()
    {
        m_pLeftList = Singleton<SecretCore>.Instance.pvpPlayerInfo.left_pvp_player;
        m_pRightList = Singleton<SecretCore>.Instance.pvpPlayerInfo.right_pvp_player;

        //创建物体

        CreatePlayerItem();
    }

    /// <summary>
    /// 创建玩家物体
    /// </summary>
    private void CreatePlayerItem()
    {
        //为空时屏蔽
        if ((m_pLeftList.Count <= 0)&& (m_pRightList.Count <= 0))
        {
            return;
        }

        //为空时屏蔽
        if (null == m_pWaitItem)
        {
            return;
        }

        // Clearing first makes a repeated ChangeData replace the items rather than stack
        // duplicates.
        ClearPlayerItem();

        for (int i = 0; i < m_pLeftList.Count; i++)
        {
            PvpWaitMatchItem tempitem = Instantiate(m_pWaitItem) as PvpWaitMatchItem;
            tempitem.transform.SetParent(m_pTopparent);
            tempitem.gameObject.SetActive(true);
            // SetParent keeps world transform by default, so scale and position are set afterwards
            // in local terms.
            tempitem.transform.localScale = Vector3.one;
            // Items sit 120 apart from -240, so the fifth player (i=4) lands at 240.
            tempitem.transform.localPosition = new Vector3(-240+i*120, 0, 0);
            tempitem.ChangeData(m_pLeftList[i]);
            m_pMatchItemList.Add(tempitem);
        }

        for (int i = 0; i < m_pRightList.Count; i++)
        {
            PvpWaitMatchItem tempitem = Instantiate(m_pWaitItem) as PvpWaitMatchItem;
            tempitem.transform.SetParent(m_pBottomparent);
            tempitem.gameObject.SetActive(true);
            tempitem.transform.localScale = Vector3.one;
            tempitem.transform.localPosition = new Vector3(-240 + i * 120, 0, 0);
            tempitem.ChangeData(m_pRightList[i]);
            m_pMatchItemList.Add(tempitem);
        }
    }

    private void ClearPlayerItem()
    {
        if (m_pMatchItemList.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < m_pMatchItemList.Count; i++)
        {
            Destroy(m_pMatchItemList[i].gameObject);
        }
        m_pMatchItemList.Clear();
    }
}
