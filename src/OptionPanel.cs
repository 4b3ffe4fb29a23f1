/*
 * Runs a settings panel with eight on/off notification switches, a language dropdown, and buttons
 * for guest account binding and platform logout. A switch click does not change the buttons
 * itself. It sends a C2SSettingUpdate through Messenger, and the pair flips only when a
 * RecieveSettingUpdateMsg reaches OnRecieveSettingUpdateHandler, which also pushes the value into
 * OptionCore. Start wires the click handlers and calls Init, which draws the switches from
 * OptionCore's s2CSettingList. OnEnable and OnDisable add and remove the update listener, and each
 * showing resets the scroll view, the guest dialogs and the dropdown. Both buttons of a switch
 * share an isClick flag that blocks a second send for half a second.
 */
using UnityEngine;
using System;
using System.Timers;
using game.module.setting;
using TORVITRO;

public class OptionPanel : BasePanelScript
{
	/// <summary>
	/// Its clip offset and local position are put back to fixed values by SetScrollView on every
	/// enable, so the list reopens at the same place each time the panel is shown.
	/// </summary>
	public UIPanel scrollView;
	
	public GameObject Btn_Close;
	/// <summary>
	/// Btn_OnN and Btn_OffN form the switch for setting type N, where type 1 drives SetMusicNotify,
	/// type 2 SetSoundNotify, and so on through type 8 and SetPrivateChatNotify. SetThem and
	/// OnRecieveSettingUpdateHandler always set both objects of a pair, making one active and the
	/// other inactive.
	/// </summary>
	public GameObject Btn_On1;
	public GameObject Btn_Off1;
	public GameObject Btn_On2;
	public GameObject Btn_Off2;
	public GameObject Btn_On3;
	public GameObject Btn_Off3;
	public GameObject Btn_On4;
	public GameObject Btn_Off4;
	public GameObject Btn_On5;
	public GameObject Btn_Off5;
	public GameObject Btn_On6;
	public GameObject Btn_Off6;
	public GameObject Btn_On7;
	public GameObject Btn_Off7;
	public GameObject Btn_On8;
	public GameObject Btn_Off8;
	public GameObject Btn_Language;
	/// <summary>
	/// GoChooseLang is the dropdown that Btn_Language toggles. Spr_JianTou is rotated to -90
	/// degrees while it is open and to 90 degrees while it is closed. Spr_Bg is moved onto the row
	/// of the current language, and a click on Mask closes the dropdown.
	/// </summary>
	public GameObject GoChooseLang;
	public UILabel Lbl_Language;
	public GameObject Lbl_English;
	public GameObject Lbl_Thai;
	public UISprite Spr_Bg;
	public UISprite Spr_JianTou;
	public GameObject Mask;
	
	/// <summary>
	/// Each isClickN gates both buttons of pair N. A send sets it to false, and SetClickN, run by
	/// TimerAction 0.5 seconds later, sets it back to true. Clicks in between are dropped.
	/// </summary>
	public bool isClick1 = true;
	public bool isClick2 = true;
	public bool isClick3 = true;
	public bool isClick4 = true;
	public bool isClick5 = true;
	public bool isClick6 = true;
	public bool isClick7 = true;
	public bool isClick8 = true;
	
	//------Guest切换到游戏账户开始
	public UIButton guestForBindButton;//Guest切换到游戏账户按钮
	/// <summary>
	/// These dialog nodes are hidden on every enable. They are only opened again by
	/// GuestForBindButtonOnClickHandler.
	/// </summary>
	public GameObject guestForBindDialogNode;//Guest切换到游戏账户弹框
	public UIButton guestForCalsariaBindButton;//Guest切换到Garena账户按钮
	public UIButton guestForFacebookBindButton;//Guest切换到Facebook账户按钮
	public UIButton guestForBindDialogCloseButton;//关闭Guest切换账户弹框按钮
	public GameObject guestForBindResultTipsNode;//Guest切换到游戏账户结果提示弹框
	public UILabel guestForBindResultTipsContentLabel;//Guest账户切换账户结果提示弹框文字提示
	public UIButton guestForBindResultTipsCloseButton;//关闭Guest切换结果弹框按钮
	public UIButton testResetGuestButton;//重置Guest账户按钮，测试用
	/// <summary>
	/// A new DateTime() holds the smallest date value, so the first bind result is always more than
	/// nine seconds after it and passes the time check.
	/// </summary>
	private DateTime n2uGuestForBindDateTime = new DateTime();//上次绑定回调时间
	//------Guest切换到游戏账户结束
	
	public UIButton m_pBuidLogin;  // 绑定按钮
	public UIButton logoutButton;//登出平台按钮
	public UISprite sprite_LogoutPlatform;//登出账户平台图标
	/// <summary>
	/// Unity calls Start only after the first OnEnable. On the first showing, the listener
	/// subscription, the scroll reset and the dialog hiding therefore happen before Init reads the
	/// settings list. UIEventListener handlers receive the clicked GameObject, while the
	/// EventDelegate handlers on UIButton.onClick take no arguments.
	/// </summary>
	void Start()
	{
		UIEventListener.Get(Btn_Close).onClick = Close_OnClickHandler;
		UIEventListener.Get(Btn_On1).onClick = On1_OnClickHandler;
		UIEventListener.Get(Btn_Off1).onClick = Off1_OnClickHandler;
		UIEventListener.Get(Btn_On2).onClick = On2_OnClickHandler;
		UIEventListener.Get(Btn_Off2).onClick = Off2_OnClickHandler;
		UIEventListener.Get(Btn_On3).onClick = On3_OnClickHandler;
		UIEventListener.Get(Btn_Off3).onClick = Off3_OnClickHandler;
		UIEventListener.Get(Btn_On4).onClick = On4_OnClickHandler;
		UIEventListener.Get(Btn_Off4).onClick = Off4_OnClickHandler;
		UIEventListener.Get(Btn_On5).onClick = On5_OnClickHandler;
		UIEventListener.Get(Btn_Off5).onClick = Off5_OnClickHandler;
		UIEventListener.Get(Btn_On6).onClick = On6_OnClickHandler;
		UIEventListener.Get(Btn_Off6).onClick = Off6_OnClickHandler;
		UIEventListener.Get(Btn_On7).onClick = On7_OnClickHandler;
		UIEventListener.Get(Btn_Off7).onClick = Off7_OnClickHandler;
		UIEventListener.Get(Btn_On8).onClick = On8_OnClickHandler;
		UIEventListener.Get(Btn_Off8).onClick = Off8_OnClickHandler;
		UIEventListener.Get(Btn_Language).onClick = Language_OnClickHandler;
		UIEventListener.Get(Lbl_English).onClick = English_OnClickHandler;
		UIEventListener.Get(Lbl_Thai).onClick = Thai_OnClickHandler;
		UIEventListener.Get(Mask).onClick = Mask_OnClickHandler;

		// The bind button is wired through UIEventListener on its GameObject, unlike the other
		// UIButtons, which use EventDelegate.
		UIEventListener.Get(m_pBuidLogin.gameObject).onClick = BuidLogin_OnClickHandler;
		
		// Guest切换到游戏账户按钮
		EventDelegate.Add(guestForBindButton.onClick, GuestForBindButtonOnClickHandler);
		// Guest切换到Garena账户按钮
		EventDelegate.Add(guestForCalsariaBindButton.onClick, GuestForCalsariaBindButtonOnClickHandler);
		// Guest切换到Facebook账户按钮
		EventDelegate.Add(guestForFacebookBindButton.onClick, GuestForFacebookBindButtonOnClickHandler);
		// 关闭Guest切换账户弹框按钮
		EventDelegate.Add(guestForBindDialogCloseButton.onClick, GuestForBindDialogCloseButtonOnClickHandler);
		// 关闭Guest切换结果弹框按钮
		EventDelegate.Add(guestForBindResultTipsCloseButton.onClick, GuestForBindResultTipsCloseButtonOnClickHandler);
		// 重置Guest账户按钮，测试用
		EventDelegate.Add(testResetGuestButton.onClick, TestResetGuestButtonOnClickHandler);
		// 登出账户平台按钮
		EventDelegate.Add(logoutButton.onClick, LogoutButtonOnClickHandler);
		
		// Init runs only from Start, once per component lifetime. Re-enabling the panel does not
		// read s2CSettingList again, so later changes reach the switches only through update
		// messages received while the panel is enabled.
		Init();
	}

	void OnEnable()
	{
		// The same key and method are removed in OnDisable, so each enabled period holds a single
		// subscription. Update messages sent while the panel is disabled do not reach it.
		Messenger<RecieveSettingUpdateMsg>.AddListener(OptionChannel.Get(OptionMsg.RecieveSettingUpdate), OnRecieveSettingUpdateHandler);
		SetScrollView();
		// SetUIByPlatform hides the bind button on each showing.
		SetUIByPlatform();
		// Guest切换到游戏账户弹框默认为隐藏
		guestForBindDialogNode.SetActive(false);
		guestForBindResultTipsNode.SetActive(false);
		// Closes the language dropdown and turns the arrow back, so the panel always opens with
		// the dropdown shut.
		SetGoChooseLangUnShow();
	}

	void OnDisable()
	{
		Messenger<RecieveSettingUpdateMsg>.RemoveListener(OptionChannel.Get(OptionMsg.RecieveSettingUpdate), OnRecieveSettingUpdateHandler);
	}
	
	void Update()
	{
	}
	

	public void Init()
	{
		// Each entry sets only the pair of its own type, so the order of entries does not matter.
		// If two entries share a type, the later one decides the buttons and the OptionCore value.
		// An empty list leaves every pair as it was in the scene.
		for(int i=0;i<Singleton<OptionCore>.Instance.s2CSettingList.setValue.Count;i++)
		{
			SetThem(i);
		}
		
		SetLanguageChoose();
	}
	
	private void SetLanguageChoose()
	{
	}
	
	private void SetScrollView()
	{
		scrollView.clipOffset = new Vector2(0f, 0f);
		scrollView.transform.localPosition = new Vector3(96f, -59.7f, 0f);
	}
	
	/// <summary>
	/// Only value 1 counts as on, and any other value counts as off. For example, the entry {type
	/// 2, value 0} calls SetSoundNotify(0), hides Btn_On2 and shows Btn_Off2. Types outside 1 to 8
	/// fall to the default case and change nothing.
	/// </summary>
	private void SetThem(int i)
	{
		switch(Singleton<OptionCore>.Instance.s2CSettingList.setValue[i].type)
		{
			//音乐
			case 1:
				if(Singleton<OptionCore>.Instance.s2CSettingList.setValue[i].value == 1)
				{
					Singleton<OptionCore>.Instance.SetMusicNotify(1);
					Btn_On1.gameObject.SetActive(true);
					Btn_Off1.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetMusicNotify(0);
					
					Btn_On1.gameObject.SetActive(false);
					Btn_Off1.gameObject.SetActive(true);
				}
			break;
			//音效
			case 2:
				if(Singleton<OptionCore>.Instance.s2CSettingList.setValue[i].value == 1)
				{
					Singleton<OptionCore>.Instance.SetSoundNotify(1);
					
					Btn_On2.gameObject.SetActive(true);
					Btn_Off2.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetSoundNotify(0);
					
					Btn_On2.gameObject.SetActive(false);
					Btn_Off2.gameObject.SetActive(true);
				}
			break;
			//体能
			case 3:
				if(Singleton<OptionCore>.Instance.s2CSettingList.setValue[i].value == 1)
				{
					Singleton<OptionCore>.Instance.SetEnergyNotify(1);
					
					Btn_On3.gameObject.SetActive(true);
					Btn_Off3.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetEnergyNotify(0);
					
					Btn_On3.gameObject.SetActive(false);
					Btn_Off3.gameObject.SetActive(true);
				}
			break;
			//技能点
			case 4:
				if(Singleton<OptionCore>.Instance.s2CSettingList.setValue[i].value == 1)
				{
					Singleton<OptionCore>.Instance.SetSkillNotify(1);
					
					Btn_On4.gameObject.SetActive(true);
					Btn_Off4.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetSkillNotify(0);
					
					Btn_On4.gameObject.SetActive(false);
					Btn_Off4.gameObject.SetActive(true);
				}
			break;
			//商店刷新
			case 5:
				if(Singleton<OptionCore>.Instance.s2CSettingList.setValue[i].value == 1)
				{
					Singleton<OptionCore>.Instance.SetShopRefreshNotify(1);
					
					Btn_On5.gameObject.SetActive(true);
					Btn_Off5.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetShopRefreshNotify(0);
					
					Btn_On5.gameObject.SetActive(false);
					Btn_Off5.gameObject.SetActive(true);
				}
			break;
			//竞技场排名提升
			case 6:
				if(Singleton<OptionCore>.Instance.s2CSettingList.setValue[i].value == 1)
				{
					Singleton<OptionCore>.Instance.SetArenaPositionNotify(1);
					
					Btn_On6.gameObject.SetActive(true);
					Btn_Off6.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetArenaPositionNotify(0);
					
					Btn_On6.gameObject.SetActive(false);
					Btn_Off6.gameObject.SetActive(true);
				}
			break;
			//工会申请
			case 7:
				if(Singleton<OptionCore>.Instance.s2CSettingList.setValue[i].value == 1)
				{
					Singleton<OptionCore>.Instance.SetSocietyApplyNotify(1);
					
					Btn_On7.gameObject.SetActive(true);
					Btn_Off7.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetSocietyApplyNotify(0);
					
					Btn_On7.gameObject.SetActive(false);
					Btn_Off7.gameObject.SetActive(true);
				}
			break;
			//私聊
			case 8:
				if(Singleton<OptionCore>.Instance.s2CSettingList.setValue[i].value == 1)
				{
					Singleton<OptionCore>.Instance.SetPrivateChatNotify(1);
					
					Btn_On8.gameObject.SetActive(true);
					Btn_Off8.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetPrivateChatNotify(0);
					
					Btn_On8.gameObject.SetActive(false);
					Btn_Off8.gameObject.SetActive(true);
				}
			break;
			default:
			break;
		}
	}
	//绑定平台账户按钮
	public  void BuidLogin_OnClickHandler(GameObject target)
	{
		// Returns early on a null target, so no bind panel is loaded.
		if(null == target)
		{
			return;
		}
		
		// 显示绑定界面
		BindingAccountPanel bindingAccountPanel = Singleton<HudLoader>.Instance.Load<BindingAccountPanel>("Login/BindingAccountPanel");
		// Parents the loaded panel under UIManager and resets its local position and scale. It
		// then sits at its parent's origin at unit scale wherever it was loaded. This runs only
		// while m_pBuidLogin is visible, and SetUIByPlatform hides it on every enable.
		bindingAccountPanel.transform.parent = UIManager.mInstance.transform;
		bindingAccountPanel.transform.localPosition = Vector3.zero;
		bindingAccountPanel.transform.localScale = Vector3.one;
		
	}
		
	public void Close_OnClickHandler(GameObject Go)
	{
   		// Deactivating this object first triggers OnDisable, which removes the update listener
   		// before UIManager.Close runs.
   		NGUITools.SetActive(gameObject, false);
		UIManager.mInstance.Close();
	}
	
	public void Mask_OnClickHandler(GameObject Go)
	{
		SetGoChooseLangUnShow();
	}
	
	public void Language_OnClickHandler(GameObject Go)
	{
   		// Flips the dropdown and then reads its new state, so the arrow always matches what is
   		// shown: -90 degrees when open, 90 degrees when closed.
   		GoChooseLang.SetActive(!GoChooseLang.activeSelf);
   		if(GoChooseLang.activeSelf)
   		{
   			Spr_JianTou.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -90.0f));
   		}else
   		{
   			Spr_JianTou.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
   		}
   		// Moves the highlight to the current language's row each time the dropdown is toggled.
   		SetLalLanguageShow();
	}
	
	public void SetLalLanguageShow()
	{
		// English puts Spr_Bg at y -123.1 and Thailand at y -190.5. Any other language type leaves
		// Spr_Bg where it was.
		switch(Locallanguage.languageType)
		{
			case LanguageType.English:
				Spr_Bg.transform.localPosition = new Vector3(242.3f, -123.1f, 0f);
				break;
			case LanguageType.Thailand:
				Spr_Bg.transform.localPosition = new Vector3(242.3f, -190.5f, 0f);
				break;
		}
	}
	
	private void SetGoChooseLangUnShow()
	{
		GoChooseLang.SetActive(false);
		Spr_JianTou.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
	}
	
	public void English_OnClickHandler(GameObject Go)
	{
		// Closing is scheduled only when the language actually changes, 0.05 seconds after this
		// call has set the language and moved the highlight. Picking the language already in use
		// leaves the dropdown open.
		if(Locallanguage.languageType != LanguageType.English)
		{
			SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetGoChooseLangUnShow);
		}
   		Locallanguage.SetLanguage(LanguageType.English);
   		SetLalLanguageShow();
   		
   		SetLanguageChoose();
	}
	
	public void Thai_OnClickHandler(GameObject Go)
	{
   		// Works the same as English_OnClickHandler but for Thailand, whose row is at y -190.5.
   		if(Locallanguage.languageType != LanguageType.Thailand)
		{
			SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetGoChooseLangUnShow);
		}
   		Locallanguage.SetLanguage(LanguageType.Thailand);
   		SetLalLanguageShow();
   		
   		SetLanguageChoose();
	}
	
	//---1
	public void On1_OnClickHandler(GameObject Go)
	{
		// The On object is shown while the setting is on, so clicking it asks the server for value
		// 0. For example, clicking On1 at 0 s sends the request, a click on Off1 at 0.2 s is
		// dropped, and a click at 0.6 s is sent. The buttons stay as they are until the reply
		// arrives.
		if(isClick1)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 1;
			cSSettingUpdate.value = 0;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick1 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick1);
		}
	}
	
	public void Off1_OnClickHandler(GameObject Go)
	{
		// Asks for value 1. It shares isClick1 with On1, so the lock covers both buttons of the
		// pair.
		if(isClick1)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 1;
			cSSettingUpdate.value = 1;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick1 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick1);
		}
		
	}
	//---2
	public void On2_OnClickHandler(GameObject Go)
	{
		// Pairs 2 to 8 repeat pair 1, each sending its own type number and using its own isClickN
		// and SetClickN.
		if(isClick2)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 2;
			cSSettingUpdate.value = 0;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick2 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick2);
		}
	}
	
	public void Off2_OnClickHandler(GameObject Go)
	{
		if(isClick2)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 2;
			cSSettingUpdate.value = 1;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick2 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick2);
		}
	}
	//---3
	public void On3_OnClickHandler(GameObject Go)
	{
		if(isClick3)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 3;
			cSSettingUpdate.value = 0;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick3 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick3);
		}
	}
	
	public void Off3_OnClickHandler(GameObject Go)
	{
		if(isClick3)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 3;
			cSSettingUpdate.value = 1;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick3 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick3);
		}
	}
	//---4
	public void On4_OnClickHandler(GameObject Go)
	{
		if(isClick4)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 4;
			cSSettingUpdate.value = 0;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick4 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick4);
		}
	}
	
	public void Off4_OnClickHandler(GameObject Go)
	{
		if(isClick4)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 4;
			cSSettingUpdate.value = 1;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick4 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick4);
		}
	}
	//---5
	public void On5_OnClickHandler(GameObject Go)
	{
		if(isClick5)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 5;
			cSSettingUpdate.value = 0;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick5 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick5);
		}
	}
	
	public void Off5_OnClickHandler(GameObject Go)
	{
		if(isClick5)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 5;
			cSSettingUpdate.value = 1;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick5 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick5);
		}
	}
	//---6
	public void On6_OnClickHandler(GameObject Go)
	{
		if(isClick6)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 6;
			cSSettingUpdate.value = 0;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick6 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick6);
		}
	}
	
	public void Off6_OnClickHandler(GameObject Go)
	{
		if(isClick6)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 6;
			cSSettingUpdate.value = 1;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick6 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick6);
		}
	}
	//---7
	public void On7_OnClickHandler(GameObject Go)
	{
		if(isClick7)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 7;
			cSSettingUpdate.value = 0;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick7 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick7);
		}
	}
	
	public void Off7_OnClickHandler(GameObject Go)
	{
		if(isClick7)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 7;
			cSSettingUpdate.value = 1;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick7 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick7);
		}
	}
	//---8
	public void On8_OnClickHandler(GameObject Go)
	{
		if(isClick8)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 8;
			cSSettingUpdate.value = 0;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick8 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick8);
		}
	}
	
	public void Off8_OnClickHandler(GameObject Go)
	{
		if(isClick8)
		{
			C2SSettingUpdate cSSettingUpdate = new C2SSettingUpdate();
			cSSettingUpdate.type = 8;
			cSSettingUpdate.value = 1;
			Messenger<C2SSettingUpdate>.Invoke(ClientNetEvent.C2SSettingUpdate.ToString(), cSSettingUpdate);
			
			isClick8 = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f,SetClick8);
		}
	}
	
	/// <summary>
	/// Called by TimerAction half a second after a send on pair 1. It reopens that pair for clicks.
	/// SetClick2 to SetClick8 do the same for their pairs.
	/// </summary>
	public void SetClick1()
	{
		isClick1 = true;
	}
	
	public void SetClick2()
	{
		isClick2 = true;
	}
	
	public void SetClick3()
	{
		isClick3 = true;
	}
	
	public void SetClick4()
	{
		isClick4 = true;
	}
	
	public void SetClick5()
	{
		isClick5 = true;
	}
	
	public void SetClick6()
	{
		isClick6 = true;
	}
	
	public void SetClick7()
	{
		isClick7 = true;
	}
	
	public void SetClick8()
	{
		isClick8 = true;
	}
	
	/// <summary>
	/// Here only Value 0 counts as off, and any nonzero value counts as on. Value 2, for example,
	/// shows the On object here, while SetThem would show it as off. Types outside 1 to 8 are
	/// ignored. The reply does not reset isClickN, so the click lock still ends only by its timer.
	/// </summary>
	private void OnRecieveSettingUpdateHandler(RecieveSettingUpdateMsg recieveSettingUpdateMsg)
	{
		switch(recieveSettingUpdateMsg.Type)
		{
			case 1:
				if(recieveSettingUpdateMsg.Value == 0)
				{
					Singleton<OptionCore>.Instance.SetMusicNotify(0);
					
					Btn_Off1.gameObject.SetActive(true);
					Btn_On1.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetMusicNotify(1);
					
					Btn_On1.gameObject.SetActive(true);
					Btn_Off1.gameObject.SetActive(false);
				}
				break;
			case 2:
				if(recieveSettingUpdateMsg.Value == 0)
				{
					Singleton<OptionCore>.Instance.SetSoundNotify(0);
					
					Btn_Off2.gameObject.SetActive(true);
					Btn_On2.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetSoundNotify(1);
					
					Btn_On2.gameObject.SetActive(true);
					Btn_Off2.gameObject.SetActive(false);
				}
				break;
			case 3:
				if(recieveSettingUpdateMsg.Value == 0)
				{
					Singleton<OptionCore>.Instance.SetEnergyNotify(0);
					
					Btn_Off3.gameObject.SetActive(true);
					Btn_On3.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetEnergyNotify(1);
					
					Btn_On3.gameObject.SetActive(true);
					Btn_Off3.gameObject.SetActive(false);
				}
				break;
			case 4:
				if(recieveSettingUpdateMsg.Value == 0)
				{
					Singleton<OptionCore>.Instance.SetSkillNotify(0);
					
					Btn_Off4.gameObject.SetActive(true);
					Btn_On4.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetSkillNotify(1);
					
					Btn_On4.gameObject.SetActive(true);
					Btn_Off4.gameObject.SetActive(false);
				}
				break;
			case 5:
				if(recieveSettingUpdateMsg.Value == 0)
				{
					Singleton<OptionCore>.Instance.SetShopRefreshNotify(0);
					
					Btn_Off5.gameObject.SetActive(true);
					Btn_On5.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetShopRefreshNotify(1);
					
					Btn_On5.gameObject.SetActive(true);
					Btn_Off5.gameObject.SetActive(false);
				}
				break;
			case 6:
				if(recieveSettingUpdateMsg.Value == 0)
				{
					Singleton<OptionCore>.Instance.SetArenaPositionNotify(0);
					
					Btn_Off6.gameObject.SetActive(true);
					Btn_On6.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetArenaPositionNotify(1);
					
					Btn_On6.gameObject.SetActive(true);
					Btn_Off6.gameObject.SetActive(false);
				}
				break;
			case 7:
				if(recieveSettingUpdateMsg.Value == 0)
				{
					Singleton<OptionCore>.Instance.SetSocietyApplyNotify(0);
					
					Btn_Off7.gameObject.SetActive(true);
					Btn_On7.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetSocietyApplyNotify(1);
					
					Btn_On7.gameObject.SetActive(true);
					Btn_Off7.gameObject.SetActive(false);
				}
				break;
			case 8:
				if(recieveSettingUpdateMsg.Value == 0)
				{
					Singleton<OptionCore>.Instance.SetPrivateChatNotify(0);
					
					Btn_Off8.gameObject.SetActive(true);
					Btn_On8.gameObject.SetActive(false);
				}else
				{
					Singleton<OptionCore>.Instance.SetPrivateChatNotify(1);
					
					Btn_On8.gameObject.SetActive(true);
					Btn_Off8.gameObject.SetActive(false);
				}
				break;
			default:
				break;
		}
	}
	
	//------Guest切换到游戏账户开始
	// Guest切换到游戏账户按钮点击回调函数
	private void GuestForBindButtonOnClickHandler()
	{
		// 显示Guest切换到游戏账户弹框
		guestForBindDialogNode.SetActive(true);
	}
	// Guest切换到Garena账户按钮点击回调函数
	private void GuestForCalsariaBindButtonOnClickHandler()
	{
		// The account type is 1 for Calsaria, as noted. The result is handled by
		// OnGuestForBindHandler, which applies the nine-second window.
		TALNORELLogin.Instance.U2NGuestForBind(1, OnGuestForBindHandler); // 1：代表Garena账户类型
	}
	// Guest切换到Facebook账户按钮点击回调函数
	private void GuestForFacebookBindButtonOnClickHandler()
	{
		// The account type is 3 for Facebook. It goes through the same callback and the same
		// acceptance rule as Calsaria.
		TALNORELLogin.Instance.U2NGuestForBind(3, OnGuestForBindHandler); // 3：代表Facebook账户类型
	}
	// 关闭Guest切换账户弹框按钮点击回调函数
	private void GuestForBindDialogCloseButtonOnClickHandler()
	{
		// 隐藏Guest切换到游戏账户弹框
		guestForBindDialogNode.SetActive(false);
	}
	// 关闭Guest切换结果弹框按钮点击回调函数
	private void GuestForBindResultTipsCloseButtonOnClickHandler()
	{
		// 隐藏Guest切换结果弹框
		guestForBindResultTipsNode.SetActive(false);
	}
	// 重置Guest账户按钮，测试用
	private void TestResetGuestButtonOnClickHandler()
	{
		// No callback is passed and the panel is not refreshed afterward.
		TALNORELLogin.Instance.U2NResetGuest();
	}
	// 点击Guest切换到游戏账户的回调函数
	private void OnGuestForBindHandler(TORVITRO.LoginRet result)
	{
		Debug.Log("OnGuestForBindHandler---result.flag:" + result.flag + "---result.platform:" + result.platform + "---result.openID:" + result.openID);
		
		// 防止9秒内重复处理
		if(DateTime.Now.Subtract(n2uGuestForBindDateTime).TotalSeconds > 9)
		{
			// A result is cached only when its flag is not 2002, it carries a non-empty openID,
			// and its platform is above zero and not 4. If any check fails, the stored login is
			// left as it was and the nine-second window is not started.
			if(result.flag != 2002 && !string.IsNullOrEmpty(result.openID) && result.platform>0 && result.platform!=4)//按键有返回告知可以获取到玩家的open_id
			{
				// Only an accepted result starts the window, so a rejected one does not block the
				// next result for nine seconds.
				n2uGuestForBindDateTime = DateTime.Now;
				// 缓存在本地
				TALNORELLogin.Instance.SaveLoginRet(result);
			}
		}
	}
	// 收到服务器推送Guest切换到Garena账户
	private void OnS2CCalsariaGuestBindHandler(object obj)
	{
	}
	// Guest切换账户登录回调
	private  void LoginGuestAgainHandler(TORVITRO.LoginRet result)
	{
		// Accepts a result when the flag is not 2002, the openID is non-empty and the platform is
		// above zero. Unlike OnGuestForBindHandler, it does not exclude platform 4 and has no
		// nine-second window. It stores the result and then calls SetUIByPlatform.
		Debug.Log("LoginGuestAgainHandler---result.flag:" + result.flag + "---result.platform:" + result.platform + "---result.openID:" + result.openID);
		
		// 如果Guest账户切换不成功，则不需要刷新界面
		if(result.flag != 2002 && !string.IsNullOrEmpty(result.openID) && result.platform>0)
		{
			// 缓存在本地
			TALNORELLogin.Instance.SaveLoginRet(result);
			// 刷新界面
			SetUIByPlatform();
		}
	}
	//------Guest切换到游戏账户结束
	
	//------点击退出平台账户开始
	// 设置界面相关按钮
	private void SetUIByPlatform()
	{
		// Hides the bind button every time, whatever login result led here. It runs on each enable
		// and after an accepted guest relogin.
		m_pBuidLogin.gameObject.SetActive(false);
	}
	// 登出平台账户按钮回调函数
	private void LogoutButtonOnClickHandler()
	{
		Debug.Log("LogoutButtonOnClickHandler---1");
		// The assignment replaces any callback already held in _onLogin. It is set before Logout
		// is called so the handler is in place for the result.
		TALNORELLogin.Instance._onLogin = OnLogoutPlayformHandler;
		TALNORELLogin.Instance.Logout();
		Debug.Log("LogoutButtonOnClickHandler---2");
	}
	// 登出平台账户回调函数
	private void OnLogoutPlayformHandler(TORVITRO.LoginRet result)
	{
		Debug.Log("OnLogoutPlayformHandler---result.flag:" + result.flag + "---result.platform:" + result.platform + "---result.openID:" + result.openID);
		// Only flag -1 acts. Any other flag leaves the stored preference and the game session
		// untouched.
		if(result.flag == -1)
		{
			// Sets the LastLoginPlatform preference to 0 before GameManager logs the game out.
			PlayerPrefs.SetInt("LastLoginPlatform", 0);
			SingletonUnity<GameManager>.Instance.LogoutGame();
		}
	}
	//------点击退出平台账户结束
}
