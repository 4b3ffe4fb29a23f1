/*
 * Prefixes "TimeTurntable_" to turntable messages, giving names such as
 * "TimeTurntable_BallClicked".
 */
using UnityEngine;

public class TimeTurntableChannel : MonoBehaviour
{
    private const string channelName = "TimeTurntable";

    public static string Get(string type)
    {
        return "TimeTurntable_" + type;
    }

}

public class TimeTurntableMsg
{
    public const string BallClicked = "BallClicked";
    public const string UpdateData = "UpdateData";
    public const string ShowCallResult = "ShowCallResult";
}
