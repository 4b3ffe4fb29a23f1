/// <summary>
/// Serializable flat record for one dialog row, where dialog_next is held as text while the other
/// link field, dialog_guideid, is an int.
/// </summary>
[System.Serializable]
public struct DialogModel
{
    public int id;
    public int dialog_direction;
    public int dialog_chaid;
    public string dialog_info;
    public string dialog_next;
    public int dialog_guideid;

    public string name;
    public int idle;
    public int music;
    public int offset;
    public float scaling;
    public float parallel;
}
