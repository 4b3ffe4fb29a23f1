/*
 * One row of the PVP friend-invite list. ChangeData fills the avatar, head frame, name, level, VIP
 * level and online status from a friend message, and hooks the invite button. The button sends a
 * team invite for the stored player id. SetButtonGray switches the button and its label between a
 * disabled tinted look and an enabled white one.
 */
using UnityEngine;
using game.module.friend;
using game.module.battle;

public class PvpAddFriendItem : MonoBehaviour
{

    public UISprite m_pHeadFrame = null;
    public UISprite m_pIcon;
    public UILabel m_pName;
    public UILabel m_pLevel;
    public UILabel m_pVip;
    public UILabel m_pLoginTime;
    public UIButton m_pInvite;
    public UILabel m_pInviteLab;
    public int Player_id { set; get; }


    public void ChangeData(FriendMsg friend)
    {
        // Icon ids below 1000 come from the head-circle table and others from the hero table; both
        // sprite names get a "C" prefix.
        if (friend.icon < 1000)
        {
            m_pIcon.spriteName = "C" + CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(friend.icon).iconName;
        }
        else
        {
            m_pIcon.spriteName = "C" + CTable<int, HeroModel, HeroList>.Find(friend.icon).icon;
        }
        Player_id = friend.player_id;
        m_pHeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(friend.head_frame).icon_name;
        m_pName.text = friend.name;
        m_pLevel.text = friend.level.ToString();
        m_pVip.text = friend.vip_level.ToString();
        m_pLoginTime.text = friend.is_online ? Locallanguage.Get("sy_pvp_048") : Locallanguage.Get("sy_pvp_049");
        // Offline friends get a disabled invite button and a gray status, online friends a green
        // status. The online branch does not re-enable the button.
        if (!friend.is_online)
        {
            SetButtonGray(m_pInvite, m_pInviteLab, true);
            m_pLoginTime.color = Color.gray;
        }
        else
        {
            m_pLoginTime.color = new Color(1 / 255f, 1f, 1 / 255f);
        }
        UIEventListener.Get(m_pInvite.gameObject).onClick = Invite_OnClickHandler;
    }

    private void Invite_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        //组队邀请好友
        Messenger<C2SPVPTeamInviteFriend>.Invoke(ClientNetEvent.C2SPVPTeamInviteFriend.ToString(), new C2SPVPTeamInviteFriend { target_player_id = Player_id });
        // Disabling the button after sending keeps this row from sending the same invite again.
        SetButtonGray(m_pInvite, m_pInviteLab, true);
    }
    /// <summary>
    /// 设置按钮是否置灰
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="isGray"></param>
    public void SetButtonGray(UIButton btn, UILabel lab, bool isGray)
    {
        if (null == btn)
        {
            return;
        }
        if (isGray)
        {
            // Turning off the collider stops NGUI from delivering clicks to the button.
            btn.collider.enabled = false;
            btn.enabled = false;
            btn.GetComponent<UISprite>().color = new Color(0f, 1f, 1f);
            lab.color = new Color(0f, 1f, 1f);
        }
        else
        {
            btn.collider.enabled = true;
            btn.enabled = true;
            btn.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
            lab.color = new Color(1f, 1f, 1f);
        } 
    }
}
