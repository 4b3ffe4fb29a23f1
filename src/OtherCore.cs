/*
 * Reads configuration rows from the OthersModel table by id and parses their value string as text,
 * an int, a float or an indexed float from a list. Each OtherRatioType overload casts the enum to
 * its id.
 */
using System.Collections.Generic;

public class OtherCore : Singleton<OtherCore>
{

	public string GetValue(OtherRatioType otherType)
	{
		int id = (int)otherType;
		OthersModel model = CTable<int, OthersModel, OthersList>.Find(id);
		// A row whose id is 0 is treated as missing and gives an empty string.
		if (model.id == 0)
		{
			return string.Empty;
		}
		return model.value;
	}
    public int GetInt(OtherRatioType otherType)
    {
        int id = (int)otherType;
        return GetInt(id);
    }
    public int GetInt(int id)
    {
        OthersModel model = CTable<int, OthersModel, OthersList>.Find(id);
        int num=0;
        // A value that fails to parse leaves num at 0.
        int.TryParse(model.value, out num);
        return num;
    }
    public float GetFloat(int id)
    {
        OthersModel model = CTable<int, OthersModel, OthersList>.Find(id);
        float num = 0;
        // Invariant culture makes "0.5" parse the same under any device locale; a failed parse
        // gives 0.
        float.TryParse(model.value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out num);
        return num;
    }
	public float GetFloat(OtherRatioType otherType,int number)
	{
		// The value is parsed into a list with CFTools.AddList; a null list or an index past its
		// end gives 0. For example, index 2 of a two-item list returns 0.
		List<float> values = CFTools.AddList(CTable<int, OthersModel, OthersList>.Find((int)otherType).value);
		if(values==null)
		{
			return 0;
		}
		if(number<values.Count)
		{
			return values[number];
		}
		return 0;
	}
	public float GetFloat(OtherRatioType otherType)
	{
		int id = (int)otherType;
        return GetFloat(id);
	}
}
