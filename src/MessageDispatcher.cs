/*
 * Brings server messages from the network thread onto Unity's main thread and sends them out by
 * event name. AddMessage queues each handle under a lock on EventList, and Update drains that list
 * through execEvvent. A reply with a nonzero ret_code goes into errorEventQueue and can raise a
 * localized float tip; Update later sends queued errors on the error channel no faster than one
 * per second. A reply with a zero ret_code is decoded with protobuf-net into the type that GetType
 * resolves, then raised through Messenger under the ServerNetEvent name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using System.Reflection;
using System;
using System.Text;

public class MessageDispatcher : MonoBehaviour
{
    Type mType;
    static float errorEventTimer;
    Dictionary<int, Type> STypeDic = new Dictionary<int, Type>();
    /// <summary>
    /// GetType tries these prefixes in list order, so when two namespaces hold a type with the same
    /// name, the earlier prefix wins.
    /// </summary>
    List<string> ProtoNameSpace = new List<string>() {
        "game.module.user","game.module.question","game.module.gm","game.module.equip","game.module.task",
        "game.module.battle","lion.netty4.proto","ProtoBuf","System.Reflection","System.Text","game.module.mail", "game.module.secret",
        "game.module.store","game.module.award","game.module.boss","game.module.assist","game.module.guild", "game.module.setting","game.module.activity","game.module.friend",
    };

    /// <summary>
    /// For these ret codes no float tip is shown, but the message is still queued for the error
    /// channel.
    /// </summary>
    static List<int> filter_error_code = new List<int>() {
        13,
        2108,
        101,
        112
    };

    /// <summary>
    /// Filled from the network thread via AddMessage and drained in Update; both sides lock the
    /// list itself.
    /// </summary>
    static List<NetWorkManager.MsgWaitHandle> EventList = new List<NetWorkManager.MsgWaitHandle>();
    static Queue<NetWorkManager.MsgWaitHandle> errorEventQueue = new Queue<NetWorkManager.MsgWaitHandle>();

    public static int EventCount {
        get {
            return EventList.Count;
        }
    }


    /// <summary>
    /// 接受协议回调事件
    /// </summary>
    /// <param name="e"></param>
    /// <param name="eh"></param>
    public static void AddEvent(ServerNetEvent e, Callback<object> eh) {
        // The key is the enum name as a string, the same key execEvvent uses when it raises a
        // decoded message.
        Messenger<object>.AddListener(e.ToString(), eh);
    }


    /// <summary>
    /// The delegate passed here must be the same one that was registered.
    /// </summary>
    public static void RemoveEvent(ServerNetEvent e, Callback<object> eh) {
        Messenger<object>.RemoveListener(e.ToString(), eh);
    }

    public static void AddMessage(NetWorkManager.MsgWaitHandle waitMsg) {
        lock (EventList) {
            EventList.Add(waitMsg);
        }
    }

    /// <summary>
    /// Turns the code into its ServerNetEvent name and tries each namespace prefix in turn; for
    /// S2COpenTower, the first prefixes fail until game.module.battle.S2COpenTower resolves, and
    /// that type is returned. It returns null when no prefix matches.
    /// </summary>
    Type GetType(int number) {
        ServerNetEvent msgType = (ServerNetEvent)number;
        string name = string.Empty;
        for (int i = 0; i < ProtoNameSpace.Count; i++) {
            name = ProtoNameSpace[i] + "." + msgType;
            Type t = Type.GetType(name);
            if (t != null) {
                if (STypeDic.ContainsKey(number)) {
                    Debug.LogError("Name: " + msgType + "  repeat number : " + number);
                    continue;
                }
                return t;
            }
        }
        return null;
    }

    void Update() {
        // The timer is static and keeps counting while the queue is empty, so after a quiet spell
        // the first queued error goes out on the next frame; three queued errors then go out
        // roughly one second apart.
        errorEventTimer += Time.deltaTime;
        if (errorEventTimer > 1 && errorEventQueue.Count > 0) {
            errorEventTimer = 0;
            NetWorkManager.MsgWaitHandle msg = errorEventQueue.Peek();
            // The error channel is chosen by msg_code, and the handle itself is passed to the
            // listeners.
            Messenger<NetWorkManager.MsgWaitHandle>.Invoke(ErrorChannel.GetNetworkChannel(msg.msg_code.ToString()), errorEventQueue.Dequeue());
        }

        while (EventList.Count > 0) {
            StartCoroutine("execEvvent");
        }
    }

    void execEvvent() {
        NetWorkManager.MsgWaitHandle msg;
        lock (EventList) {
            msg = EventList[0];
            EventList.RemoveAt(0);
        }

        // Clears any pending resend entry keyed one below this code; a reply with code 1002 clears
        // the entry for request 1001.
        if (NetWorkManager.needResendGameMessageDictionary.ContainsKey(msg.msg_code - 1)) {
            NetWorkManager.needResendGameMessageDictionary.Remove(msg.msg_code - 1);
        }

        // The guide channel gets the code only when player data exists, the guide is not closed
        // and mGuildID is not -1.
        if (NetData.mPlayerData != null && !SingletonUnity<GameManager>.Instance.CloseGuide && NetData.mPlayerData.mGuildID != -1) {
            Messenger<int>.Invoke(GuideChannel.Get(GuideMsg.ReceiveSeverMsg), msg.msg_code);
        }

        if (NetDelayPanel.Instance != null) {
            NetDelayPanel.Instance.StopExecuteReconnectProcess();
        }

        // Error replies are never decoded; they only go to the error queue and, unless filtered,
        // to a float tip.
        if (msg.ret_code != 0) {
            errorEventQueue.Enqueue(msg);
            if (!filter_error_code.Contains(msg.ret_code))
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get(msg.ret_code.ToString()));
        }
        else {
            object deMsg = null;
            // Reads only this message's slice of the shared buffer, msgLength bytes starting at
            // startIndex.
            using (MemoryStream memStream = new MemoryStream(msg.dataPack, msg.startIndex, msg.msgLength)) {

                if (STypeDic.ContainsKey(msg.msg_code)) {
                    mType = STypeDic[msg.msg_code];
                }

                else {
                    mType = GetType(msg.msg_code);
                }

                if (mType != null) {
                    deMsg = Serializer.Deserialize(mType, memStream);
                    System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                }
            }

            // When no type resolves, deMsg stays null and no listener hears about the message.
            if (deMsg != null) {
                Messenger<object>.Invoke(((ServerNetEvent)msg.msg_code).ToString(), deMsg);
            }
        }
    }

    void DebugReceiveLog<T>(object msg, int msg_code) {
    }

    /// <summary>
    /// Writes the public instance properties of msg into sb by reflection, recursing with deeper
    /// indentation. Generic non-string properties are walked as collections, each item dumped in
    /// braces; other class properties are dumped as nested blocks; all remaining properties are
    /// written as Name:value lines.
    /// </summary>
    void GetMsg(object msg, Type t, ref StringBuilder sb, string space = "") {
        PropertyInfo[] P = null;
        P = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        foreach (PropertyInfo p in P) {
            if (p.PropertyType.IsGenericType && p.PropertyType != typeof(string)) {
                System.Object v = p.GetValue(msg, null);
                System.Collections.ICollection list = v as System.Collections.ICollection;
                sb.Append(space + p.PropertyType + "\n" + space + "[\n");
                string temp = space + "   ";
                foreach (var item in list) {
                    sb.Append(temp + item.GetType() + "\n" + temp + "{\n");
                    GetMsg(item, item.GetType(), ref sb, temp + "   ");
                    sb.Append("\n" + temp + "}\n");
                }
                sb.Append("\n" + space + "]\n");
            }
            else if (p.PropertyType.IsClass && p.PropertyType != typeof(string)) {
                sb.Append(p.PropertyType + "\n" + space + "{\n");
                System.Object fv = p.GetValue(msg, null);
                Type ft = p.PropertyType;
                GetMsg(fv, ft, ref sb, space + "    ");
                sb.Append("\n" + space + "}\n");
            }
            else {
                sb.Append(space + p.Name + ":");
                sb.Append(p.GetValue(msg, null) + "\n");
            }
        }
    }
}
