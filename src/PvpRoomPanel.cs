/*
 * Runs the PVP lobby panel. OnEnable binds the buttons, subscribes to the create-team and match
 * replies, and fills the view from SecretCore.PvpViewInfo through ChangeData and InitUI; OnDisable
 * destroys the rank rows and unsubscribes. The single and team buttons send requests only while
 * SecretCore's match type is None. A successful match reply stores timing in SecretCore and slides
 * the waiting strip in while the button strip slides out, and PvpMatchCancel reverses that. Update
 * refreshes the elapsed time, counts the punishment down locally, and rewrites an open failure
 * alert. Opening and closing add an iTween scale on top of the base alpha tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpRoomPanel : SystemTipsBase
{
    public UISprite spr_Close;
    public UIInput input_ctrl;
    public UISprite confirm_btn;
    public PvpHeroRankInfo m_pPvpheroinfo;
    public UISprite m_pHeroPvpIcon;
    public UILabel m_pPvpLevelname;
    public UILabel m_pHeroname;
    public UILabel m_pHeroIntegral;
    public UIScrollView m_pscrollview;
    public UIGrid m_pgrid;
    public UISprite m_pHeroIcon;
    public UISprite m_pHeroIconFrame;
    public UIButton m_pbtn_single;
    public UIButton m_pbtn_team;
    public UIButton m_pbtn_back;
    public UIButton m_pbtn_rule;
    public TweenPosition m_pBtn;
    public TweenPosition m_pWaitpvp;
    public UILabel m_pTime;
    public UILabel m_pWaitTime;
    public UILabel m_pNoRank;
    public GameObject pvpmainPanel;
    public SecretRulesPanel rulepanel;
    public UISprite Punishment;//惩罚
    public UILabel m_pPunishmentTime;
    /// <summary>
    /// Seconds of matching punishment left. It is loaded from punish_left_time and counted down in
    /// Update while m_isShowPunishtime is true.
    /// </summary>
    private float m_fPunishTime = 0.0f;
    private bool m_isShowPunishtime = false;
    /// <summary>
    /// The two local positions that the button strip and the waiting strip tween between.
    /// </summary>
    private Vector3 m_vtShowLeft = new Vector3(296.0f,-265.0f,0.0f);
    private Vector3 m_vtShowRight = new Vector3(838.0f,-265.0f,0.0f);
    private List<PvpHeroRankInfo> m_pHeroRankList = new List<PvpHeroRankInfo>();
    private List<game.module.battle.BeanPvpRankItem> m_pPvpRankItemList = new List<game.module.battle.BeanPvpRankItem>();
    private float m_fWaitTime = 0.0f;
    private bool m_isShowTime = false;
  
    private int m_nScore = 0;

    /// <summary>
    /// The alert raised when a match request fails. Update rewrites its text each frame, and the
    /// alert's callback sets this back to null.
    /// </summary>
    private AlertPanel m_pAlert;
    void OnEnable()
    {
        // Both strip tweens are switched off here so neither moves until PvpMatch or
        // PvpMatchCancel plays them.
        m_pWaitpvp.enabled = false;
        m_pBtn.enabled = false;
        UIEventListener.Get(spr_Close.gameObject).onClick = Close_OnClickHandler;
        UIEventListener.Get(confirm_btn.gameObject).onClick = Confirm_OnClickHandler;
        UIEventListener.Get(m_pbtn_single.gameObject).onClick = BtnSingle_OnclickHandler;
        UIEventListener.Get(m_pbtn_team.gameObject).onClick = BtnTeam_OnclickHandler;
        UIEventListener.Get(m_pbtn_back.gameObject).onClick = BtnBack_OnclickHandler;
        UIEventListener.Get(m_pbtn_rule.gameObject).onClick = Rule_OnClickHandler;
        // These listeners are removed in OnDisable. The add and remove must stay paired so a
        // disabled panel stops handling replies.
        Messenger<game.module.battle.S2CCreatePvpTeam>.AddListener(ServerNetEvent.S2CCreatePvpTeam.ToString(), ReceiveS2CCreatePvpTeam);
        Messenger<game.module.battle.S2CPvpMatch>.AddListener(ServerNetEvent.S2CPvpMatch.ToString(), ReceiveS2CPvpMatch);
        // ChangeData returns early on a null view, which leaves the previous display in place.
        ChangeData(Singleton<SecretCore>.Instance.PvpViewInfo);
    }
    void OnDisable()
    {
        ClearHeroRankInfo();
        ScrollviewReset();
        Messenger<game.module.battle.S2CCreatePvpTeam>.RemoveListener(ServerNetEvent.S2CCreatePvpTeam.ToString(), ReceiveS2CCreatePvpTeam);
        Messenger<game.module.battle.S2CPvpMatch>.RemoveListener(ServerNetEvent.S2CPvpMatch.ToString(), ReceiveS2CPvpMatch);
    }
    void ReceiveS2CPvpMatch(game.module.battle.S2CPvpMatch msg)
    {
        // On success, elapsed time resets to 0 and the server's average wait is stored before
        // PvpMatch reads it. The type becomes Pvp only here, once the server confirms.
        if (msg.is_success)
        {
            Singleton<SecretCore>.Instance.m_fCurTime = 0;
            Singleton<SecretCore>.Instance.m_nWaitTime = msg.average_wait_time;
            Singleton<SecretCore>.Instance.m_pMatchType = MatchType.Pvp;
            PvpMatch();
        }
        else {
            // The failure alert shows the punishment time last loaded. The callback clears
            // m_pAlert so Update stops writing to a closed alert.
            m_pAlert = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_pvp_046", CFTools.GetFormatTime((int)m_fPunishTime)), () =>{m_pAlert = null;});
        }
    }
    public void PvpMatch()
    {
        // The waiting strip is activated before playing so its slide is visible.
        if (!m_pWaitpvp.gameObject.activeSelf)
            m_pWaitpvp.gameObject.SetActive(true);
        m_pWaitTime.text = CFTools.GetFormatTime(Singleton<SecretCore>.Instance.m_nWaitTime);
        // The endpoints are rewritten on every call. PvpMatchCancel runs the same tweens with
        // PlayReverse, so the waiting strip goes back right and the buttons go back left.
        m_pWaitpvp.from = m_vtShowRight;
		m_pWaitpvp.to = m_vtShowLeft;
        m_pBtn.from = m_vtShowLeft;
        m_pBtn.to = m_vtShowRight;
		m_pWaitpvp.Play ();
        m_pBtn.Play();
        m_isShowTime = true;
    }
    public void PvpMatchCancel()
    {
        // The buttons are snapped to the right-hand spot where PvpMatch leaves them and activated,
        // so the reverse tween slides them back left.
        m_pBtn.transform.localPosition = m_vtShowRight;
        if (!m_pBtn.gameObject.activeSelf)
            m_pBtn.gameObject.SetActive(true);
        m_pWaitpvp.PlayReverse();
        m_pBtn.PlayReverse();
        m_isShowTime = false;
    }
    void ReceiveS2CCreatePvpTeam(game.module.battle.S2CCreatePvpTeam msg)
    {
        // The team panel is created under the UIManager root and given the members, the team id,
        // and the stored match type, which is 2 after the team or join path. The current UI is
        // closed afterwards.
        PvpTeamMatchPanel panel =  Singleton<HudManager>.Instance.Create<PvpTeamMatchPanel>("PvpPanel/PvpTeamMatchPanel", UIManager.mInstance.transform);
        panel.transform.localPosition = Vector3.zero;
        panel.transform.localScale = Vector3.one;
        panel.gameObject.SetActive(true);
        panel.ChangeData(msg.team_member, msg.team_id, Singleton<SecretCore>.Instance.m_nPvpMatchType);
        panel.OpenTween();
        UIManager.mInstance.Close();
    }
    void Rule_OnClickHandler(GameObject target)
    {
        if (null == target)
            return;
        if (null == rulepanel)
            return;
        rulepanel.gameObject.SetActive(true);
        // The rule panel is filled with the text key "sy_pvp_rule_004" before its open tween
        // plays.
        rulepanel.ChangeText("sy_pvp_rule_004");
        rulepanel.OpenTween();
    }
    void Close_OnClickHandler(GameObject target)
    {
        if (null == target)
            return;
        UIManager.mInstance.Close();
        // Closes the UI and then steps back one entry in BacktrackManager.
        Singleton<BacktrackManager>.Instance.Back(1);
    }
    /// <summary>
    /// Greys a button by switching off its collider, which stops clicks, and setting the default
    /// colour to (0,1,1). Passing false restores the collider and white.
    /// </summary>
    void SetButtonGray(UIButton btn,bool isGray)
    {
        if (null == btn)
            return;
        if (isGray)
        {
            btn.collider.enabled =  false;
            btn.defaultColor = new Color(0f,255/255f,255/255f);
        }
        else {
            btn.collider.enabled = true;
            btn.defaultColor = Color.white;
        }
    }
    void BtnSingle_OnclickHandler(GameObject target)
    {
        if (null == target)
            return;
        // Any state other than None, including a running match, blocks a new request with a float
        // tip.
        if (MatchType.None != Singleton<SecretCore>.Instance.m_pMatchType)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_match_002"));
            return;
        }
        // Match type 1 marks single matching. It is stored in SecretCore and sent as the request
        // type, while the team paths use 2.
        Singleton<SecretCore>.Instance.m_nPvpMatchType = 1;
        game.module.battle.C2SPvpMatch data = new game.module.battle.C2SPvpMatch();
        data.type = 1;
        Messenger<game.module.battle.C2SPvpMatch>.Invoke(ClientNetEvent.C2SPvpMatch.ToString(),data);
    }
    void BtnTeam_OnclickHandler(GameObject target)
    {
        if (null == target)
            return;
        if (MatchType.None != Singleton<SecretCore>.Instance.m_pMatchType)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_match_002"));
            return;
        }
        Singleton<SecretCore>.Instance.m_nPvpMatchType = 2;
        // Team creation carries no fields. The reply is handled by ReceiveS2CCreatePvpTeam.
        game.module.battle.C2SCreatePvpTeam data = new game.module.battle.C2SCreatePvpTeam();
        Messenger<game.module.battle.C2SCreatePvpTeam>.Invoke(ClientNetEvent.C2SCreatePvpTeam.ToString(), data);
    }
    void BtnBack_OnclickHandler(GameObject target)
    {
        // The cancel request is sent without checking the target or the match type. The slide-back
        // happens only when PvpMatchCancel is called.
        game.module.battle.C2SPvpMatchCancel data = new game.module.battle.C2SPvpMatchCancel();
        Messenger<game.module.battle.C2SPvpMatchCancel>.Invoke(ClientNetEvent.C2SPvpMatchCancel.ToString(), data);
    }
    public void ChangeData(game.module.battle.S2CPvpViewPanel msg)
    {
        if (msg == null)
            return;
        // Stores the rank rows, score and punishment seconds, then rebuilds the whole display.
        m_pPvpRankItemList = msg.rank_item;
        m_nScore = msg.score;
        m_fPunishTime = msg.punish_left_time;
        InitUI();
    }
    void Update()
    {
        // Elapsed time is shown for any match type other than None. Under one second it reads
        // "00:00".
        if (MatchType.None != Singleton<SecretCore>.Instance.m_pMatchType)
        {
            if(Singleton<SecretCore>.Instance.m_fCurTime < 1.0f)
            {
                m_pTime.text = "00:00";
            }else{
                m_pTime.text = CFTools.GetFormatTime((int)Singleton<SecretCore>.Instance.m_fCurTime);
            }
        }
        if(m_isShowPunishtime)
        {
            // Counts down by frame time, with truncation for display, so 12.7 seconds is formatted
            // as 12. At zero or below the value is clamped to 0, the icon is hidden, and the
            // countdown stops.
            m_fPunishTime -= Time.deltaTime;
            m_pPunishmentTime.text = CFTools.GetFormatTime((int)m_fPunishTime);
            if(m_fPunishTime <= 0)
            {
                m_fPunishTime = 0.0f;
                m_pPunishmentTime.text = "00:00";
                Punishment.gameObject.SetActive(false);
                m_isShowPunishtime = false;
            }
        }
        if(null != m_pAlert)
        {
            // Keeps an open failure alert's text in step with the countdown.
            m_pAlert.PvpLab_Msg.text = Locallanguage.GetFormat("sy_pvp_046", CFTools.GetFormatTime((int)m_fPunishTime));
        }
    }
    void InitUI()
    {
        // Reopening the panel during a PVP match replays the waiting-strip slide so it shows the
        // matching state.
        if (Singleton<SecretCore>.Instance.m_pMatchType == MatchType.Pvp)
            PvpMatch();
        // The punishment icon and countdown appear only when the time is positive.
        if(m_fPunishTime <= 0)
        {
            Punishment.gameObject.SetActive(false);
            m_isShowPunishtime = false;
        }
        else {
            Punishment.gameObject.SetActive(true);
            m_isShowPunishtime = true;
        }
        if (!pvpmainPanel.gameObject.activeSelf)
            pvpmainPanel.gameObject.SetActive(true);
        // mIcon holds a numeric id as a string, and a non-numeric value makes int.Parse throw. Ids
        // below 1000 come from the head-circle table and others from the hero table, with "C"
        // prefixed to the sprite name.
        if (int.Parse(NetData.mPlayerData.mIcon) < 1000)
        {
            m_pHeroIcon.spriteName = "C" + CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(int.Parse(NetData.mPlayerData.mIcon)).iconName;
        }
        else {
            m_pHeroIcon.spriteName = "C" + CTable<int, HeroModel, HeroList>.Find(int.Parse(NetData.mPlayerData.mIcon)).icon;
        }
        m_pHeroIconFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(NetData.mPlayerData.mHeadFrame).icon_name;
        m_pHeroname.text = NetData.mPlayerData.mName;
        m_pHeroIntegral.text = Locallanguage.GetFormat("sy_pvp_036",m_nScore);   

        // Table rows are fetched by index 0 to count-1. A tier matches when the score is at least
        // its score and, except on the last row, below the next row's score. With tiers 0, 100 and
        // 200, a score of 150 matches index 1 and 250 matches the last row. A score below the
        // first tier matches nothing, which leaves the old icon and name.
        int count = CTable<int, PvpScoreModel, PvpScoreList>.list.Count;
        for(int i = 0;i < count;i++)
        {
            PvpScoreModel current = CTable<int, PvpScoreModel, PvpScoreList>.Find(i);
            // On the last row, next falls back to i so Find is never asked for index count. That
            // row is decided by the i == count - 1 branch instead.
            PvpScoreModel next = CTable<int, PvpScoreModel, PvpScoreList>.Find((i + 1 < count ? i + 1 : i));
           
                if(m_nScore >= current.score)
                {
                    if(i == count - 1)
                    {
                        m_pHeroPvpIcon.spriteName = current.icon_name;
                        m_pPvpLevelname.text = Locallanguage.Get(current.name);
                    }
                    else
                    {
                        if(m_nScore < next.score)
                        {
                            m_pHeroPvpIcon.spriteName = current.icon_name;
                            m_pPvpLevelname.text = Locallanguage.Get(current.name);
                        }
                    }
                }
        }      
       
        CreateHeroRankInfo();
        // A reset is scheduled here as well, so the view is reset even when CreateHeroRankInfo
        // returns early.
        SingletonUnity<TimerAction>.Instance.DoAction(0.06f,ScrollviewReset);
    }
    void ScrollviewReset()
    {
        if (null == m_pscrollview)
            return;
        m_pscrollview.ResetPosition();
        // After ResetPosition, the fixed local position (-357,211) and a zero clip offset put the
        // list back at its starting scroll point.
        m_pscrollview.transform.localPosition = new Vector3(-357f, 211, 0);
        m_pscrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }
    void CreateHeroRankInfo()
    {
        if (null == m_pgrid)
            return;
        if (null == m_pPvpheroinfo)
            return;
        // Old rows are destroyed first so repeated ChangeData calls do not stack rows.
        ClearHeroRankInfo();
        Debug.Log("PvpRankItemList.count==="+m_pPvpRankItemList.Count);
        // An empty rank list shows the no-rank label and builds no rows.
        if (m_pPvpRankItemList.Count <= 0)
        {
            if (!m_pNoRank.gameObject.activeSelf)
                m_pNoRank.gameObject.SetActive(true);
            return;
        }
        else {
            if (m_pNoRank.gameObject.activeSelf)
                m_pNoRank.gameObject.SetActive(false);
        }
        for (int i = 0; i < m_pPvpRankItemList.Count; i++)
        {
            // Each row is cloned from the m_pPvpheroinfo template and parented under the grid. Its
            // scale is then set to one, because SetParent keeps world scale by default.
            PvpHeroRankInfo item = Instantiate(m_pPvpheroinfo) as PvpHeroRankInfo;
            item.gameObject.SetActive(true);
            item.transform.SetParent(m_pgrid.transform);
            item.transform.localScale = Vector3.one;
            item.ChangeData(m_pPvpRankItemList[i]);
            m_pHeroRankList.Add(item);
        }
       
        // The grid repositions after 0.05 seconds and the scroll view resets after 0.06 seconds,
        // so the reset sees the rows already laid out.
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f,m_pgrid.Reposition);
        SingletonUnity<TimerAction>.Instance.DoAction(0.06f,ScrollviewReset);
    }
    void ClearHeroRankInfo()
    {
        if (m_pHeroRankList.Count <= 0)
            return;
        for (int i = 0; i < m_pHeroRankList.Count; i++)
            GameObject.Destroy(m_pHeroRankList[i].gameObject);
        m_pHeroRankList.Clear();
    }

    void Confirm_OnClickHandler(GameObject target)
    {
        if (null == target)
            return;
        string txt_content = input_ctrl.value;
        // Empty or non-numeric input such as "12a" is ignored without a message. A numeric id sets
        // match type 2 and sends a join request.
        if (txt_content.Length == 0)
            return;

        int team_id;
        if (!int.TryParse(txt_content, out team_id))
            return;
        Singleton<SecretCore>.Instance.m_nPvpMatchType = 2;
        game.module.battle.C2SJoinPvpTeam data = new game.module.battle.C2SJoinPvpTeam();
        data.team_id = team_id;
        Messenger<game.module.battle.C2SJoinPvpTeam>.Invoke(ClientNetEvent.C2SJoinPvpTeam.ToString(),data);
    }

    public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        // Runs the base alpha tween, then shrinks the panel from scale 1 to 0 with easeInBack over
        // the same duration. The delay is passed only to the base tween.
        base.CloseTween(from, to, duration, delay);
        base.gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(base.gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", base.gameObject));
    }
	
    public override void OpenTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.OpenTween(from, to, duration, delay);
        // Starts at scale zero and grows to one with easeOutBack alongside the base tween.
        base.gameObject.transform.localScale = Vector3.zero;
        
        iTween.ScaleTo(base.gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", base.gameObject));
    }
    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();
        // The panel is deactivated once the base class reports that its closing alpha tween has
        // ended.
        base.gameObject.SetActive(false);
    }
}
