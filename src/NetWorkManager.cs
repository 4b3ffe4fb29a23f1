/*
 * Keeps one static login socket and one static game socket. It frames protobuf messages as length,
 * code and body, and routes each buffer by its code. ParseMessage cuts complete incoming frames
 * from a ByteQueue and hands each one to MessageDispatcher as a MsgWaitHandle. InitLoginSocket
 * must run before login-phase sends succeed. InitGameSocket reads its server from
 * NetData.mLoginInfo, so that must be filled first.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using lion.netty4.proto;

public class NetWorkManager
{

    /// <summary>
    /// Keyed by message code and holding the whole framed buffer. Only the latest buffer stored for
    /// a code is kept, so a later request with the same code replaces it.
    /// </summary>
    public static Dictionary<int, byte[]> needResendGameMessageDictionary = new Dictionary<int, byte[]>();


    public static int isLoginOrGame = -1;
    private static JFSocket loginSocket;
    private static JFSocket gameScoket;
    /// <summary>
    /// Built by ParseMessage for each frame. dataPack holds only the body, so startIndex is 0 and
    /// msgLength equals dataPack.Length, and response_message is not set there.
    /// </summary>
    public struct MsgWaitHandle
    {
        public int ret_code;
        public int msg_code;
        public byte[] response_message;

        public byte[] dataPack;
        public int msgLength;
        public int startIndex;
    }

    public static bool LoginConnected
    {
        get
        {
            return (loginSocket != null && loginSocket.isConnected);
        }
    }
    public static bool GameConnected
    {
        get
        {
            return (gameScoket != null && gameScoket.isConnected);
        }
    }

    /// <summary>
    /// Closes and drops any existing login socket before opening a new one, so at most one is held.
    /// Exceptions are logged and swallowed, and if the constructor throws, loginSocket stays null
    /// and LoginConnected reads false.
    /// </summary>
    public static void InitLoginSocket()
    {
        try
        {
			Debug.Log("InitLoginSocket---1");
            if (loginSocket != null)
            {
				Debug.Log("InitLoginSocket---2");
                loginSocket.Closed();
				Debug.Log("InitLoginSocket---3");
                loginSocket = null;
				Debug.Log("InitLoginSocket---4");
			}
			Debug.Log("InitLoginSocket---5");
            isLoginOrGame = 0;
			Debug.Log("InitLoginSocket---6");
			loginSocket = new JFSocket(GameManager.Instance.GetIP(), NetData.LoginPort);
			Debug.Log("InitLoginSocket---7");

        }
        catch (Exception ex)
        {
			Debug.Log("InitLoginSocket---ex.ToString():"+ ex.ToString());
		}
    }
    /// <summary>
    /// Uses the same close-then-open order as InitLoginSocket, but with no try/catch, so a
    /// constructor failure propagates to the caller.
    /// </summary>
    public static void InitGameSocket()
    {
        if (gameScoket != null)
        {
            gameScoket.Closed();
            gameScoket = null;
        }
        isLoginOrGame = 1;
        gameScoket = new JFSocket(NetData.mLoginInfo.curGameServerInfo.ip_addr, NetData.mLoginInfo.curGameServerInfo.port);
    }
    /// <summary>
	/// 发送消息
	/// </summary>

    public static void SendMessage<T>(T msg, ClientNetEvent code)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            //将数据进行protobuf序列化，将MSG序列化成二进制流，装入stream
            Serializer.Serialize<T>(stream, msg);
			byte[] data = stream.ToArray();//将二进制流转成二进制数据

			#region 调试代码
			// 获取带数据类型的对象
			PropertyInfo[] info = null;
            Type t = typeof(T);
            info = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            StringBuilder sb = new StringBuilder();
            sb.Append("发送消息代码：   " + code.ToString() + "   " + (int)code + "\n");
            sb.Append("发送消息体：");
            foreach (var ln in info)
            {
                sb.Append(ln.Name + ":");
                sb.Append(ln.GetValue(msg, null) + "\n");
            }
			#endregion

			// Both integers are written by CryptHandler at their ComputeSize width, and the length
			// prefix counts the code plus the body but not itself. For example, a 10-byte body
			// with a 2-byte code gives msgLength 12; if 12 takes 1 byte, the buffer is 13 bytes
			// and the body starts at index 3.
			int a = CryptHandler.ComputeSize((int)code);//code 所占长度

			int msgLength = data.Length + a;
            int size = CryptHandler.ComputeSize(msgLength);
            byte[] buffer = new byte[size + msgLength];
            int index = 0;
            CryptHandler.Write(msgLength, buffer, ref index);//写入总长度
            CryptHandler.Write((int)code, buffer, ref index); //写入 code 值
			data.CopyTo(buffer, index); //最后是data 的数据


            // Login-phase codes go to the login socket and DownlineReconnect goes straight to the
            // game socket. Every other code is stored for resend and then sent on the game socket.
            switch (code)
            {
                case ClientNetEvent.C2SLogin:
                case ClientNetEvent.C2SLoginValidate:
                case ClientNetEvent.C2SServerList:
                case ClientNetEvent.C2SProtoVersion:
                case ClientNetEvent.C2SSelectServer:
                case ClientNetEvent.RegistRequest:
                case ClientNetEvent.C2SQQLogin:
                case ClientNetEvent.C2SCalsariaLogin:
                case ClientNetEvent.C2SGuestLogin:
                case ClientNetEvent.C2SZyLogin:
                case ClientNetEvent.C2SAnnouncement:
                case ClientNetEvent.C2SWeixinLogin:
                case ClientNetEvent.C2SBritevoLogin:

					if (NetDelayPanel.Instance!=null)
					{
						NetDelayPanel.Instance.StartExecuteReconnectProcess();
					}

					//在没有连接服务器之前，发送的是登录消息
					if (loginSocket != null && loginSocket.isConnected)
                    {
						loginSocket.SendMessage(buffer);
					}
                    else//如果是没有连接登录服务器，进行网络重连
                    {
						// The socket is rebuilt, but this buffer is neither sent nor stored, so
						// the request must be sent again once the socket is connected.
						Debug.Log("connect loginServer failed,try to reconnect!");
                        NetWorkManager.InitLoginSocket();
                    }

                    break;
                // Sent only if the game socket is connected; it is not kept for resend and does
                // not touch NetDelayPanel.
                case ClientNetEvent.C2SDownlineReconnect:
                    if (gameScoket != null && gameScoket.isConnected)
                    {
                        gameScoket.SendMessage(buffer);
                    }
                    break;
                default:

					// Stored before the connected check, so a request made while the game socket
					// is down can still go out through ResendLastGameMassage. Nothing in this
					// class removes entries.
					needResendGameMessageDictionary[(int)code] = buffer;
                    if (NetDelayPanel.Instance != null)
                    {
						NetDelayPanel.Instance.StartExecuteReconnectProcess();
                    }
                    if (gameScoket != null && gameScoket.isConnected)
                    {
						gameScoket.SendMessage(buffer); //发送网络数据
                    }
                    break;
            }
        }
    }


 

    //接收数据
    public static void ParseMessage(ByteQueue msg, int count)
    {
		// Cuts as many complete frames as the queue holds. The mark lets an incomplete or bad
		// frame be rewound, so its bytes stay queued.
		while (true) //循环解析数据
        {
            if (msg.Length < 4)
            {
                break;
            }
            
            int index = 0;
            msg.markReaderIndex();
            int size = CryptHandler.Read(msg, ref index); // 整条消息长度size

            if (size < 0)
            {
                Debug.LogError("ParseMessage---invalid message size:" + size);
                msg.resetReaderIndex();
                break;
            }

            // There are not yet enough bytes for the whole frame, so the reader rewinds and the
            // size prefix is read again on a later call.
            if (msg.Length < size)
            {
                msg.resetReaderIndex();
                break;
            }

            // Resetting index makes it count only the id and return-code widths. For example, size
            // 20 with a 2-byte id and a 1-byte return code leaves index 3 and a 17-byte body.
            index = 0;
            int messsageId = CryptHandler.Read(msg, ref index); //messageID

            int ret_code = CryptHandler.Read(msg, ref index);
            if(ret_code != 0)
            {
                string notice = Locallanguage.Get(ret_code.ToString());
            }

            int msgLength = size - index; // 消息体长度 = 消息长度size - 头部长度
            if (msgLength < 0)
            {
                Debug.LogError("ParseMessage---invalid message body length:" + msgLength);
                msg.resetReaderIndex();
                break;
            }
            byte[] dataPack = new byte[msgLength];
            msg.Dequeue(dataPack, 0, msgLength); // 把网络过来的数据存入 dataPack 中

            // The body is already dequeued, so an exception from MessageDispatcher is logged and
            // the loop moves on to the next frame.
            try
            {
                MsgWaitHandle handler = new MsgWaitHandle();
                handler.msg_code = messsageId;
                handler.ret_code = ret_code;
                handler.dataPack = dataPack;
                handler.startIndex = 0;
                handler.msgLength = msgLength; //消息体 长度
                MessageDispatcher.AddMessage(handler); //分情况处理数据     
            }
            catch (Exception e)
            {
                Debug.LogError(e.StackTrace);
            }
        }
    }

    /// <summary>
    /// -1 closes both sockets, 0 only the login socket and 1 only the game socket; any other value
    /// closes nothing.
    /// </summary>
    public static void CloseSocket(int closeType = -1)
    {
        UnityEngine.Debug.Log("CloseSocket!");
        if (closeType == -1)
        {
            if (loginSocket != null)
            {
                loginSocket.Closed();
                loginSocket = null;
            }
            if (gameScoket != null)
            {
                gameScoket.Closed();
                gameScoket = null;
            }
        }
        else if (closeType == 0)
        {
            if (loginSocket != null)
            {
                loginSocket.Closed();
                loginSocket = null;
            }
        }
        else if (closeType == 1)
        {
            if (gameScoket != null)
            {
                gameScoket.Closed();
                gameScoket = null;
            }
        }
    }

    /// <summary>
    /// Every code, listed or not, returns an empty string except REGIST_NAME_DUPLICATE, which
    /// returns a fixed message.
    /// </summary>
    public static string RetCodeToString(int ret_code)
    {

        switch ((RetCode)ret_code)
        {

            case RetCode.BAD_REQUEST_PROTO:
			case RetCode.SERVICE_NOT_FOUND:
			case RetCode.METHOD_NOT_FOUND:
			case RetCode.RPC_ERROR:
			case RetCode.RPC_FAILED:
                return "";
			case RetCode.REGIST_NAME_DUPLICATE:
                return "名称已重复！";
			case RetCode.REGIST_ALREADY_IN:
			case RetCode.LOGIN_NAME_NOT_EXIST:
			case RetCode.LOGIN_VALIDATE_FAIL:
			case RetCode.NO_PLAYER_INFO:
			case RetCode.INVALID_SESSION_ID:
			case RetCode.PLAYER_ALREADY_LOGIN:
			case RetCode.CREATE_CHARACTER_ONLY_ONE:
			case RetCode.MATCH_CATEGORY_NOT_EXIST:
			case RetCode.GAME_DOWNLINE_ROOM_DISMISS:
            case RetCode.BOX_NO_PLAYER_INFO:
            case RetCode.BOX_IN_CD:
            case RetCode.BOX_REACH_TODAY_MAX:
            case RetCode.BOX_WRONG_KEY_TYPE:
            case RetCode.BOX_NOT_ENOUGH_COINS:
            case RetCode.BOX_NOT_ENOUGH_DIAMOND:
            case RetCode.BOX_NOT_ENOUGH_KEY:
            case RetCode.INVALID_REQUEST_PROTO:
			case RetCode.BAD_RESPONSE_PROTO:
			case RetCode.UNKNOWN_HOST:
			case RetCode.IO_ERROR:
			default:
                break;
		}



        return "";
    }


    /// <summary>
    /// Requires only a non-null game socket, without checking isConnected. Entries stay stored
    /// after sending, so each call resends all of them, in dictionary order.
    /// </summary>
    public static void ResendLastGameMassage()
    {
        if (gameScoket!=null)
        {
			Debug.Log("ResendLastGameMassage---needResendGameMessageDictionary.Count:"+ needResendGameMessageDictionary.Count);
            foreach (var code in needResendGameMessageDictionary.Keys)
            {
				Debug.Log("ResendLastGameMassage---MassageName:" + ((ClientNetEvent)code) + "---MassageCode:"+code);
                gameScoket.SendMessage(needResendGameMessageDictionary[code]);

            }
        }
    }

    public static bool IsHasNetwork
    {
        get
        {
            return IsInWifi || IsInMobileNet;
        }
    }

    public static bool IsInWifi
    {
        get
        {
            return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    public static bool IsInMobileNet
    {
        get
        {
            return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
        }
    }

}
