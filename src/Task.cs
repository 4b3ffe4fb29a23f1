/*
 * Names Task messages by prefixing "Task_", for example "Task_GetTaskAward". Both classes derive
 * from MonoBehaviour but use only static members.
 */
using UnityEngine;
using System;

public class TaskChannel : MonoBehaviour
{
    private const string channelName = "Task";
    public static string Get(string type)
    {
        return "Task_" + type;
    }
}

public class TaskMsg : MonoBehaviour
{
    public static string TaskGridClick="TaskGridClick";
    public static string ReadNewTaskMsg = "ReadNewTaskMsg";
    public static string GetTaskAward = "GetTaskAward";
    public static string RefreshScroll = "RefreshScroll";
    public static String TaskTypeClassClick = "TaskTypeClassClick";
    public static String FunctionTaskRed = "FunctionTaskRed";
    /// <summary>
    /// The only compile-time constant here. The other names are static fields that can be
    /// reassigned.
    /// </summary>
    public const String InitTaskPanel = "InitTaskPanel";
}
