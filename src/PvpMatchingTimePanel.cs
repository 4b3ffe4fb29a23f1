/*
 * Shows a small matchmaking timer panel. On enable it writes the expected wait from SecretCore and
 * binds the close button. Each frame it copies SecretCore's elapsed match time into a label.
 * Closing asks for confirmation first. On Yes it sends the cancel message for the current match
 * type and hides itself.
 */
using UnityEngine;

public class PvpMatchingTimePanel : BasePanelScript
{
    public UILabel m_pWaittime;
    public UILabel m_pCurTime;
    public GameObject m_pClose;
    void OnEnable()
    {
        Init();
        UIEventListener.Get(m_pClose).onClick = Close_OnClickHandler;
    }
    void Init()
    {
        // The expected wait is whole seconds formatted by GetFormatTime after a localized prefix.
        // It is written only on enable, so a later change to m_nWaitTime shows only after the
        // panel is enabled again.
        m_pWaittime.text = Locallanguage.Get("sy_match_004") + CFTools.GetFormatTime(Singleton<SecretCore>.Instance.m_nWaitTime);
    }
    void Update()
    {
        // With no match or the Matching state, the elapsed label keeps whatever text it last had.
        if(MatchType.None == Singleton<SecretCore>.Instance.m_pMatchType || MatchType.Matching == Singleton<SecretCore>.Instance.m_pMatchType)
            return;
        // Anything under one second reads "00:00". Larger values are truncated before formatting,
        // so 65.9 seconds is formatted as 65.
        if(Singleton<SecretCore>.Instance.m_fCurTime < 1.0f)
        {
            m_pCurTime.text = "00:00";
            return;
        }
        m_pCurTime.text = CFTools.GetFormatTime((int)Singleton<SecretCore>.Instance.m_fCurTime);
    }
    void Close_OnClickHandler(GameObject target)
    {
        if(null == target)
            return;
        Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_match_005"),
                (type) => {
                    // Only the Yes button acts. Any other answer leaves the match running and the
                    // panel open.
                    if(AlertBtnType.Yes != type)
                        return;
                    if(MatchType.Godswar == Singleton<SecretCore>.Instance.m_pMatchType)
                    {
                        game.module.battle.C2SCraftCancelMatch data = new game.module.battle.C2SCraftCancelMatch();
                        Messenger<game.module.battle.C2SCraftCancelMatch>.Invoke(ClientNetEvent.C2SCraftCancelMatch.ToString(),data);
                    }else if(MatchType.Pvp == Singleton<SecretCore>.Instance.m_pMatchType){
                        game.module.battle.C2SPvpMatchCancel data = new game.module.battle.C2SPvpMatchCancel();
                        Messenger<game.module.battle.C2SPvpMatchCancel>.Invoke(ClientNetEvent.C2SPvpMatchCancel.ToString(),data);
                    }
                    // The panel hides after Yes even when the match type is neither Godswar nor
                    // Pvp, in which case no cancel message is sent.
                    this.gameObject.SetActive(false);
                    
                }
            );
    }
}
