/*
 * Bridges a native login platform and the game: a login request stores the caller's handler and
 * passes environment, platform and key on, and the later native callback's JSON string is parsed
 * into a LoginRet and handed to that handler. One live component is kept through the lazily
 * resolved Instance property, and Construct removes other copies once one is resolved. Account
 * server lists, message center entries, friend messages and pay receipts live in public
 * collections mirrored to PlayerPrefs as JSON. The Init methods reload them, and most Save methods
 * rewrite the stored JSON after a change. The message, friend and receipt keys include the player
 * id from NetData, so those calls need player data loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TORVITRO;
using DeJson;
using SimpleJSON;
using game.module.user;

public class TALNORELLogin : SingletonUnity<TALNORELLogin>
{
	/// <summary>
	/// Shared by all copies: the component resolved by Instance, and whether that resolution has
	/// happened. Construct uses both to spot duplicates.
	/// </summary>
	protected static TALNORELLogin _instance = null;
	protected static bool _instanceConstructed = false;

	[HideInInspector]
	public int ggEnvironment;
	[HideInInspector]
	public string productionKey = "YOUR_PRODUCTION_KEY";
	[HideInInspector]
	public string sandboxKey = "YOUR_SANDBOX_KEY";
	[HideInInspector]
	public string currentKey = string.Empty;
	/// <summary>
	/// SaveLoginRet shifts the current result into previousLoginRet before replacing it, and
	/// SaveUserInfo persists the current platform.
	/// </summary>
	public LoginRet currentLoginRet = new LoginRet ();
	public LoginRet previousLoginRet = new LoginRet ();
	/// <summary>
	/// Keyed by openID and filled from PlayerPrefs in Awake. SaveUserInfo writes it back, keeping
	/// only the server ids.
	/// </summary>
	public Dictionary<string, UserInfoData> userInfoDataDic = new Dictionary<string, UserInfoData> ();
	public Queue<MessageCenter> gameMessages = new Queue<MessageCenter>();
	public Queue<FriendMsg> friendmsgs = new Queue<FriendMsg>();
	public Queue<string> payreceipts = new Queue<string> ();
	/// <summary>
	/// Receipt that DesPayinfo removes from payreceipts; while it is empty, DesPayinfo does
	/// nothing.
	/// </summary>
	public string payrec = string.Empty;
	public UserInfoSimpleDataForJson[] userInfoSimpleDataForJsons;

	/// <summary>
	/// One handler shared by the login and guest-bind flows; the latest request replaces it, and
	/// both native callbacks invoke whichever is set.
	/// </summary>
	public Action<LoginRet> _onLogin;

	#region definition

	public class UserInfoData
	{
		public string openID;
		public List<game.module.user.S2CServerList.ServerInfoBean> serverInfoBeanList = new List<game.module.user.S2CServerList.ServerInfoBean>();
	}

	public class MessageCenter
	{
		public int type;
		public string Content;
		public long time;
		public bool isread;
		public int player_id;
		public string name;
		public int player_level;
		public int craft_level;
		public int head_icon;
		public int head_frame;
		public int target_playerid;
		public int team_id;
		public string target_name;
		public List<int> task_id;
	}

	public class CraftInvite
	{
		public int player_id;
		public string name;
		public int player_level;
		public int craft_level;
		public int head_icon;
		public int head_frame;
	}
	public class FriendMsg
	{
		public int m_nType;
		public int m_nhHas;
	}
	public class UserInfoSimpleDataForJson
	{
		public string openID;
		public int[] serverIDs;
	}

	#endregion

	#region override mono function
	protected void Awake()
	{
		// The environment is fixed at 1 here, so currentKey is productionKey; 0 would select
		// sandboxKey.
		ggEnvironment = 1;
		currentKey = (ggEnvironment == 0 ? sandboxKey : productionKey);
		
		Construct();
		InitUserInfoData();
	}


	public void Construct()
	{
		if (_instanceConstructed)
		{
			// Once Instance has resolved a component, any other copy calling this destroys its own
			// GameObject.
			if (_instance != this)
			{
				Destroy(gameObject);
			}
		}
		else
		{
			if (_instance == this)
			{
				Debug.Log("Construct", this);
			}
		}
	}

	protected void OnDestroy()
	{
		Debug.Log("OnDestroy", this);
		// Only the resolved instance clears the static reference. _instanceConstructed stays true,
		// so Instance does not search again and returns null afterwards.
		if (_instance == this)
		{
			_instance = null;
		}
	}

	#endregion

	#region public instance function

	public void U2NLoginPlatform(int platform, Action<LoginRet> handler)
	{
		Debug.Log("U2NLoginPlatform---1---platform:"+platform+"---currentKey:"+this.currentKey+"---handler:"+handler);
		this._onLogin = handler;
		// The handler is stored before the native call so that the result callback,
		// N2ULoginPlatform, can find it.
		TALNORELMethods.TALNORELLoginPlatform(ggEnvironment, platform, this.currentKey);
		Debug.Log("U2NLoginPlatform---2---platform:"+platform+"---currentKey:"+this.currentKey+"---handler:"+handler);
	}
	public void N2ULoginPlatform(string result)
	{
		Debug.Log("N2ULoginPlatform---result length:"+(result == null ? 0 : result.Length));
		try
		{
			if (this._onLogin != null)
			{
				// Parsing and the handler both run inside the try, so malformed JSON or a handler
				// exception is logged and not passed to the caller.
				this._onLogin(this.GetLoginRetByString(result));
			}
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}
	}

	public void Logout()
	{
		TALNORELMethods.TALNORELLogoutPlatform();
	}

	public void U2NGuestForBind(int platform, Action<LoginRet> handler)
	{
		Debug.Log("U2NGuestForBind---1---platform:"+platform+"---currentKey:"+this.currentKey+"---handler:"+handler);
		this._onLogin = handler;

		Debug.Log("U2NGuestForBind---2---platform:"+platform+"---currentKey:"+this.currentKey+"---handler:"+handler);
	}
	public void N2UGuestForBind(string result)
	{
		Debug.Log("N2UGuestForBind---result length:"+(result == null ? 0 : result.Length));
		try
		{
			if (this._onLogin != null)
			{
				this._onLogin(this.GetLoginRetByString(result));
			}
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}
	}

	public void U2NResetGuest()
	{
		Debug.Log("U2NResetGuest---1");
		TALNORELMethods.TALNORELResetGuest();
		Debug.Log("U2NResetGuest---2");
	}

	public void _SetLoginResult(string result)
	{
		// Only logs the length; the result string is neither parsed nor stored.
		Debug.Log ("_SetLoginResult---result length:"+(result == null ? 0 : result.Length));
	}
	#endregion

	#region private instance function

	private void InitUserInfoData ()
	{
		string userInfoDataJson = PlayerPrefs.GetString ("UserInfoData");
		if(!string.IsNullOrEmpty(userInfoDataJson))
		{
			Deserializer deserializer = new Deserializer ();
			UserInfoSimpleDataForJson[] userInfoSimpleDataForJsons = deserializer.Deserialize<UserInfoSimpleDataForJson[]>(userInfoDataJson);
			foreach(UserInfoSimpleDataForJson userInfoSimpleDataForJson in userInfoSimpleDataForJsons)
			{
				UserInfoData tempUserInfoData = new UserInfoData ();
				tempUserInfoData.openID = userInfoSimpleDataForJson.openID;
				foreach(int serverID in userInfoSimpleDataForJson.serverIDs)
				{
					game.module.user.S2CServerList.ServerInfoBean serverInfoBean = new game.module.user.S2CServerList.ServerInfoBean ();
					serverInfoBean.id = serverID;
					tempUserInfoData.serverInfoBeanList.Add (serverInfoBean);
				}
				// Each entry becomes a UserInfoData whose server beans have only id set; a
				// duplicate openID in the stored array makes Add throw.
				userInfoDataDic.Add (tempUserInfoData.openID, tempUserInfoData);
			}
		}
	}
	public void InitMessageCenterInfo()
	{
		Debug.Log("Init Message Center Info");
		// The key is per player: player id 1001 reads MessageCenter1001. A stored array replaces
		// the queue, while a missing key leaves the current queue as it is.
		string MessageCenterJson = PlayerPrefs.GetString("MessageCenter" + NetData.mPlayerData.mID.ToString());
		if (!string.IsNullOrEmpty(MessageCenterJson))
		{
			Deserializer deserializer = new Deserializer();
			MessageCenter[] tempMessageCenters = deserializer.Deserialize<MessageCenter[]>(MessageCenterJson);
			gameMessages = new Queue<MessageCenter>(tempMessageCenters);
		}
	}
		
	public void InitPayReceiptInfo()
	{
		Debug.Log("Init Pay Receipt Info");
		string PayReceiptJson = PlayerPrefs.GetString("PayReceipt" + NetData.mPlayerData.mID.ToString());
		if (!string.IsNullOrEmpty(PayReceiptJson))
		{
			Deserializer deserializer = new Deserializer();
			string[] temppayReceipts = deserializer.Deserialize<string[]>(PayReceiptJson);
			payreceipts = new Queue<string>(temppayReceipts);
		}
        
    }

	public void InitFriendMsgInfo()
	{
		Debug.Log("Init Friend Msg Info");
		string FriendMsgJson = PlayerPrefs.GetString("FriendMsg" + NetData.mPlayerData.mID.ToString());
		if (!string.IsNullOrEmpty(FriendMsgJson))
		{
			Deserializer deserializer = new Deserializer();
			FriendMsg[] tempFriendMsgs = deserializer.Deserialize<FriendMsg[]>(FriendMsgJson);
			friendmsgs = new Queue<FriendMsg>(tempFriendMsgs);
		}

	}

	public void DesPayinfo()
	{
		if (string.Empty == Instance.payrec)
		{
			return;
		}
		// Copies the queue into a list, removes every receipt equal to payrec and rebuilds the
		// queue. For [a, b, a] with payrec a, the result is [b].
		var del_payreceipts = new List<string>(Instance.payreceipts);
		// Walking backward keeps RemoveAt from shifting entries not yet checked.
		for (var i = del_payreceipts.Count - 1; i >= 0; --i)
		{
			if (del_payreceipts[i] == Instance.payrec)
			{
				del_payreceipts.RemoveAt(i);
			}
		}
		Instance.payreceipts = new Queue<string>(del_payreceipts);
		PlayerPrefs.SetString("PayReceipt" + NetData.mPlayerData.mID.ToString(), Serializer.Serialize(Instance.payreceipts.ToArray()));
	}

	public bool CheckIsAllRead()
	{
		// An empty queue counts as all read; the loop stops at the first unread message.
		bool isAllRead = true;
		foreach (MessageCenter mc in Instance.gameMessages)
		{
			if (!(mc.isread))
			{
				isAllRead = false;
				return isAllRead;
			}
		}
		return isAllRead;
	}

	public void SaveUserInfo()
	{
		Debug.Log ("TALNORELLogin---SaveUserInfo---");
		// Stores the platform of the current login result alongside the account list.
		PlayerPrefs.SetInt ("LastLoginPlatform", Instance.currentLoginRet.platform);

		int i = 0;
		// Flattens the dictionary into the array shape InitUserInfoData reads back: each openID
		// plus its server bean ids, in list order.
		userInfoSimpleDataForJsons = new UserInfoSimpleDataForJson[userInfoDataDic.Count];
		foreach(UserInfoData tempUserInfoData in userInfoDataDic.Values)
		{
			userInfoSimpleDataForJsons[i] = new UserInfoSimpleDataForJson();
			userInfoSimpleDataForJsons[i].openID = tempUserInfoData.openID;

			int j = 0;
			Debug.Log("TALNORELLogin---SaveUserInfo--tempUserInfoData.serverInfoBeanList.Count:"+tempUserInfoData.serverInfoBeanList.Count);
			userInfoSimpleDataForJsons[i].serverIDs = new int[tempUserInfoData.serverInfoBeanList.Count];
			foreach(game.module.user.S2CServerList.ServerInfoBean serverInfoBean in tempUserInfoData.serverInfoBeanList)
			{
				userInfoSimpleDataForJsons[i].serverIDs[j] = serverInfoBean.id;
				j++;
			}
			i++;
		}

		Debug.Log("TALNORELLogin---Serializer.Serialize(userInfoSimpleDataForJsons):"+Serializer.Serialize(userInfoSimpleDataForJsons));
		PlayerPrefs.SetString("UserInfoData", Serializer.Serialize(userInfoSimpleDataForJsons));
	}
	public void SaveMessageCenterinfo(MessageCenter _message)
	{
		Debug.Log("SaveMessageCenterinfo======================");
		gameMessages.Enqueue(_message);
		// Keeps the newest 40 messages: adding a 41st drops the oldest. The queue is then saved,
		// and the main channel is told a new message arrived.
		while (gameMessages.Count > 40)
		{
			gameMessages.Dequeue();
		}
		PlayerPrefs.SetString("MessageCenter" + NetData.mPlayerData.mID.ToString(), Serializer.Serialize(gameMessages.ToArray()));
		Messenger<bool>.Invoke(MainChannel.Get("NewMsgToMain"), true);
	}

	public void SaveFriendMsginfo(FriendMsg _msg)
	{
		Debug.Log("SaveFriendMsginfo======================");
		friendmsgs.Enqueue(_msg);
		PlayerPrefs.SetString("FriendMsg" + NetData.mPlayerData.mID.ToString(), Serializer.Serialize(friendmsgs.ToArray()));
		// This queue has no cap; the main channel receives the friend message count together with
		// PartType.Friends.
		Messenger<int, PartType>.Invoke(MainChannel.Get("NewMsgToMain"), friendmsgs.Count, PartType.Friends);
	}

	public void SavePayReceiptInfo(string receipt)
	{
		Debug.Log("SavePayReceiptInfo======================");
		payreceipts.Enqueue(receipt);
		// The whole queue is rewritten on each call; DesPayinfo later removes entries matching
		// payrec.
		PlayerPrefs.SetString("PayReceipt" + NetData.mPlayerData.mID.ToString(), Serializer.Serialize(payreceipts.ToArray()));
	}
	
	public void SaveLoginRet(LoginRet tempLoginRet)
	{
		// LoginRet is built field by field in GetLoginRetByString, so it is a struct, and this
		// line keeps a copy of the old result.
		this.previousLoginRet = this.currentLoginRet;
		this.currentLoginRet = tempLoginRet;
	}
	
	private LoginRet GetLoginRetByString(string s)
	{
		LoginRet result;
		// Reads flag, platform and openID, then turns each token array entry into a TokenRet with
		// type, value and expiration.
		JSONNode node = JSON.Parse(s);
		result.flag = StringUtility.Str2Int(node[TALNORELStringKey.flag]);
		result.platform = StringUtility.Str2Int(node[TALNORELStringKey.platform]);
		result.openID = node[TALNORELStringKey.openID];
		List<TokenRet> list = new List<TokenRet>();
		JSONNode jsonNode = node[TALNORELStringKey.token];
		// Loops up to the token node's Count and skips null entries, so the list can be shorter
		// than the JSON array.
		int count = jsonNode.Count;
		for (int i = 0; i < count; i++)
		{
			JSONNode jsonNode2 = jsonNode[i];
			if (!(jsonNode2 == null))
			{
				TokenRet item;
				item.type = StringUtility.Str2Int(jsonNode2[TALNORELStringKey.type]);
				item.value = jsonNode2[TALNORELStringKey.value];
				item.expriration = StringUtility.Str2Long(jsonNode2[TALNORELStringKey.expiration]);
				list.Add(item);
			}
		}
		result.token = list;
		return result;
	}
	
	public string GetTokenByTypeInLoginRet(LoginRet result, int type)
	{
		Debug.Log("GetTokenByTypeInLoginRet---result.flag:"+result.flag+"---result.platform:"+result.platform+"---result.openID:"+result.openID);
		string empty = string.Empty;
		// Returns the value of the first token whose type matches; with no match, or an empty
		// list, the result is an empty string.
		foreach (TokenRet current in result.token)
		{
			if (current.type == type)
			{
				empty = current.value;
				break;
			}
		}
		return empty;
	}

	#endregion

	#region getter/setter

	public static TALNORELLogin Instance
	{
		get
		{
			// Resolves lazily on the first access by searching the scene. If nothing is found, the
			// flag stays false, later accesses search again, and null is returned meanwhile.
			if (!_instanceConstructed)
			{
				TALNORELLogin talnorelLogin = FindObjectOfType<TALNORELLogin>();
				if (talnorelLogin != null)
				{
					_instance = talnorelLogin;
					// Construct runs before the flag is set, so it takes the unresolved branch and
					// does not destroy the component just found.
					_instance.Construct();
					_instanceConstructed = true;
				}
			}
			return _instance;
		}
	}
	#endregion

	#region implement interface function

	public void N2UOutLog(string log)
	{
		// Writes log text received through this entry point to the Unity console.
		Debug.Log("N2UOutLog---log:"+log);
	}
	#endregion

}
