/// <summary>
/// Language-table keys that the shop screens look up, each named as its key.
/// </summary>
public class LocalType
{
    /// <summary>
    /// The strings are the keys passed to the language table. Changing a string changes which text
    /// is looked up, while renaming a constant leaves the lookup as it is.
    /// </summary>
    public const string ac_704 = "ac_704";
    public const string bu_008 = "bu_008";
    public const string bu_009 = "bu_009";
    public const string co_095 = "co_095";
    public const string sy_base24 = "sy_base24";
    public const string sy_store01 = "sy_store01";
    public const string sy_store02 = "sy_store02";
    public const string sy_store03 = "sy_store03";
    public const string sy_store07 = "sy_store07";
    public const string sy_store20 = "sy_store20";
    public const string sy_store22 = "sy_store22";
    public const string sy_store23 = "sy_store23";
    public const string sy_store24 = "sy_store24";
    public const string sy_store25 = "sy_store25";
    public const string sy_store26 = "sy_store26";
    public const string sy_store27 = "sy_store27";
}
