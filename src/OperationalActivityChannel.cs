/*
 * Builds OperationalActivity channel names such as "OperationalActivity_AnswerTimeSpan".
 */
using UnityEngine;

public class OperationalActivityChannel
{
    private const string CHANNEL_NAME = "OperationalActivity";
    public static string Get(string messageName)
    {
        return "OperationalActivity_" + messageName;
    }
}

public class OperationalActivityMsg
{
    public const string ANSWER_TIME_SPAN = "AnswerTimeSpan";
}
