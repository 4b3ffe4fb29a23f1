/// <summary>
/// Wrappers over int.Parse and long.Parse using the current culture; null, empty, non-numeric or
/// out-of-range text throws instead of giving a default.
/// </summary>
public class StringUtility
{
    public static int Str2Int(string str)
    {
        int ret = int.Parse(str);
        return ret;
    }
    public static long Str2Long(string str)
    {
        long ret = long.Parse(str);
        return ret;
    }
}
