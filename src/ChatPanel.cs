/// <summary>
/// The chat panel's prefab script (HudType.ChatPanel, HudRes module "ChatPanel"): the chat panel
/// beside the main screen, as MainPanel reads it (GetTarget&lt;ChatInterfaceScript&gt;).
/// </summary>
public class ChatPanel : ChatInterfaceScript
{
}
