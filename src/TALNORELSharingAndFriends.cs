using UnityEngine;

/// <summary>
/// Bridge to the platform's sharing and friend invitations, in the U2N form of TALNORELLogin:
/// each request goes out through TALNORELMethods.
/// </summary>
public class TALNORELSharingAndFriends : SingletonUnity<TALNORELSharingAndFriends>
{
	#region public instance function

	public void U2NSendLinkToFacebook(string name, string caption, string description, string link, string mediaUrl)
	{
		Debug.Log("U2NSendLinkToFacebook---link:" + link);
		TALNORELMethods.TALNORELSendLinkToFacebook(name, caption, description, link, mediaUrl);
	}

	public void U2NSendRequestInvitationToFacebook(string message, string title)
	{
		Debug.Log("U2NSendRequestInvitationToFacebook---title:" + title);
		TALNORELMethods.TALNORELSendRequestInvitationToFacebook(message, title);
	}
	#endregion
}
