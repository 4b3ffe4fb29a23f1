/// <summary>
/// Serializable guide row in which node packs bracketed parts into one string and isBattle is an
/// int rather than a bool.
/// </summary>
[System.Serializable]
public struct GuideModel
{
    public int id;
    public int unlcok_level;
    public int battle_times;
    public int stage_clearup;
    public string event_list;
    public string node; //[1][2][3]
    public int hero_reward;
    public string open_item_reward;
    public int prefab;
    public int isBattle;
}
