/*
 * Popup listing the player's friends for PVP team invites. ChangeData takes a friend list and
 * sorts it with online friends first. It destroys any earlier rows, spawns one PvpAddFriendItem
 * per friend under the grid, resets the scroll view and repositions the grid after a short delay.
 * Rows are destroyed again when the panel is disabled. Closing scales the panel down, and the base
 * class's tween-end callback then destroys it.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.friend;


public class PvpAddFriendPanel : SystemTipsBase
{

    public UIButton m_pClose;

    private List<FriendMsg> m_pFriendMsgList = new List<FriendMsg>();
    private List<PvpAddFriendItem> m_pFriendItemList = new List<PvpAddFriendItem>();
    public UIScrollView m_pScrollView;
    public UIGrid m_pGrid;
    public UIScrollBar m_pScrollBar;
    public PvpAddFriendItem pvpaddFrienditem;

    void OnEnable()
    {
        UIEventListener.Get(m_pClose.gameObject).onClick = Close_OnClickHandler;
    }
    void OnDisable()
    {
        ClearFriendsItem();
    }
    public void ChangeData(List<FriendMsg> friendlist)
    {
        // The list is kept by reference, so the sort below also reorders the caller's list.
        m_pFriendMsgList = friendlist;
        Init();
    }
    private void Init()
    {
        CreateFriendItem();
    }
    private void CreateFriendItem()
    {
        // An empty list returns before clearing, so rows from an earlier call remain.
        if (m_pFriendMsgList.Count <= 0)
        {
            return;
        }

        ClearFriendsItem();

        m_pFriendMsgList.Sort((FriendMsg box1, FriendMsg box2) =>
        {
            // Comparing box2 to box1 sorts in descending order, and true ranks above false, so
            // online friends come first. List.Sort is not stable, so order within each group may
            // change.
            return box2.is_online.CompareTo(box1.is_online);
        });

        for (int i = 0; i < m_pFriendMsgList.Count; i++)
        {
            PvpAddFriendItem go = Instantiate(pvpaddFrienditem) as PvpAddFriendItem;
            go.transform.parent = m_pGrid.transform;
            go.transform.localScale = Vector3.one;
            go.gameObject.SetActive(true);
            go.ChangeData(m_pFriendMsgList[i]);

            m_pFriendItemList.Add(go);
        }
        ResetScrollView();
        // The grid is repositioned through TimerAction after 0.05 seconds rather than at once.
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, m_pGrid.Reposition);
    }

    private void ClearFriendsItem()
    {
        if (m_pFriendItemList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < m_pFriendItemList.Count; i++)
        {
            Destroy(m_pFriendItemList[i].gameObject);
        }
        m_pFriendItemList.Clear();
    }

    private void ResetScrollView()
    {
        if (null == m_pScrollView)
        {
            return;
        }

        m_pScrollView.ResetPosition();
        // Both the transform position and the panel clip offset are zeroed, so no earlier scroll
        // offset carries into the new list.
        m_pScrollView.transform.localPosition = Vector3.zero;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }

    private void Close_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        CloseTween(1f, 1f, 0.25f, 0f);
    }

    public override void CloseTween(float from = 1F, float to = 0F, float duration = 0.5f, float delay = 0F)
    {
        base.CloseTween(from, to, duration, delay);
        gameObject.transform.localScale = Vector3.one;
        // Scales from one down to zero over the given duration on an ease-in-back curve.
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero,
                                              "islocal", true,
                                              "time", duration,
                                              "easetype", iTween.EaseType.easeInBack,
                                              "oncompletetarget", this.gameObject));
    }

    public override void OpenTween(float from = 1F, float to = 0F, float duration = 0.5f, float delay = 0F)
    {
        base.OpenTween(from, to, duration, delay);
        gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one,
                                              "islocal", true,
                                              "time", duration,
                                              "easetype", iTween.EaseType.easeOutBack,
                                              "oncompletetarget", this.gameObject));
    }
    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();

        // The whole panel is destroyed rather than hidden, so it must be created again to reopen.
        Destroy(gameObject);
    }
}
