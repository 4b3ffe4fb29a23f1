/*
 * PvP battle result panel. On enable it reads the end-of-battle push from SecretCore, shows the
 * win or loss and each side's total kills, and builds one ranked row per player on each side. Rows
 * are sorted by kills and then damage, both descending. They are kept in two lists so
 * ClearPvpPlayerInfo can destroy them before a rebuild and when the panel is disabled. The data
 * button opens the injury panel and the next button returns to the lobby; open and close add an
 * iTween scale on top of the base tweens.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class PvpBattleResultPanel : SystemTipsBase
{
    public UILabel m_pLeftKillTotal;
    public UILabel m_pRightKillTotal;
    public UIButton m_pBtn_Data;
    public UIButton m_pBtn_Next;
    public Transform m_pLeftParent;
    public Transform m_pRightParent;
    public UISprite m_pWinOrLoserSprite;
    public PvpBattleResultItem m_pPvpBattleResultItem;
    public PvpInjuryDataPanel m_pPvpInjuryDataPanel;
    private game.module.battle.PushPvpEnd m_pPushPvpEnd;
    /// <summary>
    /// Rows created by CreatePvpPlayerInfo, kept so they can be destroyed later.
    /// </summary>
    private List<PvpBattleResultItem> m_pLeftList = new List<PvpBattleResultItem>();
    private List<PvpBattleResultItem> m_pRightList = new List<PvpBattleResultItem>();

    void OnEnable()
    {
        UIEventListener.Get(m_pBtn_Data.gameObject).onClick = BtnData_OnClickHandler;
        UIEventListener.Get(m_pBtn_Next.gameObject).onClick = BtnNext_OnClickHandler;
        ChangeData();
    }
    private void OnDisable()
    {
        ClearPvpPlayerInfo();
    }
    public void ChangeData()
    {
        // The push is read again on every enable, so the panel shows whatever SecretCore holds at
        // that moment.
        m_pPushPvpEnd = Singleton<SecretCore>.Instance.pushPvpEnd;
        Init();
        CreatePvpPlayerInfo();
    }

    private void Init()
    {
        // Without a push, the header is left as it was.
        if (m_pPushPvpEnd == null)
        {
            return;
        }
        m_pWinOrLoserSprite.spriteName = m_pPushPvpEnd.is_win ? "win_en" : "lose_en";
        // Index 0 holds the left side's kill total and index 1 the right side's.
        m_pLeftKillTotal.text = m_pPushPvpEnd.kill_num[0].ToString();
        m_pRightKillTotal.text = m_pPushPvpEnd.kill_num[1].ToString();
    }

    private void CreatePvpPlayerInfo()
    {
        if (Singleton<SecretCore>.Instance.pvpPlayerInfo == null)
        {
            return;
        }
        // Old rows are removed first so repeated calls don't stack new rows on old ones.
        ClearPvpPlayerInfo();
        // Sorts the push lists in place, descending by kill_num with ties broken by damage_sum
        // descending. A player with 5 kills comes before one with 3, and at equal kills 800 damage
        // comes before 500.
        m_pPushPvpEnd.left_list.Sort(delegate(game.module.battle.BeanPvpEndItem go1, game.module.battle.BeanPvpEndItem go2)
        {
            int compare = go2.kill_num.CompareTo(go1.kill_num);
            if (compare == 0)
            {
                compare = go2.damage_sum.CompareTo(go1.damage_sum);
            }
            return compare;
        });
        m_pPushPvpEnd.right_list.Sort(delegate(game.module.battle.BeanPvpEndItem go1, game.module.battle.BeanPvpEndItem go2)
        {
            int compare = go2.kill_num.CompareTo(go1.kill_num);
            if (compare == 0)
            {
                compare = go2.damage_sum.CompareTo(go1.damage_sum);
            }
            return compare;
        });

        for (int i = 0; i < m_pPushPvpEnd.left_list.Count; i++)
        {
            PvpBattleResultItem itemleft = Instantiate(m_pPvpBattleResultItem) as PvpBattleResultItem;
            itemleft.transform.SetParent(m_pLeftParent);
            itemleft.gameObject.SetActive(true);
            itemleft.transform.localScale = Vector3.one;
            // Rows are 120 units apart, and every odd row hides its background sprite, so
            // backgrounds alternate.
            itemleft.transform.localPosition = new Vector3(0, -i * 120, 0);
            if (i % 2 != 0)
            {
                itemleft.m_pSpr_di.gameObject.SetActive(false);
            }
            int playerid = m_pPushPvpEnd.left_list[i].player_id;
            // The rank sprite is named by the 1-based position after sorting, so the top row gets
            // "1".
            itemleft.m_pRank.spriteName = (i+1).ToString();
            // Each row's player is looked up by player_id in PvpDataManager's map.
            PvpPlayerBean pvpplayer = Singleton<PvpDataManager>.Instance.pvpPlayerMap[playerid];
            itemleft.ChangeData(m_pPushPvpEnd.left_list[i], pvpplayer);
            m_pLeftList.Add(itemleft);
        }

        for (int i = 0; i < m_pPushPvpEnd.right_list.Count; i++)
        {
            PvpBattleResultItem itemRight = Instantiate(m_pPvpBattleResultItem) as PvpBattleResultItem;
            itemRight.transform.SetParent(m_pRightParent);
            itemRight.gameObject.SetActive(true);
            itemRight.transform.localScale = Vector3.one;
            itemRight.transform.localPosition = new Vector3(0, -i * 120, 0);
            if (i % 2 != 0)
            {
                itemRight.m_pSpr_di.gameObject.SetActive(false);
            }
            itemRight.m_pRank.spriteName = (i+1).ToString();
            int playerid = m_pPushPvpEnd.right_list[i].player_id;
            PvpPlayerBean pvpplayer = Singleton<PvpDataManager>.Instance.pvpPlayerMap[playerid];
            itemRight.ChangeData(m_pPushPvpEnd.right_list[i], pvpplayer);
            m_pRightList.Add(itemRight);
        }
    }

    private void ClearPvpPlayerInfo()
    {
        // Nothing to do when both lists are empty.
        if (m_pLeftList.Count <= 0 && m_pRightList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < m_pLeftList.Count; i++)
        {
            Destroy(m_pLeftList[i].gameObject);
        }
        m_pLeftList.Clear();
        for (int i = 0; i < m_pRightList.Count; i++)
        {
            Destroy(m_pRightList[i].gameObject);
        }
        m_pRightList.Clear();
    }

    private void BtnData_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        // Without an injury panel assigned, the button does nothing.
        if (null == m_pPvpInjuryDataPanel)
        {
            return;
        }
        m_pPvpInjuryDataPanel.gameObject.SetActive(true);
        // Opens the injury panel with a from 0, to 1, 0.25 second tween, then fills it.
        m_pPvpInjuryDataPanel.OpenTween(0, 1, 0.25f);
        m_pPvpInjuryDataPanel.ChangeData();
    }
    public void BtnNext_OnClickHandler(GameObject target)
    {
        // Goes to the lobby and then lets Unity unload assets that are no longer referenced.
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        Resources.UnloadUnusedAssets();
    }
    //关闭动画效果
    public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        // After the base tween, shrinks the panel from full size to zero with an easeInBack curve
        // over the same duration.
        base.CloseTween(from, to, duration, delay);
        gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject));
    }
    //打开动画效果
    public override void OpenTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        // Starts from zero scale and grows to full size with easeOutBack.
        base.OpenTween(from, to, duration, delay);
        gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject));
    }

    /// <summary>
    /// 透明化Tween动画完成处理
    /// </summary>
    protected override void OnEndTweenAlphaCompleteHandler()
    {
        // After the base handling the panel is deactivated, which also runs OnDisable and destroys
        // the rows.
        base.OnEndTweenAlphaCompleteHandler();
        gameObject.SetActive(false);
    }
}
