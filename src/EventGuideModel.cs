/// <summary>
/// Serializable row holding an id and an event_list kept as one string.
/// </summary>
[System.Serializable]
public struct EventGuideModel
{
    public int id;
    public string event_list;
}
