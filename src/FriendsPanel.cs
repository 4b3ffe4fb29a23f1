/// <summary>
/// The friends panel's prefab script (HudType.FriendsPanel, HudRes module "FriendsPanel"): the
/// friends screen with its four tabs, as MainPanel and NotificationTips read it
/// (AddOpen&lt;FriendsMainPanel&gt;).
/// </summary>
public class FriendsPanel : FriendsMainPanel
{
}
