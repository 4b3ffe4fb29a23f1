/*
 * Runs the friends window, which has four tab labels, each tied to one sub-panel: friend list, add
 * friend, friend requests and blacklist. Clicking a tab recolors its label and moves the selection
 * frame; every tab except add also sends a Messenger request. The matching server reply hides all
 * sub-panels, then shows and fills the right one. Enabling the window sends a friend-list request,
 * so it starts on the friend list. Red-dot tips come from the friend message queue on
 * TALNORELLogin.Instance, which is trimmed and saved when the reply for that message type arrives.
 */
using UnityEngine;
using System.Collections;
using game.module.friend;
using System.Collections.Generic;
using DeJson;

public class FriendsMainPanel : SystemTipsBase
{
	public UILabel m_pMyFriends;					//我的好友
	public UILabel m_pAddFriends;					//添加好友
	public UILabel m_pFriendsRequest;				//申请请求
	public UILabel m_pBalckList;					//黑名单
	public UISprite m_pMyfriendtip;					//我的好友Tip
	public UISprite m_pFriendrequesttip;			//好友请求Tip
	public UISprite m_pSelectFrame;                 //选择框
	public UIButton m_pBtnClose;                    //关闭按钮
	public MyFriendsPanel myFrinedsPanel;			//我的好友界面	
	public AddFriendsPanel addFriendsPanel;			//好友添加界面
	public FriendsRequestPanel friendsRequestPanel;	//好友请求界面 
	public BlackListPanel blackListPanel;			//黑名单 	

	/// <summary>
	/// The label that goes back to normal color on the next tab click; it catches up with
	/// m_pSelectLab only when a server reply shows its panel, or at once for the add tab, which
	/// sends no request.
	/// </summary>
	UILabel m_pLastSelectLab = null;				//上一次选中的文本
	UILabel m_pSelectLab = null;					//当前选中的文本
	/// <summary>
	/// Channels are given as 0 to 255 values divided by 255, because UnityEngine.Color takes each
	/// channel in the range 0 to 1.
	/// </summary>
	Color m_pNormalColor = new Color(121/255f,181/255f,188/255f);	//文本未选中颜色		
	Color m_pSelectColor = new Color(185/255f,248/255f,254/255f);	//文本选中颜色

	/// <summary>
	/// Listeners added here are removed in OnDisable in matching pairs, so reopening the window
	/// does not stack handlers; the click handlers use =, which replaces rather than adds.
	/// </summary>
	void OnEnable()
	{
		// Resets to the friend tab each time the window is enabled, whichever tab was open when it
		// closed.
		InitUI();
		//按钮事件的实现
		UIEventListener.Get(m_pMyFriends.gameObject).onClick = MyFriends_OnClickHandler;
		UIEventListener.Get(m_pAddFriends.gameObject).onClick = AddFriends_OnClickHandler;
		UIEventListener.Get(m_pFriendsRequest.gameObject).onClick = FriendsRequest_OnClickHandler;
		UIEventListener.Get(m_pBalckList.gameObject).onClick = BlackList_OnClickHandler;
		UIEventListener.Get(m_pBtnClose.gameObject).onClick = Close_OnClickHandler;

		//收到广播请求好友列表信息
		Messenger<S2CFriendList>.AddListener(ServerNetEvent.S2CFriendList.ToString(),ReceiveS2CFriendList);
		//广播收到申请好友请求界面信息
		Messenger<S2CFriendApplyList>.AddListener(ServerNetEvent.S2CFriendApplyList.ToString(),ReceiveS2CFriendApplyList);
		//广播黑名单
		Messenger<S2CFriendBlacklist>.AddListener(ServerNetEvent.S2CFriendBlacklist.ToString(),ReceiveS2CFriendBlacklist);
	}

	void OnDisable()
	{
		Messenger<S2CFriendList>.RemoveListener(ServerNetEvent.S2CFriendList.ToString(),ReceiveS2CFriendList);
		Messenger<S2CFriendApplyList>.RemoveListener(ServerNetEvent.S2CFriendApplyList.ToString(),ReceiveS2CFriendApplyList);
		Messenger<S2CFriendBlacklist>.RemoveListener(ServerNetEvent.S2CFriendBlacklist.ToString(),ReceiveS2CFriendBlacklist);
	}
	/// <summary>
	/// 初始化UI
	/// </summary>
	void InitUI()
	{
		// Hides the other three panels and forces the friend panel on, so the window shows the
		// friend panel before the list reply arrives.
		if(addFriendsPanel.gameObject.activeSelf)
		{
			addFriendsPanel.gameObject.SetActive(false);
		}
		if(friendsRequestPanel.gameObject.activeSelf)
		{
			friendsRequestPanel.gameObject.SetActive(false);
		}
		if(blackListPanel.gameObject.activeSelf)
		{
			blackListPanel.gameObject.SetActive(false);
		}	
		if(!myFrinedsPanel.gameObject.activeSelf)
		{
			myFrinedsPanel.gameObject.SetActive(true);
		}
		//开启弹窗
		OpenTween (0, 1, 0.25f, 0);
		m_pAddFriends.color = m_pFriendsRequest.color = m_pBalckList.color = m_pNormalColor;
		// Fixed local position of the frame over the friend tab; later clicks tween it to the
		// clicked label's world position instead.
		m_pSelectFrame.transform.localPosition = new Vector3(-26.2f,152,0);
		m_pMyFriends.color = m_pSelectColor;
		m_pLastSelectLab = m_pSelectLab = m_pMyFriends;
		SetTipinfo ();
		// The reply arrives in ReceiveS2CFriendList, which fills the friend panel and clears its
		// red dots.
		C2SFriendList m_pCSreq = new C2SFriendList();
		Messenger<C2SFriendList>.Invoke (ClientNetEvent.C2SFriendList.ToString (), m_pCSreq);
	}
	/// <summary>
	/// 设置Tip
	/// </summary>
	void SetTipinfo()
	{	
		// Both dots start hidden and only queued messages switch them on, so a null or empty queue
		// leaves both off.
		m_pMyfriendtip.gameObject.SetActive (false);
		m_pFriendrequesttip.gameObject.SetActive (false);
		if (TALNORELLogin.Instance.friendmsgs == null || TALNORELLogin.Instance.friendmsgs.Count <= 0)
			return;
		foreach (TALNORELLogin.FriendMsg item in TALNORELLogin.Instance.friendmsgs) {
		    // Types 0 and 2 mark the friend tab and every other type marks the request tab; for
		    // example, a queue holding types 2 and 1 lights both dots.
		    if(item.m_nType == 0 || item.m_nType == 2)
			{
				m_pMyfriendtip.gameObject.SetActive(true);
			}
			else 
			{
				m_pFriendrequesttip.gameObject.SetActive(true);
			}
		}
	}
	#region 广播事件
	/// <summary>
	/// 广播黑名单,显示黑名单信息
	/// </summary>
	/// <param name="msg">Message.</param>
	void ReceiveS2CFriendBlacklist(S2CFriendBlacklist msg)
	{

		// Hides every panel first so only the blacklist stays shown; unlike the other two replies,
		// this one clears no red dot.
		SetPanelActiveIsfalse ();
		blackListPanel.gameObject.SetActive (true);
		blackListPanel.ChangeData (msg.Friend_msg);
		// Only now does the newly selected tab become the one recolored on the next click.
		m_pLastSelectLab = m_pSelectLab;
		
	}
	/// <summary>
	/// 好友请求（置灰红点）,显示好友请求信息
	/// </summary>
	/// <param name="msg">Message.</param>
	void ReceiveS2CFriendApplyList(S2CFriendApplyList msg)
	{
		SetPanelActiveIsfalse ();
		//取消提示
		if (m_pFriendrequesttip.gameObject.activeSelf) 
			m_pFriendrequesttip.gameObject.SetActive (false);
		// Drops type 1 messages, the ones that light the request tab dot, and saves the shorter
		// queue.
		DesFriendMsginfo (1);
		friendsRequestPanel.gameObject.SetActive(true);
		friendsRequestPanel.ChangeData(msg.Friend_msg);
		m_pLastSelectLab = m_pSelectLab;
	}
	/// <summary>
	/// 消除已有红点信息
	/// </summary>
	/// <param name="_type">Type.</param>
	void DesFriendMsginfo(int _type)
	{
		if (TALNORELLogin.Instance.friendmsgs == null || TALNORELLogin.Instance.friendmsgs.Count <= 0)
			return;
		// Works on a list copy because Queue has no removal by index; it walks back to front so
		// RemoveAt never shifts an element not yet checked. Example: types [0,1,2,1] with _type 1
		// leave [0,2], and 2 is broadcast.
		List<TALNORELLogin.FriendMsg> m_ptrmsgs = new List<TALNORELLogin.FriendMsg> (TALNORELLogin.Instance.friendmsgs);
		for (int i = m_ptrmsgs.Count - 1; i >= 0; i--) 
		{
			if(m_ptrmsgs[i].m_nType == _type)
			{
				m_ptrmsgs.RemoveAt(i);
			}
		}
		// Replaces the queue object held by TALNORELLogin instead of editing the old one.
		TALNORELLogin.Instance.friendmsgs = new Queue<TALNORELLogin.FriendMsg>(m_ptrmsgs);
		// Saved per player under the key FriendMsg followed by the player id, as an array
		// serialized with DeJson.
		PlayerPrefs.SetString ("FriendMsg" + NetData.mPlayerData.mID.ToString (), Serializer.Serialize (TALNORELLogin.Instance.friendmsgs.ToArray (), false));
		// Sends the number of remaining friend messages to the main screen, tagged
		// PartType.Friends.
		Messenger<int,PartType>.Invoke (MainChannel.Get ("NewMsgToMain"), TALNORELLogin.Instance.friendmsgs.Count , PartType.Friends);

	}
	/// <summary>
	/// 广播好友列表，显示好友信息
	/// </summary>
	/// <param name="msg">Message.</param>
	void ReceiveS2CFriendList(S2CFriendList msg)
	{
		SetPanelActiveIsfalse ();
		if (m_pMyfriendtip.gameObject.activeSelf)
			m_pMyfriendtip.gameObject.SetActive (false);
		// Types 0 and 2 both light the friend tab dot, so both are cleared when the friend list
		// arrives.
		DesFriendMsginfo (0);
		DesFriendMsginfo (2);
		myFrinedsPanel.gameObject.SetActive(true);
		// getted_strength becomes the count MyFriendsPanel shows and checks before a one-click
		// receive.
		myFrinedsPanel.ChangeData(msg.Friend_msg,msg.getted_strength);
		m_pLastSelectLab = m_pSelectLab;

	}
	#endregion
	#region 点击事件
	/// <summary>
	/// Public way to switch to the request tab from outside. It sends the same request and recolor
	/// as FriendsRequest_OnClickHandler, but the frame jumps to a fixed local position without a
	/// tween.
	/// </summary>
	public void OpenFriendRequestPanel()
	{
		//获得好友申请信息
		C2SFriendApplyList m_pCSreq = new C2SFriendApplyList ();
		Messenger<C2SFriendApplyList>.Invoke (ClientNetEvent.C2SFriendApplyList.ToString (), m_pCSreq);
		m_pSelectFrame.transform.localPosition = new Vector3(-26,52,0);
		if(null != m_pLastSelectLab)
		{
			m_pLastSelectLab.color = m_pNormalColor;
		}
		m_pSelectLab = m_pFriendsRequest;
		m_pSelectLab.color = m_pSelectColor;	
	}
	/// <summary>
	/// 我的好友点击事件
	/// </summary>
	/// <param name="target">Target.</param>
	void MyFriends_OnClickHandler(GameObject target)
	{
		// UIEventListener passes the clicked object; a null one is ignored.
		if (null == target)
			return;
		//获得好友信息
		C2SFriendList m_pCSreq = new C2SFriendList ();
		Messenger<C2SFriendList>.Invoke (ClientNetEvent.C2SFriendList.ToString (), m_pCSreq);
		if(null != m_pLastSelectLab)
		{
			m_pLastSelectLab.color = m_pNormalColor;
		}
		m_pSelectLab = m_pMyFriends;
		m_pSelectLab.color = m_pSelectColor;
		// Tweens the frame in world space to the clicked label over 0.2 s.
		iTween.MoveTo(m_pSelectFrame.gameObject,iTween.Hash("position",target.transform.position,"islocal",false,"time",0.2f,"easetype",iTween.EaseType.easeOutCirc,"oncompletetarget",m_pSelectFrame.gameObject));
	}
	/// <summary>
	/// 添加好友点击事件
	/// </summary>
	/// <param name="target">Target.</param>
	void AddFriends_OnClickHandler(GameObject target)
	{
		// The add tab needs no server data, so its panel is shown and m_pLastSelectLab is updated
		// here rather than in a reply handler.
		if (null == target)
			return;

		if(null != m_pLastSelectLab)
		{
			m_pLastSelectLab.color = m_pNormalColor;
		}
		m_pSelectLab = m_pAddFriends;
		m_pSelectLab.color = m_pSelectColor;
		iTween.MoveTo(m_pSelectFrame.gameObject,iTween.Hash("position",target.transform.position,                            "islocal",false,"time",0.2f,"easetype",iTween.EaseType.easeOutCirc,"oncompletetarget",m_pSelectFrame.gameObject));
		SetPanelActiveIsfalse ();
		addFriendsPanel.gameObject.SetActive (true);
		m_pLastSelectLab = m_pSelectLab;
	}
	/// <summary>
	/// 申请请求点击事件
	/// </summary>
	/// <param name="target">Target.</param>
	void FriendsRequest_OnClickHandler(GameObject target)
	{
		if (null == target)
			return;
		//获得好友申请信息
		C2SFriendApplyList m_pCSreq = new C2SFriendApplyList ();
		Messenger<C2SFriendApplyList>.Invoke (ClientNetEvent.C2SFriendApplyList.ToString (), m_pCSreq);
		if(null != m_pLastSelectLab)
		{
			m_pLastSelectLab.color = m_pNormalColor;
		}
		m_pSelectLab = m_pFriendsRequest;
		m_pSelectLab.color = m_pSelectColor;
		iTween.MoveTo(m_pSelectFrame.gameObject,iTween.Hash("position",target.transform.position,"islocal",false,"time",0.2f,"easetype",iTween.EaseType.easeOutCirc,"oncompletetarget",m_pSelectFrame.gameObject));
	}
	/// <summary>
	/// 黑名单点击事件
	/// </summary>
	/// <param name="target">Target.</param>
	void BlackList_OnClickHandler(GameObject target)
	{
		if (null == target)
			return;
		//获得黑名单信息
		C2SFriendBlacklist m_pCSreq = new C2SFriendBlacklist ();
		Messenger<C2SFriendBlacklist>.Invoke (ClientNetEvent.C2SFriendBlacklist.ToString (), m_pCSreq);
		if(null != m_pLastSelectLab)
		{
			m_pLastSelectLab.color = m_pNormalColor;
		}
		m_pSelectLab = m_pBalckList;
		m_pSelectLab.color = m_pSelectColor;
		iTween.MoveTo(m_pSelectFrame.gameObject,iTween.Hash("position",target.transform.position,"islocal",false,"time",0.2f,"easetype",iTween.EaseType.easeOutCirc,"oncompletetarget",m_pSelectFrame.gameObject));

	}
	/// <summary>
	/// 关闭按钮点击事件
	/// </summary>
	/// <param name="target">Target.</param>
	void Close_OnClickHandler(GameObject target)
	{
		if (null == target)
			return;
		//关闭窗体有动画的表演
		CloseTween (1, 1, 0.25f, 0);
		//回退任务
		Singleton<BacktrackManager>.Instance.Back (1);
	}

	/// <summary>
	/// Hides all four sub-panels; each caller then activates exactly one.
	/// </summary>
	void SetPanelActiveIsfalse()
	{
		if(addFriendsPanel.gameObject.activeSelf)
		{
			addFriendsPanel.gameObject.SetActive(false);
		}
		if(friendsRequestPanel.gameObject.activeSelf)
		{
			friendsRequestPanel.gameObject.SetActive(false);
		}
		if(blackListPanel.gameObject.activeSelf)
		{
			blackListPanel.gameObject.SetActive(false);
		}	
		if(myFrinedsPanel.gameObject.activeSelf)
		{
			myFrinedsPanel.gameObject.SetActive(false);
		}
	}
	#endregion
	#region  窗体开启动画
	/// <summary>
	/// 关闭面板动画
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="delay">Delay.</param>
	public override void CloseTween (float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
	{
		base.CloseTween (from, to, duration, delay);
		
		// Scale is forced to one first, so the shrink always starts from full size even if an open
		// tween was still running.
		gameObject.transform.localScale = Vector3.one;
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.zero, "islocal", true, "time", duration, 
		                                         "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject));
	}
	/// <summary>
	/// 开启面板动画
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="delay">Delay.</param>
	public override void OpenTween (float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
	{  
		base.OpenTween (from, to, duration, delay);
		
		// Starting from zero scale makes the window grow out; easeOutBack overshoots a little
		// before settling at one.
		gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.one, "islocal", true, "time", duration, 
		                                         "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject));
	}
	/// <summary>
	/// 面板动画播放完成后，将面板至为不可见
	/// </summary>
	protected override void OnEndTweenAlphaCompleteHandler ()
	{
		base.OnEndTweenAlphaCompleteHandler ();
			// Deactivating triggers OnDisable, which removes this window's Messenger listeners.
			gameObject.SetActive (false);
	}
	#endregion
}
