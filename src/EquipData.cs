/// <summary>
/// Plain data holders: EquipUse pairs an equipment id with hero ids; EquipData holds one
/// equipment's position, status and enchanting values.
/// </summary>
public class EquipUse
{
	public int EquipId;

	public System.Collections.Generic.List<int> heroIdList = new System.Collections.Generic.List<int>();
}

public class EquipData
{
	public int mID;

	public int mPosition;

	public EquipStatus equipStatus;

	public int mEnchantingLevel;

	public int mEnchantingProgress;
}
