/// <summary>
/// Value-type message holding a single integer count, copied on each assignment.
/// </summary>
public struct AddCoinMsg {
	public int count;
}
