/// <summary>
/// Serializable notification row in which notifyType and notificationType are separate int fields,
/// and period and second are plain ints.
/// </summary>
[System.Serializable]
public struct LocalNotificationModel
{
    public int id;
    public int notifyType;
    public string name;
    public string languageID;
    public int notificationType;
    public int period;
    /// <summary>
    /// calendar
    /// 十分上一天的时刻，或者几点几分秒                        
    /// </summary>
    public int second;
}
