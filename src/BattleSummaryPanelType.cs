/// <summary>
/// Enum whose sole member, Null, is zero and thus the default.
/// </summary>
public enum BattleSummaryPanelType
{
	Null = 0,
}
