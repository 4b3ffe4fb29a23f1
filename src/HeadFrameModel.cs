/// <summary>
/// Serializable head frame row whose fragment value is one delimited string that the reader must
/// parse.
/// </summary>
[System.Serializable]
public struct HeadFrameModel
{
    public int id;
    public string name;
    public int vip;
    //table/items/772 | 1|772|1002,772|0
    public string fragment;
    public string description;
    public string icon_name;
}
