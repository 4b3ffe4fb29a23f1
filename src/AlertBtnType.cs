/// <summary>
/// Three alert button choices; Yes is zero, so it is the default.
/// </summary>
public enum AlertBtnType {
	Yes,
	Cancel,
	Other
}
