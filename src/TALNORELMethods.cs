using UnityEngine;
using TORVITRO;

/// <summary>
/// Every bridge call in this class is an empty body, so login, logout, payment, notification and
/// social requests return without effect, and no native reply follows from them.
/// </summary>
public class TALNORELMethods
{
	#region private variable
	/// <summary>
	/// This field is never read or assigned in the methods shown.
	/// </summary>
	private static AndroidJavaObject _TALNORELMethodsInstance = null;

	#endregion

	#region public instance function
	public static void TALNORELInitialize()
	{
		// no-op implementation
	}

	public static void TALNORELInitPlatform()
	{
		// no-op implementation
	}

	/// <summary>
	/// The environment is 0 for sandbox and otherwise production, matching the key chosen in
	/// TALNORELLogin.Awake.
	/// </summary>
	public static void TALNORELLoginPlatform(int environment, int platform, string key)
	{
		// no-op implementation
	}

	public static void TALNORELLogoutPlatform()
	{
		// no-op implementation
	}

	public static void TALNORELGuestForBind(int platform, string key)
	{
		// no-op implementation
	}

	public static void TALNORELResetGuest()
	{
		// no-op implementation
	}

	public static void TALNORELInitPayment(int serverID)
	{
		// no-op implementation
	}

	public static void TALNORELProcessPayment()
	{
		// no-op implementation
	}

	public static void TALNORELProcessPaymentWithItem(string productID)
	{
		// no-op implementation
	}

	public static void TALNORELGetPaymentChannelList()
	{
		// no-op implementation
	}

	public static void TALNORELGetDenominationList()
	{
		// no-op implementation
	}

	public static void TALNORELNotificationSceneDidTapRegisterPush()
	{
		// no-op implementation
	}

	/// <summary>
	/// second is passed as given, with no check on its range.
	/// </summary>
	public static void TALNORELScheduleLocalNotification(int notificationID, string title, string alertBody, int second)
	{
		// no-op implementation
	}
	
	public static void TALNORELCancelLocalNotificationByNotificationID(int notificationID)
	{
		// no-op implementation
	}

	public static void TALNORELCancelAllLocalNotifications()
	{
		// no-op implementation
	}

	public static void TALNORELSendLinkToFacebook(string name, string caption, string description, string link, string mediaUrl)
	{
		// no-op implementation
	}

	public static void TALNORELSendRequestInvitationToFacebook(string message, string title)
	{
		// no-op implementation
	}

	public static void TALNORELLoadAppFriendIDs()
	{
		// no-op implementation
	}

	public static void TALNORELLoadFriendIDs()
	{
		// no-op implementation
	}

	public static void TALNORELLoadFriendsInfo(string[] ids)
	{
		// no-op implementation
	}
	#endregion
}
