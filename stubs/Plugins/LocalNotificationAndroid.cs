// Stand-in for the Android local-notification plug-in (LocalNotificationAndroid). There is no
// device to notify here: it records what it is asked and does nothing else.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotificationAndroid
{
    public enum NotificationExecuteMode
    {
        Inexact,
    }

    /// <summary>One SendNotification call as asked.</summary>
    public class Request
    {
        public int id;
        public long delay;
        public string title;
        public string message;
        public Color32 bgColor;
        public bool sound;
        public bool vibrate;
        public bool lights;
        public string bigIcon;
        public NotificationExecuteMode executeMode;
    }

    /// <summary>The notifications asked for since the last CancelAllNotifications.</summary>
    public static readonly List<Request> requests = new List<Request>();

    /// <summary>How many times CancelAllNotifications was called.</summary>
    public static int cancelAllCount;

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        Request request = new Request();
        request.id = id;
        request.delay = delay;
        request.title = title;
        request.message = message;
        request.bgColor = bgColor;
        request.sound = sound;
        request.vibrate = vibrate;
        request.lights = lights;
        request.bigIcon = bigIcon;
        request.executeMode = executeMode;
        requests.Add(request);
    }

    public static void CancelAllNotifications()
    {
        cancelAllCount++;
        requests.Clear();
    }
}
