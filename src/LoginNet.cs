/*
 * Bridges the login screen and the server for the sign-in routes, the protocol version check and
 * the announcement. Init ties each outgoing request to a Messenger key equal to its ClientNetEvent
 * name, so callers raise that key and the matching Send method passes the message to
 * NetWorkManager. Server replies come back through MessageDispatcher handlers. Each sign-in reply
 * stores its session id in NetData.mLoginInfo and then requests the server list, so the id is in
 * place before that request goes out. The version reply decides whether sign-in starts at all.
 */
using UnityEngine;
using game.module.user;

public class LoginNet: Singleton<LoginNet>, INet
{
	public LoginNet(){}

	/// <summary>
	/// Must run before any login request is raised or any reply arrives, since the keys and events
	/// get their handlers here. Keys are the enum member names as strings, so renaming a
	/// ClientNetEvent member changes the key callers must raise.
	/// </summary>
	public void Init()
	{
		//gerenaSDk登录
		Messenger<C2SCalsariaLogin>.AddListener ( ClientNetEvent.C2SCalsariaLogin.ToString(), SendC2SCalsariaLogin );
		Messenger<C2SBritevoLogin>.AddListener ( ClientNetEvent.C2SBritevoLogin.ToString(), SendC2SBritevoLogin );
		Messenger<C2SAnnouncement>.AddListener ( ClientNetEvent.C2SAnnouncement.ToString(), SendC2SAnnouncement );
		//qq登录SDk登录
		Messenger<C2SQQLogin>.AddListener ( ClientNetEvent.C2SQQLogin.ToString(), SendC2SQQLogin );
		Messenger<C2SZyLogin>.AddListener ( ClientNetEvent.C2SZyLogin.ToString(), SendC2SZyLogin );
		//游客登录
		Messenger<C2SGuestLogin>.AddListener ( ClientNetEvent.C2SGuestLogin.ToString(), SendC2SGuestLogin );
		//版本检查
		Messenger<C2SProtoVersion>.AddListener ( ClientNetEvent.C2SProtoVersion.ToString (), SendC2SProtoVersion);
		//微信登录
		Messenger<C2SWeixinLogin>.AddListener ( ClientNetEvent.C2SWeixinLogin.ToString(), SendC2SWeixinLogin );
		
		//gerena
		MessageDispatcher.AddEvent ( ServerNetEvent.S2CCalsariaLogin, ReceiveS2CCalsariaLogin);
		MessageDispatcher.AddEvent ( ServerNetEvent.S2CCalsariaGuestBind, ReceiveS2CCalsariaGuestBind );
		//britevo
		MessageDispatcher.AddEvent ( ServerNetEvent.S2CBritevoLogin, ReceiveS2CBritevoLogin);
		//公告
		MessageDispatcher.AddEvent ( ServerNetEvent.S2CAnnouncement, ReceiveS2CAnnouncement );
		//QQ
		MessageDispatcher.AddEvent ( ServerNetEvent.S2CQQLogin, ReceiveS2CQQLogin );
		MessageDispatcher.AddEvent ( ServerNetEvent.S2CZyLogin, ReceiveS2CZyLogin );
		//游客
		MessageDispatcher.AddEvent ( ServerNetEvent.S2CGuestLogin, ReceiveS2CGuestLogin );
		//版本
		MessageDispatcher.AddEvent ( ServerNetEvent.S2CProtoVersion, ReceiveS2CProtoVersion );
		//微信
		MessageDispatcher.AddEvent ( ServerNetEvent.S2CWeixinLogin, ReceiveS2CWeixinLogin );
	}

	#region 发送
	/// <summary>
	/// Each Send method only forwards the message to the server, tagged with the same enum value
	/// that named its Messenger key.
	/// </summary>
	private void SendC2SCalsariaLogin( C2SCalsariaLogin msg )
	{
		NetWorkManager.SendMessage<C2SCalsariaLogin>(msg,ClientNetEvent.C2SCalsariaLogin);
	}
	private void SendC2SBritevoLogin( C2SBritevoLogin msg )
	{
		NetWorkManager.SendMessage<C2SBritevoLogin>(msg,ClientNetEvent.C2SBritevoLogin);
	}
	private void SendC2SAnnouncement( C2SAnnouncement msg )
	{
		NetWorkManager.SendMessage<C2SAnnouncement>(msg,ClientNetEvent.C2SAnnouncement);
	}
	private void SendC2SZyLogin( C2SZyLogin msg )
	{
		NetWorkManager.SendMessage<C2SZyLogin>(msg,ClientNetEvent.C2SZyLogin);
	}
	private void SendC2SQQLogin( C2SQQLogin msg )
	{
		NetWorkManager.SendMessage<C2SQQLogin>(msg,ClientNetEvent.C2SQQLogin);
	}
	private void SendC2SGuestLogin( C2SGuestLogin msg )
	{
		NetWorkManager.SendMessage<C2SGuestLogin>(msg,ClientNetEvent.C2SGuestLogin);
	}

	private void SendC2SProtoVersion(C2SProtoVersion msg)
	{
		NetWorkManager.SendMessage<C2SProtoVersion>(msg,ClientNetEvent.C2SProtoVersion);
	}

	private void SendC2SWeixinLogin( C2SWeixinLogin msg )
	{
		NetWorkManager.SendMessage<C2SWeixinLogin>(msg,ClientNetEvent.C2SWeixinLogin);
	}

	#endregion
	#region 接收
	private void ReceiveS2CCalsariaLogin(object obj)
	{
		S2CCalsariaLogin msg = obj as S2CCalsariaLogin;
		// The session id is stored before the server-list request below, which is sent as a new
		// C2SServerList with no fields set.
		NetData.mLoginInfo.session_id = msg.session_id;
		Debug.Log("ReceiveS2CCalsariaLogin");
		C2SServerList c2sMsg = new C2SServerList();
		NetWorkManager.SendMessage<C2SServerList>(c2sMsg,ClientNetEvent.C2SServerList);
	}

	private void ReceiveS2CBritevoLogin( object obj )
	{
		S2CBritevoLogin msg = obj as S2CBritevoLogin;
		NetData.mLoginInfo.session_id = msg.session_id;
		Debug.Log("ReceiveS2CBritevoLogin");
		C2SServerList c2sMsg = new C2SServerList();
		NetWorkManager.SendMessage<C2SServerList>(c2sMsg,ClientNetEvent.C2SServerList);
	}

	private void ReceiveS2CZyLogin(object obj)
	{
		S2CZyLogin msg = obj as S2CZyLogin;
		NetData.mLoginInfo.session_id = msg.session_id;
		Debug.Log("ReceiveS2CZyLogin");
		C2SServerList c2sMsg = new C2SServerList();
		NetWorkManager.SendMessage<C2SServerList>(c2sMsg,ClientNetEvent.C2SServerList);
	}
	
	private void ReceiveS2CGuestLogin(object obj)
	{
		S2CGuestLogin msg = obj as S2CGuestLogin;
		// isGuest is set to true here and to false by the QQ and Weixin replies. The Calsaria,
		// Britevo and Zy replies leave it unchanged, so it keeps the value from the previous
		// sign-in.
		NetData.mLoginInfo.session_id = msg.session_id;
		NetData.mLoginInfo.isGuest = true;

		//存储游客账号ID
		PlayerPrefs.SetInt("LoginAccountId",msg.account_id);
		//存储游客账号绑定状态
		PlayerPrefs.SetString("LoginGuestBind","false");
		//存储登录方式
		PlayerPrefs.SetInt("LoginTypes", (int)LogInModule.LogInTypes.TYPE_guest);

		// By this point PlayerPrefs holds the guest account id, a bind flag written as the string
		// "false" rather than a bool, and the guest login type. PlayerPrefs keeps these across
		// launches.
		Debug.Log("ReceiveS2CGuestLogin");
		C2SServerList c2sMsg = new C2SServerList();
		NetWorkManager.SendMessage<C2SServerList>(c2sMsg,ClientNetEvent.C2SServerList);
	}

	/// <summary>
	/// This handler gates the whole sign-in. Only when the server reports is_match does
	/// LoginPanel.LogicLogin start the account sign-in.
	/// </summary>
	private void ReceiveS2CProtoVersion(object obj)
	{
		S2CProtoVersion msg = obj as S2CProtoVersion;

		if(msg.is_match)
		{
			Debug.Log("版本正确");
			//请求账号授权
			LoginPanel.Instance.LogicLogin();
		}
		else
		{
			// The alert's callback quits the application, so a client that fails the version check
			// cannot go on to sign in.
			Singleton<SystemTipsManager>.Instance.Alert("游戏版本太旧，请下载最新版本登录!",()=>{ UnityEngine.Application.Quit(); },string.Empty,default(Vector2));
		}
	}
	
	private void ReceiveS2CQQLogin(object obj)
	{
		S2CQQLogin msg = obj as S2CQQLogin;
		NetData.mLoginInfo.session_id = msg.session_id;
		Debug.Log("ReceiveS2CQQLogin");

		//存储登录方式
		PlayerPrefs.SetInt("LoginTypes", (int)LogInModule.LogInTypes.TYPE_QQLogin);

		// The QQ and Weixin replies record their login type in PlayerPrefs but, unlike the guest
		// reply, leave the stored account id and bind flag untouched.
		NetData.mLoginInfo.isGuest = false;
		C2SServerList c2sMsg = new C2SServerList();
		NetWorkManager.SendMessage<C2SServerList>(c2sMsg,ClientNetEvent.C2SServerList);
	}
	
	private void ReceiveS2CWeixinLogin(object obj)
	{
		S2CWeixinLogin msg = obj as S2CWeixinLogin;
		NetData.mLoginInfo.session_id = msg.session_id;
		Debug.Log("ReceiveS2CWeixinLogin");

		//存储登录方式
		PlayerPrefs.SetInt("LoginTypes", (int)LogInModule.LogInTypes.TYPE_WXLogin);
		
		NetData.mLoginInfo.isGuest = false;
		C2SServerList c2sMsg = new C2SServerList();
		NetWorkManager.SendMessage<C2SServerList>(c2sMsg,ClientNetEvent.C2SServerList);
	}

	private void ReceiveS2CCalsariaGuestBind( object obj )
	{
	}

	private void ReceiveS2CAnnouncement(object obj)
	{
		S2CAnnouncement msg = obj as S2CAnnouncement;

		Debug.Log("yi jie shou ===============");
		// The notice text is assigned first. The label's BoxCollider is then resized to the
		// label's height, keeping its width and setting depth to zero, and only after that is the
		// panel shown.
		LoginPanel.Instance.notice_contentlabel.text = msg.content;
		BoxCollider textCollider = LoginPanel.Instance.notice_contentlabel.collider as BoxCollider;
		textCollider.size = new Vector3(textCollider.size.x,LoginPanel.Instance.notice_contentlabel.height,0);
		LoginPanel.Instance.ShowAnnoucement();
	}
	#endregion
}
