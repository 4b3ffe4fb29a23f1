/*
 * Shows pending friend requests as a scrolling list of FriendsItem rows, built from the list
 * FriendsMainPanel passes to ChangeData. While enabled, it listens for the server's answer to an
 * accept or decline: it alerts the player with the applicant's name, deletes that row and shows
 * the tip label once no rows remain. Disabling removes the listener and destroys every row, so
 * each opening rebuilds the list from new data.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.friend;

/// <summary>
/// 好友请求界面（待处理）
/// </summary>
public class FriendsRequestPanel : MonoBehaviour
{
	public FriendsItem friendsitem;					
	public UIScrollView scrollview;
	public UIGrid grid;
	public UILabel m_pTipLab;
	List<FriendMsg> m_pFriendMsgList = new List<FriendMsg>();
	List<FriendsItem> m_pFriendItemList = new List<FriendsItem>();
	void OnEnable()
	{
		Messenger<S2CFriendApplyDeal>.AddListener (ServerNetEvent.S2CFriendApplyDeal.ToString (), ReceiveS2CFriendApplyDeal);
	}
	void OnDisable()
	{
		Messenger<S2CFriendApplyDeal>.RemoveListener (ServerNetEvent.S2CFriendApplyDeal.ToString (), ReceiveS2CFriendApplyDeal);
		ClearFriendsItem ();
	}
	public void ChangeData(List<FriendMsg> Friendmsgs)
	{
		m_pFriendMsgList = Friendmsgs;
		Init ();
	}
	void ReceiveS2CFriendApplyDeal(S2CFriendApplyDeal msg)
	{
		if (msg.yes_or_no)
			Singleton<SystemTipsManager>.Instance.Alert("您接受了"+GetName(msg.player_id)+"的邀请！",string.Empty,Vector2.zero,new Vector3());
		else 
			Singleton<SystemTipsManager>.Instance.Alert("您拒绝了"+GetName(msg.player_id)+"的邀请！",string.Empty,Vector2.zero,new Vector3());
		RemoveFriendItem (msg.player_id);
		if (m_pFriendItemList.Count <= 0)
			m_pTipLab.gameObject.SetActive (true);
	}
	void Init()
	{
		CreateFriendsItem ();
	}
	/// <summary>
	/// 创建待处理好友item
	/// </summary>
	void CreateFriendsItem()
	{
		if (null == friendsitem || m_pFriendMsgList.Count <= 0)
			return;
		m_pTipLab.gameObject.SetActive (false);
		ClearFriendsItem ();
		for (int i = 0; i < m_pFriendMsgList.Count; i++) 
		{
			FriendsItem fd=Instantiate(friendsitem) as FriendsItem;
			fd.transform.SetParent (grid.transform);
			fd.transform.localScale = Vector3.one;
			fd.GetComponent<UIDragScrollView>().scrollView = scrollview;
			// Mode 3 is passed for request rows, while MyFriendsPanel passes 1 for friend rows.
			fd.ChangeData(m_pFriendMsgList[i],3);
			m_pFriendItemList.Add(fd);
		}
		ResetScrollView ();
		// Repositions after 0.05 s so that rows removed by ClearFriendsItem, which Unity's Destroy
		// removes only at frame end, are no longer laid out.
		SingletonUnity<TimerAction>.Instance.DoAction(0.05f,()=>{grid.Reposition();});
	}
	string GetName(int id)
	{
		// Returns null on an empty list and an empty string when no entry matches; with duplicate
		// ids the last match wins.
		if (m_pFriendMsgList.Count <= 0)
			return null;
		string m_sName = string.Empty;
		for(int i = 0; i < m_pFriendMsgList.Count; i++)
		{
			if(m_pFriendMsgList[i].player_id == id)
				m_sName = m_pFriendMsgList[i].name;
		}
		return m_sName;
	}
	void RemoveFriendItem(int playerid)
	{
		if(m_pFriendItemList.Count <= 0)
			return ;
		for(int i = 0; i < m_pFriendItemList.Count; i++)
		{
			if(m_pFriendItemList[i].m_nPlayer_id == playerid)
			{
				Destroy(m_pFriendItemList[i].gameObject);
				m_pFriendItemList.RemoveAt(i);
			}
		}
		ResetScrollView ();
		SingletonUnity<TimerAction>.Instance.DoAction(0.05f,()=>{grid.Reposition();});
	}
	void ClearFriendsItem()
	{
		if (m_pFriendItemList.Count <= 0)
			return;
		for (int i = 0; i < m_pFriendItemList.Count; i++) 
		{
			Destroy(m_pFriendItemList[i].gameObject);
		}
		m_pFriendItemList.Clear ();
	}
	void ResetScrollView()
	{
		if (null == scrollview)
			return;
		scrollview.ResetPosition();
		// Also zeroes the position and clip offset so the list shows from its first row;
		// scrollview must carry a UIPanel.
		scrollview.transform.localPosition=Vector3.zero;
		scrollview.GetComponent<UIPanel>().clipOffset=Vector2.zero;
	}
}
