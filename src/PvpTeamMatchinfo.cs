/*
 * Drives one slot of a PVP team panel, showing it either as an empty slot that invites friends or
 * as an occupied slot with a member's portrait, name and level. The two ChangeData overloads reset
 * or fill the slot, store the member id and set the kick and add-friend controls according to
 * whether the viewer is the team master. The click handlers then send kick or friend-list requests
 * through Messenger.
 */
using UnityEngine;
using game.module.battle;
using game.module.friend;

public class PvpTeamMatchinfo : MonoBehaviour
{
    /// <summary>
    /// -1 marks an empty slot, and Kick_OnClickHandler sends nothing while id holds it.
    /// </summary>
    public int id = -1;


    //头像
    public UISprite m_pIcon;
    //名字
    public UILabel m_pname;
    //等级
    public UILabel m_pLevel;
    //剔除
    public UIButton m_pbtnKick;
    //加好友
    public UISprite m_pAddFriend;

    /// <summary>
    /// Only the ChangeData overloads set this, and other code reads it through IsHasPlayer.
    /// </summary>
    private bool m_isHasPlayer;


    //队员剔除
    private void Kick_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }


        if (id == -1)
        {
            return;
        }
        Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_pvp_031"), delegate(AlertBtnType alertbtntype)
        {
            // Any alert answer other than Yes cancels the kick without sending a request.
            if (alertbtntype != AlertBtnType.Yes)
            {
                return;
            }
            C2SPvpTeamKick c2spvpteamkick = new C2SPvpTeamKick();
            c2spvpteamkick.player_id = id;
            Messenger<C2SPvpTeamKick>.Invoke(ClientNetEvent.C2SPvpTeamKick.ToString(), c2spvpteamkick);
        }, string.Empty, string.Empty, default(Vector2), default(Vector3));
    }
    //加好友
    private void AddFriend_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        //请求好友
        C2SFriendList c2sfriendlist = new C2SFriendList();
        // Clicking the add-friend sprite sends a friend-list request, with no invite attached.
        Messenger<C2SFriendList>.Invoke(ClientNetEvent.C2SFriendList.ToString(), c2sfriendlist);
    }


    public bool IsHasPlayer
    {
        get
        {
            return m_isHasPlayer;
        }
    }

    public void ChangeData(bool isMaster)
    {
        if (null != m_pIcon)
        {
            m_pIcon.gameObject.SetActive(false);
        }
        m_pname.text = "[3FF3FE]" + Locallanguage.Get("sy_pvp_011");//邀请好友
        m_isHasPlayer = false;
        id = -1;

        if (m_pbtnKick.gameObject.activeSelf)
        {
            m_pbtnKick.gameObject.SetActive(false);
        }
        // For a viewer who is not the master, the add-friend sprite keeps whatever visibility it
        // already had.
        if (isMaster && !m_pAddFriend.gameObject.activeSelf)
        {
            m_pAddFriend.gameObject.SetActive(true);
        }
        UIEventListener.Get(m_pAddFriend.gameObject).onClick = AddFriend_OnClickHandler;


    }

    public void ChangeData(BeanPvpTeamPlayer pvpplayer, bool isMaster)
    {

        if (null != m_pIcon)
        {
            m_pIcon.gameObject.SetActive(true);
        }
        id = pvpplayer.id;

        // Icon ids below 1000 are looked up in the head-circle table, and larger ids in the hero
        // table, so 1001 resolves through HeroList.
        if (pvpplayer.head_icon < 1000)
        {
            m_pIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(pvpplayer.head_icon).iconName;
        }
        else
        {
            m_pIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(pvpplayer.head_icon).icon;
        }
        m_pname.text = "[FFEBCD]" + pvpplayer.name;
        m_pLevel.text = "LV" + pvpplayer.level.ToString();

        m_isHasPlayer = true;

        if (m_pAddFriend.gameObject.activeSelf)
        {
            m_pAddFriend.gameObject.SetActive(false);
        }
        // Only the master gets the kick button shown and its click handler bound.
        if (isMaster)
        {
            if (!m_pbtnKick.gameObject.activeSelf)
            {
                m_pbtnKick.gameObject.SetActive(true);
            }
            UIEventListener.Get(m_pbtnKick.gameObject).onClick = Kick_OnClickHandler;
        }

    }

}
