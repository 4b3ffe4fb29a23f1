/*
 * Forwards login, payment, character-creation and exit requests to a Java object through Unity's
 * Android bridge, so these calls work only on Android. The Java object is fetched once through its
 * static getInstance and then cached. login, pay, logCreateCharacter and sdkExit each call one
 * method on it, and every TALNOREL method has an empty body.
 */
using UnityEngine;

public class BritevoMethods {

	private static AndroidJavaObject _TALNORELMethodsInstance = null;
	/// <summary>
	/// The first read asks the Java class for its instance and later reads return the cached
	/// object, so no setup call is needed before login or pay.
	/// </summary>
	private static AndroidJavaObject TALNORELMethodsInstance {
		get {
			if(_TALNORELMethodsInstance == null) {
				AndroidJavaClass talnorelClass = new AndroidJavaClass("cn.lorririx.orc.BritevoMethods4Unity");
				_TALNORELMethodsInstance = talnorelClass.CallStatic<AndroidJavaObject>("getInstance");
			}
			return _TALNORELMethodsInstance;
		}
	}
	
	public static void TALNORELInitialize(){
		
	}
	
	public static void login(){
		TALNORELMethodsInstance.Call("login");
	}

	/// <summary>
	/// The flag crosses the bridge as a string: pay(3, 30, "A", true) calls executePayment(3, 30,
	/// "A", "1").
	/// </summary>
	public static void pay(int serverId,int rmbYuan,string roleName,bool isYueka = false){
		TALNORELMethodsInstance.Call("executePayment",serverId,rmbYuan,roleName,isYueka ? "1":"0");
	}

	public static void logCreateCharacter(int serverId,int roleLevel,string roleName){
		// The third argument passed to pushGameEvent is always 1.
		TALNORELMethodsInstance.Call("pushGameEvent",serverId,roleLevel, 1,roleName);
	}

	public static void sdkExit() {
		TALNORELMethodsInstance.Call("exitGame");
	}

	public static void TALNORELLoginPlatform(int environment, int platform, string key){}
	
	public static void TALNORELLogoutPlatform(){}
	
	public static void TALNORELGuestForBind(int platform, string key){}
	
	public static void TALNORELResetGuest(){}
	
	public static void  TALNORELInitPayment(int serverID){}
	
	public static void  TALNORELProcessPayment(){}
	
	public static void  TALNORELProcessPaymentWithItem(string productID){}
	
	public static void  TALNORELGetPaymentChannelList(){}
	
	public static void  TALNORELGetDenominationList(){}
	
	public static void  TALNORELNotificationSceneDidTapRegisterPush(){}
	
	public static void  TALNORELScheduleLocalNotification(int notificationID,string title,string alertBody,int second){}
	
	public static void  TALNORELCancelLocalNotificationByNotificationID(int notificationID){}
	
	public static void  TALNORELCancelAllLocalNotifications(){}
	
	public static void  TALNORELSendLinkToFacebook(string name, string caption, string description, string link, string mediaUrl){}
	
	public static void  TALNORELSendRequestInvitationToFacebook(string message, string title){}
	
	public static void  TALNORELLoadAppFriendIDs(){}
	
	public static void  TALNORELLoadFriendIDs(){}

	public static void  TALNORELLoadFriendsInfo(string[] ids){}

	
}
