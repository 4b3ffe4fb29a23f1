/*
 * Draws one player row for the friend screens and sends that row's actions to the server.
 * ChangeData first calls InitUI, which hides all four widget groups and shows the one chosen by
 * the item type (1 my-friend, 2 add-friend, 3 friend-request, 4 blacklist) with its button
 * handlers. It then fills the icon, frame, name, level, VIP and a coarse last-login text from a
 * FriendMsg. Each button handler builds a request that carries m_nPlayer_id and sends it through
 * Messenger. A click on the head frame, clickable only in type 1, opens a FriendContentItem menu.
 * SetButtonGray is public so panels can disable a button after a server reply.
 */
using game.module.battle;
using game.module.friend;

using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class FriendsItem : MonoBehaviour
{

    /// <summary>
    /// Id of the shown player, set by ChangeData; every request this row sends carries it.
    /// </summary>
    public int m_nPlayer_id
    {
        get;
        set;
    }
    public string strName
    {
        get;
        set;
    }
    [SerializeField] public UISprite m_pHeadFrame;
    [SerializeField] public UISprite m_pIcon;
    [SerializeField] public UILabel m_pName;
    [SerializeField] public UILabel m_pLevel;
    [SerializeField] public UILabel m_pViplv;
    [SerializeField] public UILabel m_pLoginTime;
    [SerializeField] public GameObject m_pMyFriend;
    [SerializeField] public GameObject m_pAddFriend;
    [SerializeField] public GameObject m_pFriendRequest;
    [SerializeField] public GameObject m_pBlackList;
    [SerializeField] public UIButton Btn_Give;
    [SerializeField] public UIButton Btn_Receive;
    [SerializeField] public UIButton Btn_Invite;
    [SerializeField] public UIButton Btn_Refuse;
    [SerializeField] public UIButton Btn_Accept;
    [SerializeField] public UIButton Btn_Remove;
    [SerializeField] public UIButton Btn_Revenge;
    [SerializeField] public UILabel lab_give;
    [SerializeField] public UILabel lab_receive;
    [SerializeField] public UILabel lab_invite;
    [SerializeField] public UILabel lab_refuse;
    [SerializeField] public UILabel lab_accept;
    [SerializeField] public UILabel lab_remove;
    [SerializeField] public UILabel lab_revenge;
    /// <summary>
    /// Prefab for the action menu, instantiated under contenepos when the head frame is clicked.
    /// </summary>
    [SerializeField] public FriendContentItem FriendContentItem;
    [SerializeField] public Transform contenepos;

    private DateTime recordTime;
    public void ChangeData(FriendMsg friendinfo, int itemtype)
    {
        // InitUI runs before the null check. A null message still switches the widget group and
        // binds its buttons, but it leaves the old text and ids in place.
        this.InitUI(itemtype);
        if (friendinfo == null)
        {
            return;
        }
        this.m_nPlayer_id = friendinfo.player_id;
        this.strName = friendinfo.name;
        // Ids below 1000 are looked up in the head-circle table and all others in the hero table.
        // Either way the sprite name is that entry's icon name with C in front.
        if (friendinfo.icon < 1000)
        {
            this.m_pIcon.spriteName = "C" + CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(friendinfo.icon).iconName;
        }
        else
        {
            this.m_pIcon.spriteName = "C" + CTable<int, HeroModel, HeroList>.Find(friendinfo.icon).icon;
        }
        this.m_pHeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(friendinfo.head_frame).icon_name;
        this.m_pName.text = friendinfo.name;
        this.m_pLevel.text = "LV:" + friendinfo.level.ToString();
        this.m_pViplv.text = "VIP:" + friendinfo.vip_level.ToString();
        // last_login_time is treated as seconds and shown in the largest whole unit. For example,
        // 45 gives the fixed just-now text, 150 gives 2 minutes, 7200 gives 2 hours, and 300000
        // gives 83 hours, which becomes 3 days.
        if (friendinfo.last_login_time >= 60)
        {
            int num = friendinfo.last_login_time / 60;
            if (num >= 60)
            {
                int num2 = friendinfo.last_login_time / 3600;
                if (num2 >= 24)
                {
                    int num3 = friendinfo.last_login_time / 3600 / 24;
                    // Days are capped at 3, so any absence of three days or more reads the same;
                    // 10 days also shows 3.
                    if (num3 >= 3)
                    {
                        this.m_pLoginTime.text = Locallanguage.GetFormat("sy_jjc_46", 3) + "前";
                    }
                    else
                    {
                        this.m_pLoginTime.text = Locallanguage.GetFormat("sy_jjc_46", num3) + "前";
                    }
                }
                else
                {
                    this.m_pLoginTime.text = Locallanguage.GetFormat("sy_jjc_45", num2) + "前";
                }
            }
            else
            {
                this.m_pLoginTime.text = Locallanguage.GetFormat("sy_jjc_33", num) + "前";
            }
        }
        else
        {
            this.m_pLoginTime.text = "刚刚";
        }
        // The revenge button is set for every item type, though only type 1 binds its click
        // handler.
        if (friendinfo.can_craft)
        {
            this.SetButtonGray(this.Btn_Revenge, this.lab_revenge, false);
        }
        else
        {
            this.SetButtonGray(this.Btn_Revenge, this.lab_revenge, true);
        }
            
        if (itemtype == 1)
        {
            // A true gift_strength grays Give. Receive is enabled only when has_strength is
            // exactly 1, so 0 or 2 both leave it gray.
            if (friendinfo.gift_strength)
            {
                this.SetButtonGray(this.Btn_Give, this.lab_give, true);
            }
            else
            {
                this.SetButtonGray(this.Btn_Give, this.lab_give, false);
            }
            if (friendinfo.has_strength == 1)
            {
                this.SetButtonGray(this.Btn_Receive, this.lab_receive, false);
            }
            else
            {
                this.SetButtonGray(this.Btn_Receive, this.lab_receive, true);
            }
        }
        // The handler is bound for every type, but InitUI turns on the frame's collider only for
        // type 1, so rows of other types can't open the menu.
        UIEventListener.Get(this.m_pHeadFrame.gameObject).onClick = new UIEventListener.VoidDelegate(this.Frame_OnClickHandler);
    }
    public void SetButtonGray(UIButton btn, UILabel lab, bool isGray)
    {
        // A null button makes this do nothing; lab has no check of its own, so it must be set
        // whenever btn is.
        if (null == btn)
        {
            return;
        }
        if (isGray)
        {
            // Both the collider and the UIButton component are turned off so the button takes no
            // clicks, and the same tint goes on the button and its label.
            btn.collider.enabled = false;
            btn.enabled = false;
            btn.defaultColor = new Color(0f, 1f, 1f);
            lab.color = new Color(0f, 1f, 1f);
        }
        else
        {
            btn.collider.enabled = true;
            btn.enabled = true;
            btn.defaultColor = new Color(1f, 1f, 1f);
            lab.color = new Color(1f, 1f, 1f);
        }
    }
    public void InitUI(int type)
    {
        // All groups are hidden and the frame made unclickable first, so a row reused with a new
        // type keeps nothing from the old one. An unknown type shows no group at all.
        this.m_pMyFriend.SetActive(false);
        this.m_pAddFriend.SetActive(false);
        this.m_pFriendRequest.SetActive(false);
        this.m_pBlackList.SetActive(false);
        this.m_pHeadFrame.collider.enabled = false;
        switch (type)
        {
            case 1:
                this.m_pMyFriend.SetActive(true);
                // Assigning onClick replaces any earlier handler, so calling InitUI again doesn't
                // stack duplicate handlers.
                UIEventListener.Get(this.Btn_Give.gameObject).onClick = new UIEventListener.VoidDelegate(this.Give_OnClickHandler);
                UIEventListener.Get(this.Btn_Receive.gameObject).onClick = new UIEventListener.VoidDelegate(this.Receive_OnClickHandler);
                UIEventListener.Get(this.Btn_Revenge.gameObject).onClick = new UIEventListener.VoidDelegate(this.Revenge_OnClickHandler);
                this.m_pHeadFrame.collider.enabled = true;
                break;
            case 2:
                this.m_pAddFriend.SetActive(true);
                UIEventListener.Get(this.Btn_Invite.gameObject).onClick = new UIEventListener.VoidDelegate(this.Invite_OnClickHandler);
                break;
            case 3:
                this.m_pFriendRequest.SetActive(true);
                UIEventListener.Get(this.Btn_Accept.gameObject).onClick = new UIEventListener.VoidDelegate(this.Accept_OnClickHandler);
                UIEventListener.Get(this.Btn_Refuse.gameObject).onClick = new UIEventListener.VoidDelegate(this.Refuse_OnClickHandler);
                break;
            case 4:
                this.m_pBlackList.SetActive(true);
                UIEventListener.Get(this.Btn_Remove.gameObject).onClick = new UIEventListener.VoidDelegate(this.Remove_OnClickHandler);
                break;
        }
    }
    private void Revenge_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        C2SCraftInvite data = new C2SCraftInvite();
        data.target_player_id = m_nPlayer_id;
        Messenger<C2SCraftInvite>.Invoke(ClientNetEvent.C2SCraftInvite.ToString(), data);
        // Grayed right after sending so the same invite can't be sent twice. A later ChangeData
        // enables it again only when can_craft is true.
        this.SetButtonGray(this.Btn_Revenge, this.lab_revenge, true);
    }
    private void Give_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        C2SFriendGiftStrength data = new C2SFriendGiftStrength
        {
            type = 1,
            player_id = this.m_nPlayer_id
        };
        Messenger<C2SFriendGiftStrength>.Invoke(ClientNetEvent.C2SFriendGiftStrength.ToString(), data);
    }
    private void Receive_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        C2SFriendGetStrength data = new C2SFriendGetStrength
        {
            type = 1,
            player_id = this.m_nPlayer_id
        };
        Messenger<C2SFriendGetStrength>.Invoke(ClientNetEvent.C2SFriendGetStrength.ToString(), data);
    }
    private void Invite_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        // The player id goes into the name field as decimal text, so 10025 is sent as "10025".
        C2SFriendAdd data = new C2SFriendAdd
        {
            type = 1,
            name = this.m_nPlayer_id.ToString()
        };
        Messenger<C2SFriendAdd>.Invoke(ClientNetEvent.C2SFriendAdd.ToString(), data);
    }
    private void Accept_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        // Accept and Refuse send the same request type and differ only in yes_or_no.
        C2SFriendApplyDeal data = new C2SFriendApplyDeal
        {
            yes_or_no = true,
            player_id = this.m_nPlayer_id
        };
        Messenger<C2SFriendApplyDeal>.Invoke(ClientNetEvent.C2SFriendApplyDeal.ToString(), data);
    }
    private void Refuse_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        C2SFriendApplyDeal data = new C2SFriendApplyDeal
        {
            yes_or_no = false,
            player_id = this.m_nPlayer_id
        };
        Messenger<C2SFriendApplyDeal>.Invoke(ClientNetEvent.C2SFriendApplyDeal.ToString(), data);
    }
    private void Remove_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        C2SFriendBlackRemove data = new C2SFriendBlackRemove
        {
            player_id = this.m_nPlayer_id
        };
        Messenger<C2SFriendBlackRemove>.Invoke(ClientNetEvent.C2SFriendBlackRemove.ToString(), data);
    }
    private void Frame_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        if (null == this.FriendContentItem)
        {
            return;
        }
        FriendContentItem friendContentItem = Instantiate(this.FriendContentItem) as FriendContentItem;
        friendContentItem.transform.SetParent(this.contenepos);
        friendContentItem.transform.localPosition = Vector3.zero;
        // The menu's world y is clamped to the range from -1000.4 to -999.6 and its z set to 0.
        // For example, a y of -1001 becomes -1000.4, -999 becomes -999.6, and -1000 stays as it
        // is.
        if (friendContentItem.transform.position.y < -1000.4f)
        {
            friendContentItem.transform.position = new Vector3(friendContentItem.transform.position.x, -1000.4f, 0f);
        }
        else
        {
            if (friendContentItem.transform.position.y > -999.6f)
            {
                friendContentItem.transform.position = new Vector3(friendContentItem.transform.position.x, -999.6f, 0f);
            }
        }
        friendContentItem.transform.localScale = Vector3.one;
        // The menu reads these values only when an option is clicked, which is always after this
        // assignment.
        friendContentItem.Player_id = this.m_nPlayer_id;
        friendContentItem.strName = this.strName;
        Debug.Log("=========");
    }
}
