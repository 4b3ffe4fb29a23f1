/*
 * Shows the friend list, with the friend count against a table value and the strength count the
 * server reports. Rows are rebuilt on each ChangeData and destroyed on disable. The one-click give
 * and receive buttons send Messenger requests with type 2, and the replies gray out the matching
 * give or receive buttons on the rows. A removal reply deletes that friend's row, and a craft
 * invite reply only shows a floating tip.
 */
using UnityEngine;
using game.module.friend;
using System;
using System.Collections.Generic;
using game.module.battle;

/// <summary>
/// 我的好友界面
/// </summary>
public class MyFriendsPanel :MonoBehaviour
{
	public UILabel m_pNoFriends;                          //提示无好友
	public UILabel m_pFriendsNumber;                      //好友个数
	public UILabel m_pReceiveNumber;                      //领取体力数量
	public UIButton m_pBtnAllReceive;                     //一键领取
	public UIButton m_pBtnAllgive;                        //一键赠送
	public UIScrollView scrollview;                       //滑动组件
    public UIGrid grid;                                   //滑动视图索引
	/// <summary>
	/// Set only by ChangeData from the friend list reply; ReceiveAll_OnClickHandler refuses to send
	/// once it reaches 10.
	/// </summary>
	int m_nGetStrengthNum = 0;                            //可领取体力数量
	List<FriendsItem> FriendsList = new List<FriendsItem>();
	List<FriendMsg> m_pFriendInfoList = new List<FriendMsg>();
	public FriendsItem FriendItem;
	void OnEnable()
	{
		UIEventListener.Get(m_pBtnAllgive.gameObject).onClick=GiveAll_OnClickHandler;
		UIEventListener.Get (m_pBtnAllReceive.gameObject).onClick=ReceiveAll_OnClickHandler;
		Messenger<S2CFriendGiftStrength>.AddListener (ServerNetEvent.S2CFriendGiftStrength.ToString (), ReceiveS2CFriendGiftStrength);
		Messenger<S2CFriendGetStrength>.AddListener (ServerNetEvent.S2CFriendGetStrength.ToString (), ReceiveS2CFriendGetStrength);
		Messenger<S2CFriendRemove>.AddListener (ServerNetEvent.S2CFriendRemove.ToString (), ReceiveS2CFriendRemove);
		Messenger<S2CCraftInvite>.AddListener (ServerNetEvent.S2CCraftInvite.ToString (), ReceiveS2CCraftInvite);
		
	}
	void OnDisable()
	{
		Messenger<S2CFriendGiftStrength>.RemoveListener (ServerNetEvent.S2CFriendGiftStrength.ToString (), ReceiveS2CFriendGiftStrength);
		Messenger<S2CFriendGetStrength>.RemoveListener (ServerNetEvent.S2CFriendGetStrength.ToString (), ReceiveS2CFriendGetStrength);
		Messenger<S2CFriendRemove>.RemoveListener (ServerNetEvent.S2CFriendRemove.ToString (), ReceiveS2CFriendRemove);
		Messenger<S2CCraftInvite>.RemoveListener (ServerNetEvent.S2CCraftInvite.ToString (), ReceiveS2CCraftInvite);
		ClearFriendsItem ();
	}
	void ReceiveS2CCraftInvite(S2CCraftInvite msg)
	{
		Singleton<SystemTipsManager>.Instance.FloatTip ("诸神争霸切磋邀请发送成功~");
	}
	/// <summary>
	/// 广播删除好友结果事件
	/// </summary>
	/// <param name="msg">Message.</param>
	void ReceiveS2CFriendRemove(S2CFriendRemove msg)
	{
		RemoveFriendItem (msg.player_id);
	}
	/// <summary>
	/// 广播赠送体力结果事件
	/// </summary>
	/// <param name="msg">Message.</param>
	void ReceiveS2CFriendGiftStrength(S2CFriendGiftStrength msg)
	{
		if (FriendsList.Count <= 0)
			return;
		// Type 1 grays the give button of the one player named in the reply; any other type grays
		// the give button on every row.
		if (msg.type == 1) 
		{
			for (int i = 0; i < FriendsList.Count; i++) 
			{
				if(FriendsList[i].m_nPlayer_id == msg.player_id)
				{
					FriendsList[i].SetButtonGray(FriendsList[i].Btn_Give,FriendsList[i].lab_give,true);
				}
			}
			Singleton<SystemTipsManager>.Instance.FloatTip("赠送体力成功");
		} 
		else 
		{
			for (int i = 0; i < FriendsList.Count; i++) 
			{
				FriendsList[i].SetButtonGray(FriendsList[i].Btn_Give,FriendsList[i].lab_give,true);
			}
			Singleton<SystemTipsManager>.Instance.FloatTip("赠送体力成功");
		}

	}
	/// <summary>
	/// 领取体力成功
	/// </summary>
	/// <param name="msg">Message.</param>
	void ReceiveS2CFriendGetStrength(S2CFriendGetStrength msg)
	{
		if (FriendsList.Count <= 0)
			return;
		// An empty id list means nothing was collected, so only a tip is shown and no button
		// changes.
		if (msg.player_id.Count <= 0) {
			Singleton<SystemTipsManager>.Instance.FloatTip("没有可以领取的体力哦");
			return;
		}
		// Each listed id grays the receive button of every row with that id.
		for (int i = 0; i < msg.player_id.Count; i++) 
		{
			for(int j = 0; j < FriendsList.Count; j++)
			{
				if(msg.player_id[i] == FriendsList[j].m_nPlayer_id)
				{
					Debug.Log("准备置灰了");
					FriendsList[j].SetButtonGray(FriendsList[j].Btn_Receive,FriendsList[j].lab_receive,true);
				}
			}
		}
		Singleton<SystemTipsManager>.Instance.FloatTip("领取体力成功");
	}
	/// <summary>
	/// Rebuilds the rows from the list already stored.
	/// </summary>
	public void ChangeData()
	{
		Init ();
	}
	public void ChangeData(List<FriendMsg> pfriendsList,int getStrength)
	{
		m_pFriendInfoList = pfriendsList;
		m_nGetStrengthNum = getStrength;
		Init ();
	}
	void Init()
	{
		Debug.Log("我有"+m_pFriendInfoList.Count.ToString()+"个好友~");
		// With no friends, the no-friends label shows and the count labels keep their earlier
		// text.
		if (m_pFriendInfoList.Count <= 0) {
			m_pNoFriends.gameObject.SetActive (true);
			return;
		}
		m_pNoFriends.gameObject.SetActive (false);
		CreateFriendsItem ();
		OthersModel m_pModel = CTable<int, OthersModel, OthersList>.Find(1701);
		// Shows the count over the value of the OthersModel row with key 1701; for example, 12
		// friends and a value of 50 give 12/50. Find must return a row, or reading value throws.
		m_pFriendsNumber.text = m_pFriendInfoList.Count.ToString() + "/" + m_pModel.value;
		m_pModel = CTable<int, OthersModel, OthersList>.Find (1703);
		m_pReceiveNumber.text = m_nGetStrengthNum.ToString ();
	}
	/// <summary>
	/// ScrollView重置
	/// </summary>
	void ResetScrollView()
	{
		if (null == scrollview)
			return;
		scrollview.ResetPosition();
		scrollview.transform.localPosition = Vector3.zero;
		scrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
	}
	/// <summary>
	/// 创建item
	/// </summary>
	void CreateFriendsItem()
	{
		if (null == FriendItem || m_pFriendInfoList.Count <= 0)
			return;
		ClearFriendsItem ();
		for (int i = 0; i < m_pFriendInfoList.Count; i++) 
		{
			FriendsItem fd=Instantiate(FriendItem) as FriendsItem;
			fd.transform.SetParent (grid.transform);
			fd.transform.localScale = Vector3.one;
			fd.GetComponent<UIDragScrollView>().scrollView = scrollview;
			// Mode 1 is the friend-row mode of FriendsItem.ChangeData.
			fd.ChangeData(m_pFriendInfoList[i],1);
			FriendsList.Add(fd);
		}
		ResetScrollView ();
		// Repositions straight away and again after a short delay, as RemoveFriendItem does, because
		// ClearFriendsItem's old rows are still children until the end of the frame.
		grid.Reposition ();
		SingletonUnity<TimerAction>.Instance.DoAction(0.05f,()=>{grid.Reposition();});
	}
	/// <summary>
	/// 删除某个朋友
	/// </summary>
	/// <param name="playerid">Playerid.</param>
	void RemoveFriendItem(int playerid)
	{
		if(FriendsList.Count <= 0)
			return ;
		 
		for(int i = 0; i < FriendsList.Count; i++)
		{
			if(FriendsList[i].m_nPlayer_id == playerid)
			{
				Destroy(FriendsList[i].gameObject);
				FriendsList.RemoveAt(i);
			}
		}
		// Resets the scroll, then repositions after 0.05 s, once the destroyed row has left at
		// frame end.
		ResetScrollView ();
		SingletonUnity<TimerAction>.Instance.DoAction(0.05f,()=>{grid.Reposition();});
	}
	#region 点击事件
	/// <summary>
	/// 一键赠送按键点击事件
	/// </summary>
	/// <param name="target">Target.</param>
	void GiveAll_OnClickHandler(GameObject target)
	{
		if (null == target)
			return;
		C2SFriendGiftStrength m_pC2SReq = new C2SFriendGiftStrength ();
		// Both one-click buttons send type 2; the gift reply treats any type other than 1 as
		// covering all rows.
		m_pC2SReq.type = 2;
		Messenger<C2SFriendGiftStrength>.Invoke (ClientNetEvent.C2SFriendGiftStrength.ToString (), m_pC2SReq);
	}
	/// <summary>
	/// 一键领取按钮点击事件
	/// </summary>
	/// <param name="target">Target.</param>
	void ReceiveAll_OnClickHandler(GameObject target)
	{
		if (null == target)
			return;
		// Example: a reported count of 10 shows the limit alert and sends nothing, while 9 sends
		// the request.
		if (m_nGetStrengthNum >= 10)
		{
			Singleton<SystemTipsManager>.Instance.Alert("您的领取次数已达到上限哦！",string.Empty,Vector2.zero,new Vector3());
			return ;
		}
		C2SFriendGetStrength m_pC2SReq = new C2SFriendGetStrength ();
		m_pC2SReq.type = 2;
		Messenger<C2SFriendGetStrength>.Invoke (ClientNetEvent.C2SFriendGetStrength.ToString (), m_pC2SReq);
	}
	/// <summary>
	/// Destroys every row object and empties the list; it runs before each rebuild and on disable.
	/// </summary>
	void ClearFriendsItem()
	{
		if (FriendsList.Count <= 0)
			return;
		for (int i = 0; i < FriendsList.Count; i++) 
		{
			Destroy(FriendsList[i].gameObject);
		}
		FriendsList.Clear ();
	}

	#endregion
}
