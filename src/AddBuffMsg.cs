/// <summary>
/// Value-type message carrying a buff id, a player id and a buffIcon string.
/// </summary>
public struct AddBuffMsg {
	public int buffid;
	public int playerid;
	public string buffIcon;
}
