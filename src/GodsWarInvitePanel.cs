using UnityEngine;
using game.module.battle;

/// <summary>
/// A gods' war (众神之战) invitation from another player: who invites (head, frame, name, level, craft
/// level), with buttons to accept or refuse. Either answer goes to the server and closes the panel.
/// </summary>
public class GodsWarInvitePanel : BasePanelScript
{
    public UISprite m_pHeadIcon;
    public UISprite m_pHeadFrame;
    public UILabel m_pName;
    public UILabel m_pLevel;
    public UILabel m_pCraftLevel;
    public GameObject m_pBtnAccept;
    public GameObject m_pBtnRefuse;

    private PushCraftInvite _invite;

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        if (m_pBtnAccept != null) UIEventListener.Get(m_pBtnAccept).onClick = Accept_OnClickHandler;
        if (m_pBtnRefuse != null) UIEventListener.Get(m_pBtnRefuse).onClick = Refuse_OnClickHandler;
    }

    public void ChangeData(PushCraftInvite invite)
    {
        _invite = invite;
        if (m_pName != null) m_pName.text = invite.name;
        if (m_pLevel != null) m_pLevel.text = "LV:" + invite.player_level;
        if (m_pCraftLevel != null) m_pCraftLevel.text = invite.craft_level.ToString();
        if (m_pHeadIcon != null)
        {
            // Below 1000 the icon is a plain head picture, else a hero's.
            m_pHeadIcon.spriteName = invite.head_icon < 1000
                ? CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(invite.head_icon).iconName
                : CTable<int, HeroModel, HeroList>.Find(invite.head_icon).icon;
        }
        if (m_pHeadFrame != null)
        {
            m_pHeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(invite.head_frame).icon_name;
        }
    }

    private void Accept_OnClickHandler(GameObject go)
    {
        Answer(false);
    }

    private void Refuse_OnClickHandler(GameObject go)
    {
        Answer(true);
    }

    private void Answer(bool refuse)
    {
        if (_invite != null)
        {
            C2SCraftParseInvite msg = new C2SCraftParseInvite();
            msg.target_player_id = _invite.player_id;
            msg.is_refuse = refuse;
            Messenger<C2SCraftParseInvite>.Invoke(ClientNetEvent.C2SCraftParseInvite.ToString(), msg);
        }
        UIManager.mInstance.Close(HudType.GodsWarInvitePanel, PanelCloseType.None);
    }
}
