/*
 * Runs the PVP hero-pick room: OnEnable wires the buttons, subscribes to five server messages
 * through Messenger, builds the hero grid and starts a 60-second countdown, and OnDisable undoes
 * all of it. Picking takes two steps: a hero click sends a select request, and the highlight moves
 * only when the server's select reply arrives; the confirm button then sends a confirm request,
 * and its reply locks the panel. Room pushes update teammate and enemy slots, restart the
 * countdown from the server's cd_time, and gray out heroes teammates have taken. ChangeData must
 * run with the team list before picking, because it sets the local slot index that the pick
 * handler needs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using game.module.battle;
using game.module.equip;

public class PvpMatchingPanel :SystemTipsBase
{
	
	/// <summary>
	/// Indexed directly by player_index from PushPvpRoom and by m_nMyPosition, so both must fall
	/// inside this list.
	/// </summary>
	public List<Matchingheroinfo> m_pMyList = new List<Matchingheroinfo>();//我方的玩家头像
	public List<Matchingheroinfo> m_pEnemyList = new List<Matchingheroinfo>();//敌方的玩家头像
	
	public UIInput m_pinput;//输入
	public UILabel m_pInputlabel;//输入内容
	public UILabel m_pTime;//计时
	public UILabel m_pBtnlabel;
	public UIButton m_pbtn_ok;//确认按钮
	public UIButton m_pbtn_Send;//发送按钮
	public UISprite spr_colse;//关闭按钮
	public UIGrid m_pHeroGrid;//Grid
	public UIScrollView m_pScrollview;//身下滚动条
	public UIScrollBar m_pScrollbar;//右侧滚动条
	public UISprite m_pSelect;//选择框
	public UILabel m_pAll;//全部英雄
	public UILabel m_pShort;//近卫
	public UILabel m_pCenter;//术士
	public UILabel m_pLong;//游侠
	public SelectHeroInfo m_pHeroinfo;//预设
	
	public Transform m_pChatParent;
	public PvpChatItem m_pPvpchatitem;//聊天子空调
	public UIScrollView m_pChatScrollview;
	
	/// <summary>
	/// Running total of chat item heights; each new item is placed at minus this value and then
	/// adds its name label height.
	/// </summary>
	private int m_nChatHeight = 0;//计算聊天时控制的变量
	/// <summary>
	/// Total amount the chat view has been shifted once the chat grew past 176; ResetScrollviewChat
	/// zeroes it.
	/// </summary>
	private int m_nScrollHeight = 0;
	/// <summary>
	/// Counted down in Update while isOK is false; reset to 60 on expiry or reset, or to the
	/// server's cd_time on a confirm push.
	/// </summary>
	private float m_fSurplusTime = 60;//计时60秒
	/// <summary>
	/// Stays -1 until SetPlayerInfo finds the local player's id; HeroInfo_OnClickHandler ignores
	/// clicks while it is -1.
	/// </summary>
	private int m_nMyPosition= -1;//当前玩家的位置
	/// <summary>
	/// Template ids teammates have confirmed (push code 2), grayed again by SetSelectHeroGray after
	/// every filter switch.
	/// </summary>
	private List<int> m_pSelectHeroidList = new List<int>();//保存玩家选择的英雄ID
	/// <summary>
	/// Grid items in the same order as the list GetOwnedHeroesList returned; ChangeIndexHeroItem
	/// reuses them rather than making new ones.
	/// </summary>
	private List<SelectHeroInfo> m_pHerolist = new List<SelectHeroInfo>();//保存创建出来的英雄列表的信息
	private bool isClose = false;
	/// <summary>
	/// Item currently highlighted as the local pick; while it is null, Ready_OnClickHandler refuses
	/// to send a confirm.
	/// </summary>
	private SelectHeroInfo m_pLaseSelectHeroinfo;
	/// <summary>
	/// Item clicked last, waiting for the server's select reply, which reads it.
	/// </summary>
	private SelectHeroInfo m_pSelectHeroInfo;
	/// <summary>
	/// Set by the confirm reply; once true, hero clicks are ignored until ResetOtherData.
	/// </summary>
	private bool m_isReady = false;//是否准备OK
	
	private int m_nEnemyCount = 0;
	private bool isSelect = false;
	private int heroId = 0;
	private List<BeanPvpTeamPlayer> m_pMyPlayerList = new List<BeanPvpTeamPlayer>();
	private List<BeanPvpTeamPlayer> m_pEnemyPlayerList = new List<BeanPvpTeamPlayer>();
	
	private TweenRotation m_pTweenRotation;
	private TweenScale m_pTweenScale;
	
	private List<PvpChatItem> m_pChatList = new List<PvpChatItem>();
	
	/// <summary>
	/// Maps a player_index from push code 1 to the template id that slot picked, so the slot's
	/// previous hero can be ungrayed when it changes.
	/// </summary>
	private Dictionary<int,int> m_pEnemySelectHero = new Dictionary<int,int>();
	
	/// <summary>
	/// Template id the server accepted for the local player, highlighted again after each filter
	/// switch.
	/// </summary>
	private int m_nCurSelectHeroid;
	
	/// <summary>
	/// While false, Update runs the countdown; it turns true when the countdown reaches zero.
	/// </summary>
	public bool isOK
	{
		get;
		set;
	}

	void OnEnable()
	{
		UIEventListener.Get (spr_colse.gameObject).onClick = Close_OnClickHandler;
		UIEventListener.Get (m_pbtn_Send.gameObject).onClick = Send_OnClickHandler;
		UIEventListener.Get (m_pbtn_ok.gameObject).onClick = Ready_OnClickHandler;
		UIEventListener.Get (m_pAll.gameObject).onClick = All_OnClickHandler;
		UIEventListener.Get (m_pShort.gameObject).onClick = Short_OnClickHandler;
		UIEventListener.Get (m_pCenter.gameObject).onClick = Center_OnClickHandler;
		UIEventListener.Get (m_pLong.gameObject).onClick = Long_OnClickHandler;
		
		//监听服务器发的协议
		Messenger<PushChatPvp>.AddListener(ServerNetEvent.PushChatPvp.ToString(), ReceivePushChatPvp);//服务器收到聊天发过来的协议
		Messenger<S2CPvpSelectHero>.AddListener(ServerNetEvent.S2CPvpSelectHero.ToString(), ReceiveS2CPvpSelectHero);//服务器收到选择英雄的协议
		Messenger<S2CPvpConfirmHero>.AddListener(ServerNetEvent.S2CPvpConfirmHero.ToString(), ReceiveS2CPvpConfirmHero);//服务器收到确认英雄的协议
		Messenger<PushPvpRoom>.AddListener (ServerNetEvent.PushPvpRoom.ToString (), ReceivePushPvpRoom);//服务器收到房间状态发送的协议
		Messenger<PushPvpStart>.AddListener (ServerNetEvent.PushPvpStart.ToString (), ReceivePushPvpStart);//服务器通知副本开始
		
		// Position 0 builds the unfiltered list with every owned hero.
		CreateAllHero(0);
		isOK = false;
		m_pScrollbar.value = 0.001f;
		m_pScrollbar.barSize = 0.5f;//设置滚动条拖拽大小
	}

	/// <summary>
	/// The chat items are cleared before the scroll view is reset, so m_nChatHeight and
	/// m_nScrollHeight both start at zero the next time the panel opens.
	/// </summary>
	void OnDisable()
	{
		ClearChatitem();//清空聊天列表
		ClearAllHero();//清空选择的英雄
		ResetScrollviewChat();//位置重置
		ResetOtherData();//数据重置
		
		// Each removal matches an AddListener in OnEnable, so a disabled panel gets no further
		// server messages.
		Messenger<PushChatPvp>.RemoveListener(ServerNetEvent.PushChatPvp.ToString(), ReceivePushChatPvp);//服务器收到聊天发过来的协议
		Messenger<S2CPvpSelectHero>.RemoveListener(ServerNetEvent.S2CPvpSelectHero.ToString(), ReceiveS2CPvpSelectHero);//服务器收到选择英雄的协议
		Messenger<S2CPvpConfirmHero>.RemoveListener(ServerNetEvent.S2CPvpConfirmHero.ToString(), ReceiveS2CPvpConfirmHero);//服务器收到确认英雄的协议
		Messenger<PushPvpRoom>.RemoveListener (ServerNetEvent.PushPvpRoom.ToString (), ReceivePushPvpRoom);//服务器收到房间状态发送的协议
		Messenger<PushPvpStart>.RemoveListener (ServerNetEvent.PushPvpStart.ToString (), ReceivePushPvpStart);//服务器通知副本开始
	}

	/// <summary>
	/// Example: after 0.5 s from 60 the label shows 59, because the cast truncates; at zero the
	/// timer goes back to 60 and isOK stops the countdown, with no other action here.
	/// </summary>
	void Update()
	{
		if (isOK == false)
		{
			m_fSurplusTime -= Time.deltaTime;
			m_pTime.text = Locallanguage.GetFormat("sy_pvp_024",(int)m_fSurplusTime).ToString();
			if (m_fSurplusTime <= 0)
			{
				m_fSurplusTime = 60;
				isOK = true;
			}
		}
	}

	/// <summary>
	/// The start message is stored on SecretCore before the scene switch. Unity's Destroy takes
	/// effect at the end of the frame, so the steps after it still run.
	/// </summary>
	private void ReceivePushPvpStart(PushPvpStart msg)
	{
		Debug.Log("pvp start!");
		Singleton<SecretCore>.Instance.pvpPlayerInfo = msg;
		
		Destroy(this.gameObject);
		Singleton<SecretCore>.Instance.m_pMatchType = MatchType.None;
		CloseTween(1f, 0f, 0.2f, 0f);
		Singleton<GameStatus>.Instance.Go(PartType.PvpScene);
		
		PvpLoadingPanel panel = UIManager.mInstance.GetTarget<PvpLoadingPanel>(HudType.PvpLoadingPanel);
		panel.ChangePvpData();
	}
	/// <summary>
	/// 收到确认英雄的协议
	/// </summary>
	/// <param name="msg">Message.</param>
	private void ReceiveS2CPvpConfirmHero(S2CPvpConfirmHero msg)
	{
		// The reply carries nothing used here; m_isReady blocks hero clicks, and turning off both
		// the UIButton and its collider stops further confirm clicks until ResetOtherData turns
		// them back on.
		m_isReady = true;
		m_pBtnlabel.text = Locallanguage.Get("sy_pvp_014");
		m_pbtn_ok.enabled = false;
		m_pbtn_ok.GetComponent<UISprite>().color = new Color(0, 255, 255);
		m_pBtnlabel.color = new Color(0, 1, 1);
		m_pbtn_ok.collider.enabled = false;
	}
	/// <summary>
	/// 状态改变时发的协议
	/// </summary>
	/// <param name="msg">Message.</param>
	private void ReceivePushPvpRoom(PushPvpRoom msg)
	{
		// Codes 1 and 2 are own-team pick and confirm, 11 and 12 are enemy pick and confirm, and
		// 20 dissolves the room; other codes do nothing.
		switch (msg.operation_type)
		{
		case 1://我方选择了某个英雄
			Debug.Log("PushPvpRoom我方选择英雄");
			
			// Hides the slot's waiting state and shows the hero icon instead.
			m_pMyList[msg.player_index].m_pStateShow.gameObject.SetActive(false);
			m_pMyList[msg.player_index].m_pIconShow.gameObject.SetActive(true);
			
			m_pMyList[msg.player_index].ChangeIconData(msg.hero_info);
			m_pMyList[msg.player_index].ChangePvpState(msg.operation_type);
			
			// Grays the picked hero in the local grid and ungrays whatever this slot had picked
			// before.
			CheckEnemyIsChangeHero(msg.player_index,msg.hero_info.template_id);
			
			break;
		case 2://我方确认了某个英雄
			Debug.Log("PushPvpRoom我方确认英雄");
			
			// The confirm is shown by playing the scale tween on the slot's hero quality sprite.
			m_pTweenScale = m_pMyList[msg.player_index].m_pSelectHero.Spr_HeroQuality.GetComponent<TweenScale>();
			m_pTweenScale.enabled = true;
			m_pTweenScale.PlayForward();
			
			heroId = msg.hero_info.template_id;
			
			m_pMyList[msg.player_index].ChangePvpState(msg.operation_type);
			
			m_fSurplusTime = msg.cd_time;//重置为服务器发过来的时间
			
			// Kept so that SetSelectHeroGray can gray these heroes again after the grid is rebuilt
			// for another filter.
			m_pSelectHeroidList.Add(msg.hero_info.template_id);
			
			
			break;
		case 11://敌方选择人某个英雄
			// An enemy pick reveals no hero, only spins the state icon; ResetToBeginning lets a
			// repeat pick restart the spin, and WaitTime stops it after 0.2 s.
			m_pTweenRotation = m_pEnemyList[msg.player_index].m_pStateShow.GetComponent<TweenRotation>();
			m_pTweenRotation.ResetToBeginning();
			m_pTweenRotation.enabled = true;
			m_pTweenRotation.PlayForward();
			
			StartCoroutine(WaitTime(m_pTweenRotation));
			
			m_pEnemyList[msg.player_index].ChangePvpState(msg.operation_type);
			
			Debug.Log("PushPvpRoom敌方选择英雄");
			
			break;
		case 12://敌方确认某个英雄
			Debug.Log("PushPvpRoom敌方确认英雄");
			
			m_pTweenScale = m_pEnemyList[msg.player_index].m_pStateShow.GetComponent<TweenScale>();
			m_pTweenScale.enabled = true;
			m_pTweenScale.PlayForward();
			
			m_pEnemyList[msg.player_index].ChangePvpState(msg.operation_type);
			
			// An enemy confirm is shown by swapping the state icon sprite.
			m_pEnemyList[msg.player_index].m_pStateIcon.spriteName = "Pvpok";
			
			m_fSurplusTime = msg.cd_time;//重置为服务器发过来的时间
			
			break;
		case 20://解散房间
			// Clears the member list and sets isClose, so that the close animation's end handler
			// shows the dissolve alert, and sends a C2SPvpViewPanel request.
			Singleton<SecretCore>.Instance.m_pPvpMember.Clear();
			
			isClose = true;
			
			C2SPvpViewPanel msg2 = new C2SPvpViewPanel();
			Messenger<C2SPvpViewPanel>.Invoke(ClientNetEvent.C2SPvpViewPanel.ToString(), msg2);
			
			CloseTween(1, 1, 0.25f, 0f);
			
			Debug.Log("PushPvpRoom房间解散");
			
			Singleton<SecretCore>.Instance.m_pMatchType = MatchType.None;
			break;
			
		}
	}

	/// <summary>
	/// Stops the spin after 0.2 s and sets the rotation back to zero; the null check covers a tween
	/// destroyed during the wait.
	/// </summary>
	IEnumerator WaitTime(TweenRotation tweenrotation)
	{
		yield return new WaitForSeconds(0.2f);
		if (tweenrotation != null)
		{
			tweenrotation.enabled = false;
			tweenrotation.transform.rotation = Quaternion.Euler(Vector3.zero);
		}
		yield return null;
	}

	private void ReceiveS2CPvpSelectHero(S2CPvpSelectHero msg)
	{
		// The reply's contents are not read: the hero comes from m_pSelectHeroInfo, set by the
		// last click, so a reply must follow a click.
		m_nCurSelectHeroid = m_pSelectHeroInfo.heroCore.mTemplate_id;
		
		// Takes the highlight off the previous pick and restores its colors before the new pick is
		// highlighted.
		if (null != m_pLaseSelectHeroinfo)
		{
			m_pLaseSelectHeroinfo.Spr_selected.gameObject.SetActive(false);
			m_pLaseSelectHeroinfo.Spr_HeroIcon.color = new Color(1,1,1);
			
			m_pLaseSelectHeroinfo.Spr_HeroQuality.color = new Color(1,1,1);
			      
		}

		
		// The activeSelf check skips the recoloring when the server confirms the hero that is
		// already highlighted.
		if (!m_pSelectHeroInfo.Spr_selected.gameObject.activeSelf)
		{
			m_pSelectHeroInfo.Spr_selected.gameObject.SetActive(true);
			m_pSelectHeroInfo.Spr_HeroIcon.color = new Color(0, 1, 1);
			m_pSelectHeroInfo.Spr_HeroQuality.color = new Color(0, 1, 1);
			
		}

		m_pLaseSelectHeroinfo = m_pSelectHeroInfo;
		
		// m_nMyPosition is valid here because the click handler refuses to send while it is -1.
		m_pMyList[m_nMyPosition].m_pStateShow.gameObject.SetActive(false);
		m_pMyList[m_nMyPosition].m_pIconShow.gameObject.SetActive(true);

		m_pMyList[m_nMyPosition].m_pSelectHero.Init(m_pSelectHeroInfo.heroCore.mTemplate_id, false);
	}

	private void ReceivePushChatPvp(PushChatPvp msg)
	{

		// Messages from a sender_id not in the member list are dropped. Each matched message also
		// clears the input, even when someone else sent it.
		for (int i = 0; i < Singleton<SecretCore>.Instance.m_pPvpMember.Count; i++)
		{
			if (Singleton<SecretCore>.Instance.m_pPvpMember[i].id == msg.sender_id)
			{
				CreateChatItem(Singleton<SecretCore>.Instance.m_pPvpMember[i].name,msg.content,false);

				m_pInputlabel.text = string.Empty;
				m_pinput.value = string.Empty;
			}
		}
	}
	/// <summary>
	/// 检查对方是否改变了英雄
	/// </summary>
	/// <param name="temple_id">Temple_id.</param>
	/// <param name="lastid">Lastid.</param>
	private void CheckIsHaveHeroChange(int temple_id, int lastid)
	{
		// Grays temple_id and disables its collider, and restores lastid. Example: temple_id 101,
		// lastid 100 grays 101 and reenables 100; lastid -1 or 0 restores nothing unless an item
		// has that id.
		if (m_pHerolist.Count <= 0)
		{
			return;
		}

		for(int i = 0; i < m_pHerolist.Count; i++)
		{
			if (m_pHerolist[i].heroCore.mTemplate_id == temple_id)
			{
				m_pHerolist[i].collider.enabled = false;
				m_pHerolist[i].Spr_HeroIcon.color = new Color(0,1,1);
				m_pHerolist[i].Spr_HeroQuality.color = new Color(0,1,1);
				Debug.Log("我来置灰操作了");
			}
			else 
			{
				if (m_pHerolist[i].heroCore.mTemplate_id == lastid)
				{
					m_pHerolist[i].collider.enabled = true;
					m_pHerolist[i].Spr_HeroIcon.color = new Color(1,1,1);
					m_pHerolist[i].Spr_HeroQuality.color = new Color(1,1,1);
				}
				
			}

		}
	}
	/// <summary>
	/// 检查对方是否有改变英雄
	/// </summary>
	/// <param name="nkey">Nkey.</param>
	/// <param name="nvalue">Nvalue.</param>
	private void CheckEnemyIsChangeHero(int nkey,int nvalue)
	{
		// Example: slot 1 picks 101, so {1:101} is added and 101 grayed; slot 1 then picks 102, so
		// 102 is grayed, 101 restored and the map becomes {1:102}. The empty-map branch acts the
		// same as adding a new key.
		if (m_pEnemySelectHero.Count <= 0)
		{
			m_pEnemySelectHero.Add(nkey,nvalue);
			CheckIsHaveHeroChange(nvalue,-1);
			return;
		}
		if (m_pEnemySelectHero.ContainsKey(nkey))
		{
			CheckIsHaveHeroChange(nvalue,m_pEnemySelectHero[nkey]);
			m_pEnemySelectHero[nkey] = nvalue;
		}else
		{
			m_pEnemySelectHero.Add(nkey,nvalue);
			CheckIsHaveHeroChange(nvalue,-1);
		}


	}


	/// <summary>
	/// 重置数据
	/// </summary>
	private void ResetOtherData()
	{
		// Resets the pick state and restores the confirm button and its label color (227,207,166
		// scaled to 0–1); it leaves m_pSelectHeroidList, m_pEnemySelectHero and m_nCurSelectHeroid
		// as they are.
		isOK = false;
		
		m_isReady = false;
		
		m_nMyPosition = -1;
		
		m_pLaseSelectHeroinfo = null;
		
		m_fSurplusTime = 60;

		m_pbtn_ok.enabled = true;
		m_pbtn_ok.GetComponent<UISprite>().color = Color.white;
		m_pBtnlabel.color = new Color(227/255f, 207/255f, 166/255f);
		m_pbtn_ok.collider.enabled = true;
	}

	/// <summary>
	/// 确认英雄按钮
	/// </summary>
	/// <param name="target">Target.</param>
	private void Ready_OnClickHandler(GameObject target)
	{
		if (null == target)
		{
			return;
		}
		
		// A confirm needs a highlighted pick, which exists only after a select reply or
		// GetIdSetSelect.
		if (m_pLaseSelectHeroinfo == null)
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_pvp_026"), new Vector2(0, 0),
			                                               new Vector3(0, 0, 0), true);
			return;
		}

		// No fields are set on the confirm request, so the hero is not sent with it.
		C2SPvpConfirmHero msg = new C2SPvpConfirmHero();
		Messenger<C2SPvpConfirmHero>.Invoke(ClientNetEvent.C2SPvpConfirmHero.ToString(), msg);
	}
	/// <summary>
	/// 关闭按钮
	/// </summary>
	/// <param name="target">Target.</param>
	private void Close_OnClickHandler(GameObject target)
	{
		if (null == target)
		{
			return;
		}
		
		// isClose makes the end-of-tween handler show an alert after the panel is destroyed.
		isClose = true;
		CloseTween(1, 1, 0.25f, 0f); 
	}
	

	/// <summary>
	/// 发送聊天内容
	/// </summary>
	/// <param name="target">Target.</param>
	private void Send_OnClickHandler(GameObject target)
	{
		if (null == target)
		{
			return;
		}
		
		// The check reads the label, not m_pinput.value; the input is cleared only when a chat
		// push arrives from a known member.
		if (m_pInputlabel.text == string.Empty)
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("co_058"), new Vector2(0, 0),
			                                               new Vector3(0, 0, 0), true);
			return;
		}
		
		C2SChatPvp msg = new C2SChatPvp();
		msg.content = m_pInputlabel.text;
		Messenger<C2SChatPvp>.Invoke(ClientNetEvent.C2SChatPvp.ToString(), msg);
	}

	/// <summary>
	/// 创建聊天条目
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="value">Value.</param>
	/// <param name="isSystem">If set to <c>true</c> is system.</param>
	private void CreateChatItem(string name, string value, bool isSystem)
	{
		// Example: items 30 high sit at y 0, -30, -60 and so on; after six of them the total is
		// 180, which is over 176, so the view scrolls by 30, and each later item scrolls it by its
		// own height.
		if (null == m_pPvpchatitem)
		{
			return;
		}
		
		PvpChatItem item = Instantiate(m_pPvpchatitem) as PvpChatItem;
		item.gameObject.SetActive(true);
		item.transform.parent = m_pChatParent;
		item.transform.localScale = Vector3.one;
		if (isSystem)
		{
			item.SystemData(value);
			
		}else
		{
			item.ChangeData(name, value);
		}
		
		item.transform.localPosition = new Vector3(0f, -m_nChatHeight, 0f);
		
		m_pChatList.Add(item);
		
		m_nChatHeight += item.m_pName.height;
		
		//如果聊天高度大于176启动拉动
		if (m_nChatHeight > 176)
		{
			ScrollviewchatReset(item.m_pName.height);
		}
		
	}

	/// <summary>
	/// 聊天滚动条拉动重置切位置
	/// </summary>
	/// <param name="hight">Hight.</param>
	private void ScrollviewchatReset(int hight)
	{
		if (null == m_pChatScrollview)
		{
			return;
		}
		
		// Example: a total of 30 moves the view to y -155 and sets the clip offset to -30; moving
		// the panel one way and the clip the other keeps the clipped area in place on screen while
		// the content scrolls.
		m_nScrollHeight += hight;
		
		m_pChatScrollview.ResetPosition();
		m_pChatScrollview.transform.localPosition = new Vector3(0, -185+m_nScrollHeight, 0f);
		
		m_pChatScrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0-m_nScrollHeight);
	}
	/// <summary>
	/// 刷新时重置聊天
	/// </summary>
	private void ResetScrollviewChat()
	{
		if (null == m_pChatScrollview)
		{
			return;
		}
		// Returns the chat view to its base y of -185 with no clip offset, matching an empty chat
		// list.
		m_pChatScrollview.ResetPosition();
		m_pChatScrollview.transform.localPosition = new Vector3(0, -185, 0);
		
		m_pChatScrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0,0);
		
		m_nScrollHeight = 0;
	}
	
	/// <summary>
	/// 清空聊天条目
	/// </summary>
	private void ClearChatitem()
	{
		if (m_pChatList.Count <= 0) 
		{
			return;
		}
		
		for (int i = 0 ; i < m_pChatList.Count ; i ++ )
		{
			Destroy(m_pChatList[i].gameObject);
		}
		
		m_pChatList.Clear();

		// Reset so the next chat item is placed at the top again.
		m_nChatHeight = 0;
	}


	/// <summary>
	/// 改变我方或者是敌方玩家的头像
	/// </summary>
	/// <param name="mylist">Mylist.</param>
	/// <param name="Ecount">Ecount.</param>
	/// <param name="type">1协议改变数据，2本地测试</param>
	public void ChangeData(List<BeanPvpTeamPlayer> mylist, int Ecount, int type)
	{

		// The member list on SecretCore is used by the chat sender lookup and cleared on dissolve;
		// type 1 or 2 decides how the unused slots are filled.
		Singleton<SecretCore>.Instance.m_pPvpMember = mylist;
		m_pMyPlayerList = mylist;
		m_nEnemyCount = Ecount;

		Singleton<SecretCore>.Instance.m_nPvpMatchType = type;

		SetPlayerInfo();
	}
	
	/// <summary>
	/// 设置各个头像的位置和玩家的数据
	/// </summary>
	private void SetPlayerInfo()
	{

		// Example: three own slots, two players, type 1: slots 0 and 1 get names and a system chat
		// line each, and slot 2 gets ChangeData(); with any type other than 1 or 2, unused slots
		// are left as they are.
		if (m_pMyPlayerList.Count <= 0) 
		{
			return;
		}
		 
		for (int i = 0; i < m_pMyList.Count; i++)
		{
			if (i < m_pMyPlayerList.Count)
			{
				// Finds the local player's slot by matching ids against NetData.
				if (m_pMyPlayerList[i].id == NetData.mPlayerData.mID)
				{
					m_nMyPosition = i;
				}
				m_pMyList[i].ChangeDataMySelfTest(m_pMyPlayerList[i].name, 2);
				CreateChatItem(string.Empty,Locallanguage.GetFormat("sy_pvp_015", m_pMyPlayerList[i].name),true);
			}else if(Singleton<SecretCore>.Instance.m_nPvpMatchType == 1)//协议改变数据
			{
				m_pMyList[i].ChangeData();
				
			}else if(Singleton<SecretCore>.Instance.m_nPvpMatchType == 2)//本地测试
			{
				m_pMyList[i].ChangeDataMySelfTest("玩家" + (i + 1).ToString(),1);
			}

		}
		

		// Enemy slots below m_nEnemyCount get a placeholder name numbered i+1; no enemy identities
		// are used.
		for (int i = 0; i < m_pEnemyList.Count; i++)
		{
			if (i < m_nEnemyCount)
			{
				m_pEnemyList[i].ChangeEnemyData("玩家" + (i + 1).ToString(),2);
			}else if(Singleton<SecretCore>.Instance.m_nPvpMatchType == 1)
			{
				m_pEnemyList[i].ChangeData();
				
			}else if(Singleton<SecretCore>.Instance.m_nPvpMatchType == 2)
			{
				m_pEnemyList[i].ChangeEnemyData("玩家" + (i + 1).ToString(),1);
			}
			
		}

		
	}


	
	#region 英雄列表
	/// <summary>
	/// Works on a copy of NetData.mHeroInfoList. Position 0 returns every owned hero, and 1–3 (the
	/// three class tabs) keep only heroes whose model position matches; both paths use the same
	/// sort.
	/// </summary>
	private List<HeroInfo> GetOwnedHeroesList(int position)
	{
		List<HeroInfo> herosTemp = new List<HeroInfo>(NetData.mHeroInfoList);
		//英雄排序
		if (position == 0)
		{
			herosTemp = GameAssistManager.PvpHeroListSortToAlreadyHave(herosTemp);
			return herosTemp;
		}
		List<HeroInfo> herosTempFilter = new List<HeroInfo>();
		
		for ( int i = 0 ; i < herosTemp.Count ; i ++ )		
		{
			HeroCore heroCore		    	= Singleton<PlayerCore>.Instance.FindHeroCore(herosTemp[i].template_id);
			
			if (heroCore.heroModel.position == position)
			{
				herosTempFilter.Add(herosTemp[i]);
			}
		}
	
		herosTempFilter = GameAssistManager.PvpHeroListSortToAlreadyHave(herosTempFilter);
		return herosTempFilter;
	}
	
	/// <summary>
	/// 创建英雄条目
	/// </summary>
	/// <param name="position">Position.</param>
	private void CreateAllHero(int position)
	{
		
		ClearAllHero();
		
		// The list is built again for both the loop bound and each item, so item i matches only
		// while the sort gives the same order on every call.
		for (int i = 0; i < GetOwnedHeroesList(position).Count; i++)
		{
			
			HeroInfo ownedhero = GetOwnedHeroesList(position)[i];
			SelectHeroInfo item = Instantiate(m_pHeroinfo) as SelectHeroInfo;
			item.transform.parent = m_pHeroGrid.transform;
			item.transform.localScale = Vector3.one;
			item.gameObject.SetActive(true);
			
			m_pHerolist.Add(item);

			item.Init(ownedhero.template_id, false);
			
			item.Spr_selected.gameObject.SetActive(false);
			
			UIEventListener.Get(item.gameObject).onClick = HeroInfo_OnClickHandler;
			Singleton<NameManager>.Instance.SetHeroName(item.gameObject,ownedhero.template_id);
			
			
		}
		// The reposition and scroll reset are scheduled through TimerAction rather than called
		// right away.
		SingletonUnity<TimerAction>.Instance.DoAction(0.06f, ResetScrollView);
		SingletonUnity<TimerAction>.Instance.DoAction(0, m_pHeroGrid.Reposition);
		
		// The same grid origin is used by ChangeIndexHeroItem and
		// OnStartTweenAlphaCompleteHandler.
		m_pHeroGrid.transform.localPosition = new Vector3(-175,66,0);
		
	}
	
	/// <summary>
	/// 刷新英雄列表
	/// </summary>
	/// <param name="position">Position.</param>
	private void ChangeIndexHeroItem(int position)
	{
		// Reuses the items made by CreateAllHero(0); a filtered list is never longer than the full
		// one, and extra items are hidden.
		if (m_pHerolist.Count <= 0)
		{
			return;
		}
		
		List<HeroInfo> ownedherotemp = GetOwnedHeroesList(position);
		
		for (int i = 0; i < m_pHerolist.Count; i++)
		{
			
			if (i < ownedherotemp.Count)
			{
				if (!m_pHerolist[i].gameObject.activeSelf)
				{
					m_pHerolist[i].gameObject.SetActive(true);
				}
				m_pHerolist[i].Init(ownedherotemp[i].template_id, false);
				
				m_pHerolist[i].Spr_selected.gameObject.SetActive(false);
				
				// A disabled collider marks a grayed item; every item with that proto id is
				// ungrayed here, and the caller grays taken heroes again afterwards.
				if (!m_pHerolist[i].collider.enabled)
				{
					SetSelectHeroListGray(m_pHerolist[i].heroCore.mProtoId,false);
				}
				
				if (m_pHerolist[i].Spr_selected.gameObject.activeSelf)
				{
					m_pHerolist[i].Spr_selected.gameObject.SetActive(false);
				}
			}else
			{
				if (m_pHerolist[i].gameObject.activeSelf)
				{
					m_pHerolist[i].gameObject.SetActive(false);
				}
			}
			
		}
		
		ResetScrollView();
		m_pHeroGrid.Reposition();
		m_pHeroGrid.transform.localPosition = new Vector3(-175,66,0);
		
	}
	
	/// <summary>
	/// 置灰不可选英雄
	/// </summary>
	private void SetSelectHeroListGray(int id,bool isgray)
	{
		// Matches on mProtoId, not template id, so every item sharing that proto id changes.
		for (int i = 0 ; i < m_pHerolist.Count ; i++)
		{
			if (m_pHerolist[i].heroCore.mProtoId == id)
			{
				if (isgray)
				{
					m_pHerolist[i].collider.enabled = false;
					m_pHerolist[i].Spr_HeroIcon.color = new Color(0,1,1);
					m_pHerolist[i].Spr_HeroQuality.color = new Color(0,1,1);
				}else
				{
					m_pHerolist[i].collider.enabled = true;
					m_pHerolist[i].Spr_HeroIcon.color = new Color(1,1,1);
					m_pHerolist[i].Spr_HeroQuality.color = new Color(1,1,1);
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// 刷新Scrollview位置
	/// </summary>
	private void ResetScrollView()
	{
		m_pScrollview.ResetPosition();
		// Fixed origin for the hero scroll view; the grid's origin is set separately after each
		// rebuild.
		m_pScrollview.transform.localPosition = new Vector3(-13,160,0);
		m_pScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
	}
	
	/// <summary>
	/// 全部英雄
	/// </summary>
	/// <param name="target">Target.</param>
	private void All_OnClickHandler(GameObject target)
	{
		if (null == target)
		{
			return;
		}
		
		// Slides the selector frame to the clicked tab, then rebuilds the grid, grays taken heroes
		// again and highlights the current pick.
		iTween.MoveTo(m_pSelect.gameObject, iTween.Hash("position", target.transform.position, "islocal", false, "time", 0.25f, "easetype", iTween.EaseType.easeOutCirc, "oncompletetarget", m_pSelect.gameObject));
		
		
		ChangeIndexHeroItem(0);
		

		SetSelectHeroGray();

		// Needed because the grid items are reused: the old highlighted reference may now show
		// another hero.
		GetIdSetSelect(m_nCurSelectHeroid);
		
	}
	
	/// <summary>
	/// 近卫
	/// </summary>
	private void Short_OnClickHandler(GameObject target)
	{
		if (null == target)
		{
			return;
		}
		
		iTween.MoveTo(m_pSelect.gameObject, iTween.Hash("position", target.transform.position, "islocal", false, "time", 0.25f, "easetype", iTween.EaseType.easeOutCirc, "oncompletetarget", m_pSelect.gameObject));

		ChangeIndexHeroItem(1);
		
		SetSelectHeroGray();

		GetIdSetSelect(m_nCurSelectHeroid);
	}
	
	/// <summary>
	/// 术士
	/// </summary>
	private void Center_OnClickHandler(GameObject target)
	{
		if (null == target)
		{
			return;
		}
		
		iTween.MoveTo(m_pSelect.gameObject, iTween.Hash("position", target.transform.position, "islocal", false, "time", 0.25f, "easetype", iTween.EaseType.easeOutCirc, "oncompletetarget", m_pSelect.gameObject));
		
		ChangeIndexHeroItem(2);
		

		SetSelectHeroGray();

		GetIdSetSelect(m_nCurSelectHeroid);
	}
	
	/// <summary>
	/// 游侠
	/// </summary>
	private void Long_OnClickHandler(GameObject target)
	{
		if (null == target)
		{
			return;
		}
		
		iTween.MoveTo(m_pSelect.gameObject, iTween.Hash("position", target.transform.position, "islocal", false, "time", 0.25f, "easetype", iTween.EaseType.easeOutCirc, "oncompletetarget", m_pSelect.gameObject));
		
		ChangeIndexHeroItem(3);

		
		SetSelectHeroGray();

		GetIdSetSelect(m_nCurSelectHeroid);
	}

	/// <summary>
	/// Only the first match is highlighted; if the current pick is not in this filter,
	/// m_pLaseSelectHeroinfo keeps its old reference.
	/// </summary>
	private void GetIdSetSelect(int _id)
	{
		for (int i = 0; i < m_pHerolist.Count; i++)
		{
			if (m_pHerolist[i].heroCore.mTemplate_id == _id)
			{
				m_pHerolist[i].Spr_selected.gameObject.SetActive(true);
				m_pLaseSelectHeroinfo = m_pHerolist[i];

				Debug.Log("找到了" + _id);
				return;
			}
		}
	}

	/// <summary>
	/// Passes 0 as lastid, so it only grays and restores nothing.
	/// </summary>
	private void SetSelectHeroGray()
	{
		
		foreach (KeyValuePair<int,int> item in m_pEnemySelectHero)
		{
			CheckIsHaveHeroChange(item.Value,0);
		}
		
		for (int j = 0; j < m_pSelectHeroidList.Count; j++)
		{
			CheckIsHaveHeroChange(m_pSelectHeroidList[j],0);
		}
		
	}

	/// <summary>
	/// 选择英雄
	/// </summary>
	/// <param name="target">Target.</param>
	private void HeroInfo_OnClickHandler(GameObject target)
	{

		// The local slot and the slot list must both exist, because the select reply writes to
		// m_pMyList[m_nMyPosition].
		if (m_isReady)
		{
			return;
		}
		
		if (null == target)
		{
			return;
		}

		if (m_nMyPosition == -1)
		{
			return;
		}
		
		if (m_pMyList.Count <= 0)
		{
			return;
		}
		
		isSelect = true;

		// Stored for ReceiveS2CPvpSelectHero, which applies the highlight when the reply comes.
		m_pSelectHeroInfo = target.GetComponent<SelectHeroInfo>();

		C2SPvpSelectHero msg = new C2SPvpSelectHero();
		msg.hero_id = m_pSelectHeroInfo.heroCore.mTemplate_id;
		Messenger<C2SPvpSelectHero>.Invoke(ClientNetEvent.C2SPvpSelectHero.ToString(), msg);
	}

	/// <summary>
	/// 删除所有英雄条目
	/// </summary>
	private void ClearAllHero()
	{
		for (int i = 0; i < m_pHerolist.Count ; i++)
		{
			// The list itself is cleared afterwards, so ChangeIndexHeroItem does nothing until
			// CreateAllHero runs again.
			NGUITools.Destroy(m_pHerolist[i].gameObject);
		}
		
		m_pHerolist.Clear();
		
	}
	#endregion
	#region 面板动画
	/// <summary>
	/// 关闭时的动画播放
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="delay">Delay.</param>
	public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
	{
		// Sets the scale to one before shrinking to zero over the given duration, so the close
		// always starts at full size.
		base.CloseTween(from, to, duration, delay);
		//播放特效
		this.gameObject.transform.localScale = Vector3.one;
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", this.gameObject));
	}
	/// <summary>
	/// 打开时播放动画
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="delay">Delay.</param>
	public override void OpenTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
	{
		// Starts at zero scale and grows to one with easeOutBack, the reverse of the close
		// animation.
		base.OpenTween(from, to, duration, delay);
		//播放特效
		this.gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", this.gameObject));
	}
	/// <summary>
	/// 动画开始播放时的调用
	/// </summary>
	protected override void OnStartTweenAlphaCompleteHandler()
	{
		//刷新显示 Scrollview的位置不能直接刷新要加时间
		SingletonUnity<TimerAction>.Instance.DoAction(0.06f, ResetScrollView);
		
		SingletonUnity<TimerAction>.Instance.DoAction(0.05f, m_pHeroGrid.Reposition);
		
		// Sets the grid origin right away, while the reposition and scroll reset happen after
		// short delays.
		m_pHeroGrid.transform.localPosition = new Vector3(-175,66,0);
		
	}
	
	protected override void OnEndTweenAlphaCompleteHandler()
	{
		base.OnEndTweenAlphaCompleteHandler();
		
		// The panel is destroyed whether or not isClose is set; the alert shows only after a user
		// close or a room dissolve, and its callback does nothing.
		Destroy(this.gameObject);
		
		if (isClose)
		{
			AlertPanel alertPanel = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_pvp_044"), (() => { return; }),string.Empty);
		}
		
		isClose = false;
	}
	#endregion
}
