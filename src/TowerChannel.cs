using UnityEngine;

/// <summary>
/// Names Tower messages by joining "Tower" and the message with no separator. Get(3) returns
/// "Tower3", and Get("UpdateFloor") returns "TowerUpdateFloor".
/// </summary>
public class TowerChannel
{
    private const string channelName = "Tower";
    public static string Get(int id)
    {
        return channelName + id.ToString();
    }

    public static string Get(string childName)
    {
        return channelName + childName;
    }

    public static string Get(string childName, int childId)
    {
        return  "TowerTower"+childId.ToString();
    }
}

public class TowerMsg : MonoBehaviour
{
    /// <summary>
    /// Has the same value as StageMsg.select_hero. The "Tower" and "Stage" prefixes keep the two
    /// channel names apart.
    /// </summary>
    public static string select_hero = "select_hero";
    public const string UpdateTowerData = "UpdateTowerData";
    public const string UpdateFormation = "UpdateFormation";
    public const string UpdateFloor = "UpdateFloor";
}
