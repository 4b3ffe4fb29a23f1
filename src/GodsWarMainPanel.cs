/*
 * Drives the gods' war screen from server answers and the match state shared in SecretCore.
 * Enabling hooks the buttons and listens for the begin-match and record answers; disabling drops
 * those listeners. Each frame shows the elapsed seek time. Clicks only send requests, and the
 * screen changes when the answer comes: a begin-match answer sets the shared state and shows the
 * seeking view, and a record answer opens the popup. CraftCancelMatch is called from elsewhere
 * when seeking stops.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;

/// <summary>
/// The gods' war (众神之战) main screen, opened with the server's view (ChangeData): this week's free
/// heroes, and the buttons to start and cancel a match, see the records and the ranking, and leave.
/// While a match is sought the elapsed time runs (SecretCore.m_fCurTime, counted by GameManager).
/// </summary>
public class GodsWarMainPanel : BasePanelScript
{
    public UIButton m_pBtnMatch;
    public UIButton m_pBtnCancelMatch;
    public UIButton m_pBtnRecord;
    public UIButton m_pBtnRank;
    public GameObject m_pBtnClose;
    /// <summary>
    /// Shown while a match is sought, with the elapsed time.
    /// </summary>
    public GameObject m_pMatching;
    public UILabel m_pMatchTime;
    /// <summary>
    /// This week's free heroes' heads are laid out here.
    /// </summary>
    public UIGrid m_pFreeHeroGrid;

    /// <summary>
    /// A copy of the server's ids, so later changes to this list do not touch the message's array.
    /// </summary>
    private List<int> _freeHeroList = new List<int>();
    /// <summary>
    /// The heads made by the last ShowFreeHeroes, kept so the next call can destroy them.
    /// </summary>
    private List<GameObject> _freeHeroHeads = new List<GameObject>();
    private GodsWarRecordPanel _recordPanel;

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        if (m_pBtnMatch != null) UIEventListener.Get(m_pBtnMatch.gameObject).onClick = Match_OnClickHandler;
        if (m_pBtnCancelMatch != null) UIEventListener.Get(m_pBtnCancelMatch.gameObject).onClick = CancelMatch_OnClickHandler;
        if (m_pBtnRecord != null) UIEventListener.Get(m_pBtnRecord.gameObject).onClick = Record_OnClickHandler;
        if (m_pBtnRank != null) UIEventListener.Get(m_pBtnRank.gameObject).onClick = Rank_OnClickHandler;
        if (m_pBtnClose != null) UIEventListener.Get(m_pBtnClose).onClick = Close_OnClickHandler;
        // These pair with the removals in OnBaseDisable. Keep the two in step, or a reopened panel
        // handles each answer more than once.
        Messenger<S2CBeginMatch>.AddListener(ServerNetEvent.S2CBeginMatch.ToString(), OnBeginMatchHandler);
        Messenger<S2CCraftRecord>.AddListener(ServerNetEvent.S2CCraftRecord.ToString(), OnCraftRecordHandler);
        // The view follows the shared state, so reopening the panel during a gods' war seek shows
        // the seeking view again.
        ShowMatching(Singleton<SecretCore>.Instance.m_pMatchType == MatchType.Godswar);
    }

    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        Messenger<S2CBeginMatch>.RemoveListener(ServerNetEvent.S2CBeginMatch.ToString(), OnBeginMatchHandler);
        Messenger<S2CCraftRecord>.RemoveListener(ServerNetEvent.S2CCraftRecord.ToString(), OnCraftRecordHandler);
    }

    public override void OnBaseUpdate()
    {
        base.OnBaseUpdate();
        // Only a gods' war seek updates the label; a seek in another mode leaves its text as it
        // was.
        if (m_pMatchTime != null && Singleton<SecretCore>.Instance.m_pMatchType == MatchType.Godswar)
        {
            // The cast truncates, so 65.9 is formatted as 65.
            m_pMatchTime.text = CFTools.GetFormatTime((int)Singleton<SecretCore>.Instance.m_fCurTime);
        }
    }

    /// <summary>
    /// Shows the server's view of the gods' war.
    /// </summary>
    public void ChangeData(S2CCraftViewPanel msg)
    {
        _freeHeroList = new List<int>(msg.week_free_hero);
        Singleton<SecretCore>.Instance.FreeWeekHeroList = msg.week_free_hero;
        ShowFreeHeroes();
        ShowMatching(Singleton<SecretCore>.Instance.m_pMatchType == MatchType.Godswar);
    }

    /// <summary>
    /// The server has stopped seeking a match.
    /// </summary>
    public void CraftCancelMatch()
    {
        // Only the view changes here; this method leaves SecretCore's match type as it is.
        ShowMatching(false);
    }

    private void ShowFreeHeroes()
    {
        // Old heads are destroyed first; without this, each ChangeData would add another row of
        // heads.
        for (int i = 0; i < _freeHeroHeads.Count; i++)
        {
            if (_freeHeroHeads[i] != null) Destroy(_freeHeroHeads[i]);
        }
        _freeHeroHeads.Clear();
        // Without a grid the head list stays empty, so the next call has nothing to destroy.
        if (m_pFreeHeroGrid == null) return;
        for (int i = 0; i < _freeHeroList.Count; i++)
        {
            HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(_freeHeroList[i]);
            GameObject head = Singleton<HudManager>.Instance.CreateHeadImage(m_pFreeHeroGrid.transform, Vector3.zero);
            UISprite sprite = head.GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = heroModel.icon;
            _freeHeroHeads.Add(head);
        }
        // Repositioned once, after every head has been added.
        m_pFreeHeroGrid.Reposition();
    }

    private void ShowMatching(bool matching)
    {
        // The match and cancel buttons are shown opposite each other, so only one of them can be
        // pressed.
        if (m_pMatching != null) m_pMatching.SetActive(matching);
        if (m_pBtnMatch != null) m_pBtnMatch.gameObject.SetActive(!matching);
        if (m_pBtnCancelMatch != null) m_pBtnCancelMatch.gameObject.SetActive(matching);
    }

    private void OnBeginMatchHandler(S2CBeginMatch msg)
    {
        // This is the shared state that Match_OnClickHandler checks and OnBaseUpdate reads; the
        // clock restarts at 0.
        Singleton<SecretCore>.Instance.m_pMatchType = MatchType.Godswar;
        Singleton<SecretCore>.Instance.m_fCurTime = 0f;
        ShowMatching(true);
    }

    /// <summary>
    /// The server's records pop up over the panel (one popup, shown again on the next answer).
    /// </summary>
    private void OnCraftRecordHandler(S2CCraftRecord msg)
    {
        // Made under this panel on the first answer and reused for every later one, even after it
        // has been hidden.
        if (_recordPanel == null) _recordPanel = Singleton<HudManager>.Instance.Create<GodsWarRecordPanel>("GodsWar/GodsWarRecordPanel", transform);
        _recordPanel.gameObject.SetActive(true);
        _recordPanel.ChangeData(msg.record_item);
        _recordPanel.OpenTween(0f, 1f, 0.25f, 0f);
    }

    private void Match_OnClickHandler(GameObject go)
    {
        // A seek in any mode, not only gods' war, blocks a new one with a float tip.
        if (Singleton<SecretCore>.Instance.m_pMatchType != MatchType.None)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_match_002"));
            return;
        }
        // The view does not change here; it waits for S2CBeginMatch.
        Messenger<C2SBeginMatch>.Invoke(ClientNetEvent.C2SBeginMatch.ToString(), new C2SBeginMatch());
    }

    private void CancelMatch_OnClickHandler(GameObject go)
    {
        // The view stays as it is until CraftCancelMatch is called.
        Messenger<C2SCraftCancelMatch>.Invoke(ClientNetEvent.C2SCraftCancelMatch.ToString(), new C2SCraftCancelMatch());
    }

    private void Record_OnClickHandler(GameObject go)
    {
        Messenger<C2SCraftRecord>.Invoke(ClientNetEvent.C2SCraftRecord.ToString(), new C2SCraftRecord());
    }

    private void Rank_OnClickHandler(GameObject go)
    {
        Singleton<GameStatus>.Instance.Go(PartType.GodsWarRank, (int)HudType.GodsWarRankPanel);
        Messenger<C2SCraftRank>.Invoke(ClientNetEvent.C2SCraftRank.ToString(), new C2SCraftRank());
    }

    private void Close_OnClickHandler(GameObject go)
    {
        UIManager.mInstance.Close();
        Singleton<BacktrackManager>.Instance.Back(1);
    }
}
