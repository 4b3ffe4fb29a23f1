/// <summary>
/// Tells button event kinds apart; None is zero, then ngui, cbutton.
/// </summary>
public enum BtnEventType
{
	None,
	ngui,
	cbutton
}
