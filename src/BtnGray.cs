/// <summary>
/// Visible only within its assembly; None is zero, then four gray states.
/// </summary>
internal enum BtnGray
{
	None,
	Left,
	Right,
	RightLock,
	AllLock
}
