/*
 * Shows the blacklist as a scrolling grid of FriendsItem rows in type 4. ChangeData stores the
 * given list and rebuilds the rows, or shows the tip label when the list is empty. Each row's
 * remove button sends C2SFriendBlackRemove. The S2CFriendBlackRemove reply raises an alert naming
 * the player, and the alert's callback destroys that player's row. All rows are destroyed when the
 * panel is disabled.
 */
using game.module.friend;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class BlackListPanel : MonoBehaviour
{
    [SerializeField] public FriendsItem frienditem;
    [SerializeField] public UILabel m_pTipLab;
    [SerializeField] public UIScrollView scrollview;
    [SerializeField] public UIGrid grid;

    /// <summary>
    /// Holds the caller's list itself, not a copy, and serves both for building rows and for
    /// looking up names by id.
    /// </summary>
    private List<FriendMsg> m_pFriendMsgList = new List<FriendMsg>();
    /// <summary>
    /// Rows now in the grid, in the order they were built from the message list.
    /// </summary>
    private List<FriendsItem> m_pFriendItemList = new List<FriendsItem>();

    public void OnEnable()
    {
        Messenger<S2CFriendBlackRemove>.AddListener(ServerNetEvent.S2CFriendBlackRemove.ToString(), new Callback<S2CFriendBlackRemove>(this.ReceiveS2CFriendBlackRemove));
    }

    public void OnDisable()
    {
        Messenger<S2CFriendBlackRemove>.RemoveListener(ServerNetEvent.S2CFriendBlackRemove.ToString(), new Callback<S2CFriendBlackRemove>(this.ReceiveS2CFriendBlackRemove));
        this.ClearFriendsItem();
    }

    private void ReceiveS2CFriendBlackRemove(S2CFriendBlackRemove msg)
    {
        // The row is removed in the callback given to the alert, not directly in this handler.
        Singleton<SystemTipsManager>.Instance.Alert("您已成功解除" + GetName(msg.player_id) + "的黑名单", new Callback(delegate
        {
            this.RemoveFriendItem(msg.player_id);
        }), string.Empty, default(Vector2), default(Vector3));
    }

    public void ChangeData(List<FriendMsg> Friendmsgs)
    {
        this.m_pFriendMsgList = Friendmsgs;
        this.Init();
    }
    /// <summary>
    /// Returns the name of the last entry whose player_id matches. An empty list gives null and no
    /// match gives an empty string, so the alert text then holds no name.
    /// </summary>
    private string GetName(int id)
    {
        if (this.m_pFriendMsgList.Count <= 0)
        {
            return null;
        }
        string result =string.Empty;
        for (int i = 0; i < this.m_pFriendMsgList.Count; i++)
        {
            if (this.m_pFriendMsgList[i].player_id == id)
            {
                result = this.m_pFriendMsgList[i].name;
            }
        }
        return result;
    }
    private void Init()
    {
        // With an empty list the tip is shown, and CreateFriendsItem then returns early, so the
        // tip stays up.
        if (this.m_pFriendMsgList.Count <= 0)
        {
            this.m_pTipLab.gameObject.SetActive(true);
        }
        this.CreateFriendsItem();
    }
    private void CreateFriendsItem()
    {
        if (null == this.frienditem)
        {
            return;
        }
        if (this.m_pFriendMsgList.Count <= 0)
        {
            return;
        }
        this.m_pTipLab.gameObject.SetActive(false);
        // Old rows are destroyed before building, so a second ChangeData call doesn't stack
        // duplicate rows.
        this.ClearFriendsItem();
        for (int i = 0; i < this.m_pFriendMsgList.Count; i++)
        {
            FriendsItem friendsItem = Instantiate(this.frienditem) as FriendsItem;
            friendsItem.transform.SetParent(this.grid.transform);
            friendsItem.transform.localScale = Vector3.one;
            // Linking each row to the scroll view lets a drag that starts on a row scroll the
            // whole list.
            friendsItem.GetComponent<UIDragScrollView>().scrollView = this.scrollview;
            friendsItem.ChangeData(this.m_pFriendMsgList[i], 4);
            this.m_pFriendItemList.Add(friendsItem);
        }
        // Both calls are deferred 0.05 s so they run after the new rows are parented; Reposition
        // then lays them out in grid order.
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, new ActionDelegate(this.ResetScrollView));
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, new ActionDelegate(this.grid.Reposition));
    }
    private void RemoveFriendItem(int playerid)
    {
        if (this.m_pFriendItemList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < this.m_pFriendItemList.Count; i++)
        {
            // Matches on the player id each row stored when ChangeData filled it.
            if (this.m_pFriendItemList[i].m_nPlayer_id == playerid)
            {
                GameObject.Destroy(this.m_pFriendItemList[i].gameObject);
                this.m_pFriendItemList.RemoveAt(i);
            }
        }
        // The scroll view is reset at once, while the grid is re-laid out 0.05 s later, after
        // Unity's deferred Destroy has taken the row out of the hierarchy.
        this.ResetScrollView();
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, new ActionDelegate(this.grid.Reposition));
    }
    private void ClearFriendsItem()
    {
        if (this.m_pFriendItemList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < this.m_pFriendItemList.Count; i++)
        {
            GameObject.Destroy(this.m_pFriendItemList[i].gameObject);
        }
        this.m_pFriendItemList.Clear();
    }
    private void ResetScrollView()
    {
        if (null == this.scrollview)
        {
            return;
        }
        // Resetting the scroll position, the transform and the panel's clip offset together puts
        // the list back at its starting scroll.
        this.scrollview.ResetPosition();
        this.scrollview.transform.localPosition = Vector3.zero;
        this.scrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }
}
