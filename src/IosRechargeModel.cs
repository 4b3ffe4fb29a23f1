/// <summary>
/// Serializable row with a float money, an int diamond, and strings for the sprite, name and item
/// id.
/// </summary>
[System.Serializable]
public struct IosRechargeModel
{
    public int id;
	public float money;
	public int diamond;
	public string spriteName;
	public string name;
    public string item_id;
}
