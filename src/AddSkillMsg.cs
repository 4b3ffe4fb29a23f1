/// <summary>
/// Value-type message carrying only an integer id, copied whenever it is passed.
/// </summary>
public struct AddSkillMsg {
	public int id;
}
