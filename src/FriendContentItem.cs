/*
 * A pop-up action menu for one friend, built by FriendsItem when its head frame is clicked; that
 * caller fills Player_id and strName. A click on any of the three option labels tweens the
 * highlight frame onto it over 0.2 s, restores the previously selected label's color and colors
 * the clicked one. Private chat passes the friend to the chat system and closes the UI through
 * UIManager. Delete and blacklist raise a confirmation alert whose callback sends C2SFriendRemove.
 * Those two actions, and a click on the mask, destroy the menu.
 */
using game.module.friend;
using System.Runtime.CompilerServices;
using UnityEngine;

public class FriendContentItem : MonoBehaviour
{
    [SerializeField] public UILabel lab_PrivateChat;
    [SerializeField] public UILabel lab_DeleteFriend;
    [SerializeField] public UILabel lab_AddBlackList;
    [SerializeField] public UISprite Spe_Frame;
    [SerializeField] public UISprite mask;
    /// <summary>
    /// Id of the player this menu acts on; it is set by the creator right after instantiation and
    /// copied into chat and remove requests.
    /// </summary>
    public int Player_id
    {
        get;
        set;
    }
    public string strName
    {
        get;
        set;
    }
    /// <summary>
    /// The label that now holds the selected color, so the next click can reset it. It points at
    /// the private-chat label each time the menu is enabled.
    /// </summary>
    private UILabel m_pLastSelectLab;
    /// <summary>
    /// Normal and selected label colors, given as RGBA components in the 0 to 1 range.
    /// </summary>
    private Color m_pNormalColor = new Color(0.7921569f, 0.8784314f, 1f, 1f);
    private Color m_pSelectColor = new Color(0.050980393f, 0.827451f, 1f, 1f);

    private void OnEnable()
    {
        // Private chat counts as the selection when the menu opens, although its color isn't
        // changed here.
        this.m_pLastSelectLab = this.lab_PrivateChat;
        UIEventListener.Get(this.mask.gameObject).onClick = new UIEventListener.VoidDelegate(this.Mask_OnClickHandler);
        UIEventListener.Get(this.lab_PrivateChat.gameObject).onClick = new UIEventListener.VoidDelegate(this.PrivateChat_OnClickHandler);
        UIEventListener.Get(this.lab_DeleteFriend.gameObject).onClick = new UIEventListener.VoidDelegate(this.DeleteFriend_OnClickHandler);
        UIEventListener.Get(this.lab_AddBlackList.gameObject).onClick = new UIEventListener.VoidDelegate(this.AddBlackList_OnClickHandler);
    }
    private void OnDisable()
    {
    }
    private void PrivateChat_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        if (null != this.m_pLastSelectLab)
        {
            this.m_pLastSelectLab.color = this.m_pNormalColor;
        }
        // Moves the frame in world space onto the clicked label over 0.2 s with an ease-out curve.
        iTween.MoveTo(this.Spe_Frame.gameObject, iTween.Hash(new object[]
		{
			"position",
			target.transform.position,
			"islocal",
			false,
			"time",
			0.2f,
			"easetype",
			iTween.EaseType.easeOutCirc,
			"oncompletetarget",
			this.Spe_Frame.gameObject
		}));
        this.lab_PrivateChat.color = this.m_pSelectColor;
        this.m_pLastSelectLab = this.lab_PrivateChat;
        UIManager.mInstance.Close();
        // The target name and id go into ChatCore before PrivateChat is sent, so a handler of that
        // message can read them.
        Messenger<ShowChatPanelMsg>.Invoke(ChatChannel.Get(ChatMsg.ShowChatPanel), default(ShowChatPanelMsg));
        Singleton<ChatCore>.Instance.privateName = this.strName;
        Singleton<ChatCore>.Instance.target_id = this.Player_id;
        Messenger<PrivateChatMsg>.Invoke(ChatChannel.Get(ChatMsg.PrivateChat), default(PrivateChatMsg));
    }
    private void DeleteFriend_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        if (null != this.m_pLastSelectLab)
        {
            this.m_pLastSelectLab.color = this.m_pNormalColor;
        }
        iTween.MoveTo(this.Spe_Frame.gameObject, iTween.Hash(new object[]
		{
			"position",
			target.transform.position,
			"islocal",
			false,
			"time",
			0.2f,
			"easetype",
			iTween.EaseType.easeOutCirc,
			"oncompletetarget",
			this.Spe_Frame.gameObject
		}));
        this.lab_DeleteFriend.color = this.m_pSelectColor;
        this.m_pLastSelectLab = this.lab_DeleteFriend;
        // Either answer unfriends; a yes sends is_remove_peer_self = true, so the player is also
        // removed from the friend's own list.
        Singleton<SystemTipsManager>.Instance.Alert("是否在对方好友列表中移除自己", new Callback<AlertBtnType>(delegate(AlertBtnType alertBtnType)
        {
            // Any answer other than Yes or Cancel sends nothing.
            if (alertBtnType != AlertBtnType.Yes && alertBtnType != AlertBtnType.Cancel)
            {
                return;
            }
            C2SFriendRemove data = new C2SFriendRemove
            {
                is_remove_peer_self = alertBtnType == AlertBtnType.Yes,
                player_id = this.Player_id
            };
            Messenger<C2SFriendRemove>.Invoke(ClientNetEvent.C2SFriendRemove.ToString(), data);
        }), string.Empty, string.Empty, default(Vector2), default(Vector3));
        // The menu is destroyed as soon as the alert is shown; the answer is handled later in the
        // alert's callback.
        GameObject.Destroy(base.gameObject);
    }
    private void AddBlackList_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        if (null != this.m_pLastSelectLab)
        {
            this.m_pLastSelectLab.color = this.m_pNormalColor;
        }
        iTween.MoveTo(this.Spe_Frame.gameObject, iTween.Hash(new object[]
		{
			"position",
			target.transform.position,
			"islocal",
			false,
			"time",
			0.2f,
			"easetype",
			iTween.EaseType.easeOutCirc,
			"oncompletetarget",
			this.Spe_Frame.gameObject
		}));
        this.lab_AddBlackList.color = this.m_pSelectColor;
        this.m_pLastSelectLab = this.lab_AddBlackList;
        // This confirm sends the same C2SFriendRemove request as unfriending answered yes.
        Singleton<SystemTipsManager>.Instance.Alert("是否拉黑" + this.strName + ",拉黑之后您将无法收到他的消息？", new Callback<AlertBtnType>(delegate(AlertBtnType alertBtnType)
        {
            // Only Yes sends the request; any other answer just closes the alert.
            if (alertBtnType != AlertBtnType.Yes)
            {
                return;
            }
            C2SFriendRemove data = new C2SFriendRemove
            {
                is_remove_peer_self = true,
                player_id = this.Player_id
            };
            Messenger<C2SFriendRemove>.Invoke(ClientNetEvent.C2SFriendRemove.ToString(), data);
        }), string.Empty, string.Empty, default(Vector2), default(Vector3));
        GameObject.Destroy(base.gameObject);
    }
    /// <summary>
    /// A click on the mask destroys the menu without sending anything.
    /// </summary>
    private void Mask_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        GameObject.Destroy(base.gameObject);
    }
}
