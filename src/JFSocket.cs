/*
 * A TCP client for one server address, reading on a background thread and sending asynchronously.
 * The constructor starts an asynchronous connect. When that succeeds, ConnectCallback starts
 * ReceiveSocket, which copies each read from the reusable bytes array into byteBuffer and hands it
 * to NetWorkManager.ParseMessage. The main thread and the receive thread share the clientSocket
 * field, and Closed sets it to null, so code on either side may find it gone at any moment.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class JFSocket
{
    private string IP;
    private int port;
    private Socket clientSocket;
    /// <summary>
    /// Every Receive call reuses this array, so one read brings in at most 8192 bytes, and only the
    /// first receiveNumber bytes are valid after each read.
    /// </summary>
    private byte[] bytes = new byte[8192];

    /// <summary>
    /// Holds received bytes from one read to the next, so a message split over two reads can still
    /// be put together; it starts with a capacity of 16384 bytes.
    /// </summary>
    private System.Collections.ByteQueue byteBuffer = new System.Collections.ByteQueue(8192 * 2);

    public JFSocket(string IP, int port) {
        InitSocket(IP, port);
        Debug.Log("init socket,ip=" + IP + ";port=" + port);
    }

    private void InitSocket(string IP, int port) {
        try {
            this.IP = IP;
            this.port = port;

            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            Debug.Log("xxxxxxxx" + clientSocket.Connected);
            clientSocket.SendTimeout = 5000;

            IPAddress ip = IPAddress.Parse(IP);
            IPEndPoint endPoint = new IPEndPoint(ip, port);
            // BeginConnect returns at once, and the outcome is handled later in ConnectCallback,
            // not on the calling thread.
            IAsyncResult asyncConnect = clientSocket.BeginConnect(endPoint, new AsyncCallback(ConnectCallback), clientSocket);
        }
        catch (SocketException ex) {
            Debug.Log("InitSocket---ex.ToString():" + ex.ToString());
        }
    }

    /// <summary>
    /// Returns false once Closed has set the field to null; otherwise it reports Socket.Connected,
    /// which reflects the state as of the socket's last operation.
    /// </summary>
    public bool isConnected {
        get {
            if (clientSocket == null) {
                return false;
            }

            return clientSocket.Connected;
        }
    }

    private void ConnectCallback(IAsyncResult asyncConnect) {
        Socket socket = clientSocket; // Closed() may drop the field from the main thread meanwhile
        if (socket != null && socket.Connected) {
            // Receive blocks until data arrives, so the loop needs its own thread; IsBackground
            // lets the process exit without waiting for that thread.
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ReceiveSocket));
            thread.IsBackground = true;
            thread.Start();

            Debug.Log("Connect Success!");
        }
        else {
            // After a failed connect the field is set to null, so later SendMessage calls log
            // "clientSocket is null" and send nothing.
            Closed();
            Debug.Log("Connect Time Out");
        }
    }

    private void ReceiveSocket() {

        while (true) {
            // Each loop checks Connected first. After a zero-byte read closes the socket, the next
            // pass finds it disconnected and leaves the loop. Closed() may drop the socket from the
            // main thread at any point, so the checks sit inside the try.
            try {
            if (clientSocket == null) break; // Closed() has dropped it from the main thread
            if (!clientSocket.Connected) {
                Debug.Log("Failed to clientSocket server.");
                clientSocket.Close();
                break;
            }

                int receiveNumber = clientSocket.Receive(bytes);
                OutLog.mWriteTxt.Add("ReceiveSocket---receive raw size=" + receiveNumber);
                // A return of 0 means the peer closed the connection.
                if (receiveNumber <= 0) {
                    Debug.LogError("receive bytes less than 0,close socket");
                    OutLog.mWriteTxt.Add("receive bytes less than 0,close socket");
                    clientSocket.Close();
                }
                else {
                    OutLog.mWriteTxt.Add("ReceiveSocket---bytes.Length:" + bytes.Length);
                    // Only the bytes read in this pass are appended, and ParseMessage is told how
                    // many were new.
                    byteBuffer.Enqueue(bytes, 0, receiveNumber);
                    NetWorkManager.ParseMessage(byteBuffer, receiveNumber);
                }
            }
            catch (Exception ex) {
                Debug.LogError("ReceiveSocket---Failed to clientSocket error." + ex.Message);
                OutLog.mWriteTxt.Add("ReceiveSocket---Failed to clientSocket error." + ex.Message);
                // Uses a local copy because Closed on the main thread may set the field to null
                // between the check and the Close call.
                Socket socket = clientSocket;
                if (socket != null) {
                    socket.Close();
                }
                break;
            }
        }
    }

    /// <summary>
    /// If the field is null the method logs and returns; if the socket is disconnected it closes
    /// the socket but leaves the field set; otherwise it starts an asynchronous send of the whole
    /// array, which completes in sendCallBack.
    /// </summary>
    public void SendMessage(byte[] msg) {
        if (clientSocket == null) {
            Debug.Log("clientSocket is null");
            return;
        }
        else if (!clientSocket.Connected) {
            Debug.Log("clientSocket disConnected");
            clientSocket.Close();
            return;
        }

        try {
            clientSocket.BeginSend(msg, 0, msg.Length, SocketFlags.None, new AsyncCallback(sendCallBack), clientSocket);
        }
        catch (Exception ex) {
            Debug.Log("JFSocket---SendMessage---ex:" + ex.ToString());
        }
    }
    /// <summary>
    /// Finishes the send on the socket passed as state; a SocketException here is only logged.
    /// </summary>
    private void sendCallBack(IAsyncResult ar) {
        try {
            Socket socket = (Socket)ar.AsyncState;
            socket.EndSend(ar);
        }
        catch (SocketException ex) {
            Debug.Log("JFSocket---SendMessage---callback exception:" + ex.ToString());
        }
    }

    /// <summary>
    /// Shutdown and Close run only on a connected socket, but the field is set to null in every
    /// case, which the receive loop and ConnectCallback check for.
    /// </summary>
    public void Closed() {
        if (clientSocket != null && clientSocket.Connected) {
            clientSocket.Shutdown(SocketShutdown.Both);
            clientSocket.Close();
        }
        clientSocket = null;
    }
}
