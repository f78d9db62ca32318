/*
 * Wraps one asynchronous TCP client socket whose received bytes subclasses read from a shared
 * buffer. Connect resets state and calls DoConnect, which resolves the host, prefers an IPv6
 * address and starts BeginConnect. ConnectCallback then calls OnConnect and starts reading. Each
 * ReceiveCallback appends bytes to m_RecvBuffer and calls OnData, which has to consume them and
 * call Receive again, because nothing else re-arms the read. Sends go out one buffer at a time
 * while the rest wait in a synchronized queue. Close reports through OnClose and resets.
 * TimeOutTick has to be polled to enforce the connect timeout.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;


namespace LNet
{
    public class LNSocket
    {
        private string m_serverHost;
        private int m_serverPort;

        private Socket m_socket;
        /// <summary>
        /// Unconsumed received bytes always start at index 0, and m_RecvSize counts them.
        /// Subclasses shift consumed frames out so that new data lands after what is kept.
        /// </summary>
        protected byte[] m_RecvBuffer = new byte[RECV_BUFFER_SIZE];
        private const int RECV_BUFFER_SIZE = 1024*60;
        protected uint m_RecvSize;

    
        /// <summary>
        /// Holds a copy of the buffer currently being sent. m_sendSize is its length, and zero
        /// means no send is in flight, which is how Send decides whether to start one.
        /// </summary>
        private byte[] m_sendBuffer = new byte[SEND_BUFFER_SIZE];
        private const int SEND_BUFFER_SIZE = 1024 * 60;
        private int m_sendSize;

        /// <summary>
        /// Holds buffers that wait while a send is in flight. The enqueue or dequeue and the change
        /// to m_sendSize happen together under m_sendLock.
        /// </summary>
        private Queue m_sendQueue = Queue.Synchronized(new Queue());
        private object m_sendLock = new object();
        /// <summary>
        /// Serializes Close, which can be reached both from the caller and from socket callbacks
        /// that may run on other threads.
        /// </summary>
        private object m_closeLock = new object();

        private bool m_isConnected;
        private bool m_isConnecting;
        /// <summary>
        /// Set while a connect is pending so that TimeOutTick measures from m_connectTime. Close
        /// and OnConnect clear it.
        /// </summary>
        private bool m_isConnectTimeOutTick;
        private DateTime m_connectTime;

        public bool IsConnected { get { return m_isConnected; } }
        public bool IsConnecting { get { return m_isConnecting; } }
        public string ServerHost { get { return m_serverHost; } }
        public int ServerPort { get { return m_serverPort; } }

        /// <summary>
        /// Does nothing while connected. Otherwise it starts a new connect, and DoConnect's leading
        /// Close runs first.
        /// </summary>
        public void Connect(string host, int port)
        {
            if (m_isConnected) return;
            m_serverHost = host;
            m_serverPort = port;
            Reset();
            DoConnect();
        }

        /// <summary>
        /// Runs under m_sendLock so that a concurrent Send never sees the queue and m_sendSize half
        /// cleared. It drops the socket reference without closing it.
        /// </summary>
        private void Reset()
        {
            lock (m_sendLock)
            {
                m_RecvSize = 0;
                m_sendSize = 0;
                m_isConnected = false;
                m_isConnecting = false;
                m_sendQueue.Clear();
                m_socket = null;
            }
        }



        protected virtual void OnClose(ENetError socketError, string errMsg)
        {
        }

        /// <summary>
        /// Shutdown errors are swallowed, but Close still runs in the finally block. Only a socket
        /// that is connected or connecting is shut down.
        /// </summary>
        public void Close(ENetError socketError, string errMsg = "")
        {
            lock (m_closeLock)
            {
                m_isConnectTimeOutTick = false;
                UnityEngine.Debug.Log(" m_isConnectTimeOutTick false");
                if (m_socket != null)
                {
                    if (m_isConnected || m_isConnecting)
                    {
                        try
                        {
                            m_socket.Shutdown(SocketShutdown.Both);
                        }
                        catch (Exception) { }
                        finally
                        {
                            m_socket.Close();
                        }
                    }
                }
                // OnClose fires only when there was something to close. A second Close after Reset
                // therefore reports nothing, and neither does DoConnect's leading Close on an idle
                // object.
                if (m_socket != null || m_isConnected || m_isConnecting)
                {
                    OnClose(socketError, errMsg);
                }
                Reset();
            }
        }



        protected virtual void OnData()
        {

        }


        /// <summary>
        /// Has no timer of its own, so it only acts when polled. For example, a poll 5.2 seconds
        /// after DoConnect with no OnConnect yet closes the socket with TimeOut, while a poll at
        /// 4.9 seconds does nothing.
        /// </summary>
        public void TimeOutTick()
        {
            if (m_isConnectTimeOutTick)
            {
                if (((TimeSpan)(DateTime.Now - m_connectTime)).TotalSeconds > 5)
                {
                    Close(ENetError.TimeOut, "Connect time out");
                }
            }
        }

        /// <summary>
        /// Overrides have to call this base method, otherwise IsConnected stays false and the
        /// timeout keeps ticking.
        /// </summary>
        protected virtual void OnConnect()
        {
            m_isConnected = true;
            m_isConnectTimeOutTick = false;
        }

        private void DoConnect()
        {
            try
            {
                // This Close has to come before the flags below, because Close ends in Reset,
                // which would otherwise clear m_isConnecting and m_isConnectTimeOutTick again.
                Close(ENetError.ClientClose);
                m_isConnectTimeOutTick = true;
                UnityEngine.Debug.Log(" m_isConnectTimeOutTick true");
                m_isConnecting = true;
                m_connectTime = DateTime.Now;
                IPAddress ipv4Addr = null, ipv6Addr = null;
                // When DNS returns several addresses of one family, the last one wins. Below, an
                // IPv6 address is chosen over an IPv4 one whenever both exist.
                foreach (IPAddress addr in Dns.GetHostAddresses(m_serverHost))
                {
                    if (addr.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ipv4Addr = addr;
                    }
                    else if (addr.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        ipv6Addr = addr;
                    }
                }
                
                IPEndPoint remoteEp = null;
                if (ipv6Addr != null)
                {
                    remoteEp = new IPEndPoint(ipv6Addr, m_serverPort);
                    m_socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else if (ipv4Addr != null)
                {
                    remoteEp = new IPEndPoint(ipv4Addr, m_serverPort);
                    m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                } else {
                    // When no usable address was found, the catch below turns this exception into
                    // a ConnectFail close.
                    throw new Exception(string.Format("{0} host error", m_serverHost));
                }

                // Passes this object as the async state so that the static callback can find its
                // socket and flags.
                m_socket.BeginConnect(remoteEp, new AsyncCallback(ConnectCallback), this);

            }
            catch (Exception ex)
            {
                Close(ENetError.ConnectFail, "DoConnect:" + ex.ToString());
            }
        }

        /// <summary>
        /// May run on another thread. m_socket can be null if Close ran while the connect was
        /// pending. A refused or failed connect makes EndConnect throw, and that ends in a
        /// ConnectFail close.
        /// </summary>
        private static void ConnectCallback(IAsyncResult ar)
        {
            LNSocket lnSocket = ar.AsyncState as LNSocket;
            lnSocket.m_isConnecting = false;
            if (lnSocket.m_socket == null)
            {
                lnSocket.Close(ENetError.ConnectFail, "[connect]lnSocket.sock is null!!");
                return;
            }
            Socket sock = lnSocket.m_socket;
            try
            {
                sock.EndConnect(ar);
                lnSocket.OnConnect();
                lnSocket.Receive();
            }
            catch (Exception ex)
            {
                lnSocket.Close(ENetError.ConnectFail, "ConnectCallback:" + ex.ToString());
            }
        }


        public  void Receive()
        {
            try
            {
                // Reads into the free tail after the bytes already held. For example, with 100
                // bytes kept in the 61440-byte buffer, it asks for at most 61340 bytes.
                m_socket.BeginReceive(m_RecvBuffer, (int)m_RecvSize, RECV_BUFFER_SIZE  - (int)m_RecvSize, SocketFlags.None,
                        new AsyncCallback(ReceiveCallback), this);
            }
            catch (Exception ex)
            {
                Close(ENetError.ReceiveFail, "BeginReceive:" + ex.ToString());
            }
        }

        private static void ReceiveCallback(IAsyncResult ar)
        {
            LNSocket lnSocket = ar.AsyncState as LNSocket;
            if (lnSocket.m_socket == null)
            {
                lnSocket.Close(ENetError.ReceiveFail, "[receive]lnSocket.sock is null!!");
                return;
            }
            Socket sock = lnSocket.m_socket;

            try
            {
                int bytesRead = sock.EndReceive(ar);
                // A read of zero bytes means the peer closed the connection, so it is reported as
                // ServerClose.
                if (bytesRead > 0)
                {
                    lnSocket.m_RecvSize += (uint)bytesRead;
                    lnSocket.OnData();
                }
                else
                {

                    lnSocket.Close(ENetError.ServerClose, "ServerClose!");
                }
            }
            catch (ObjectDisposedException ex)
            {
                lnSocket.Close(ENetError.ClientClose, ex.ToString());
            }
            catch (Exception ex)
            {
                lnSocket.Close(ENetError.Abort, ex.ToString());
            }

        }


        private int m_sendQueueCount;
        public int sendQueueCount { get { return m_sendQueueCount; } }

        /// <summary>
        /// Empty arrays are dropped. Data starts sending at once only when nothing is in flight,
        /// and otherwise waits in the queue. beginSend runs outside the lock.
        /// </summary>
        public void Send(byte[] data, int offset = 0)
        {
            if (data.Length == 0) return;
            byte[] beginSendData = null;
            lock (m_sendLock)
            {
                m_sendQueue.Enqueue(data);
                if (m_sendSize == 0)
                {
                    beginSendData = (byte[])m_sendQueue.Dequeue();
                }
                m_sendQueueCount = m_sendQueue.Count;
            }
            if (beginSendData != null)
            {
                beginSend(beginSendData,0);
            }
        }

        private void beginSend(byte[] data, int offset = 0)
        {
            try
            {
                // Copying into m_sendBuffer means the caller's array is no longer needed once the
                // send starts. Data longer than the 60 KB buffer makes Array.Copy throw, which
                // becomes a SendFail close.
                m_sendSize = data.Length - offset;
                Array.Copy(data, offset, m_sendBuffer, 0, m_sendSize);
                m_socket.BeginSend(m_sendBuffer, 0, m_sendSize, SocketFlags.None,
                    new AsyncCallback(SendCallback), this);
            }
            catch (Exception ex)
            {
                Close(ENetError.SendFail, ex.ToString());
            }
        }

        private static void SendCallback(IAsyncResult ar)
        {
            LNSocket lnSocket = (LNSocket)ar.AsyncState;
            if (lnSocket.m_socket == null)
            {
                lnSocket.Close(ENetError.SendFail, "[send]lnSocket.sock is null!!");
                return;
            }
            Socket sock = lnSocket.m_socket;
            try
            {
                int bytesSent = sock.EndSend(ar);

                // Reporting more bytes sent than were requested is treated as a send failure.
                if (bytesSent > lnSocket.m_sendSize)
                {
                    lnSocket.Close(ENetError.SendFail, "Send data error!");
                    return;
                }
                // When the whole buffer has gone out, the next queued buffer starts. With an empty
                // queue, m_sendSize is zeroed under the lock so that the next Send starts sending
                // itself.
                if (bytesSent == lnSocket.m_sendSize)
                {
                    byte[] beginSendData = null;
                    lock (lnSocket.m_sendLock)
                    {
                        if (lnSocket.m_sendQueue.Count > 0)
                        {
                            beginSendData = (byte[])lnSocket.m_sendQueue.Dequeue();
                        }
                        else
                        {
                            lnSocket.m_sendSize = 0;
                        }
                        lnSocket.m_sendQueueCount = lnSocket.m_sendQueue.Count;

                    }
                    if (beginSendData != null)
                    {
                        lnSocket.beginSend(beginSendData, 0);
                    }
                }
                else
                {
                    // On a partial send, the unsent tail is sent again. For example, 1000 of 1500
                    // bytes sent leaves a 500-byte array copied from index 1000, which beginSend
                    // copies back to the front of m_sendBuffer.
                    byte[] remainData = new byte[lnSocket.m_sendSize - bytesSent];
                    Array.Copy(lnSocket.m_sendBuffer, bytesSent, remainData, 0, remainData.Length);
                    lnSocket.beginSend(remainData, 0);
                }

            }
            catch (Exception ex)
            {
                lnSocket.Close(ENetError.SendFail, ex.ToString());
            }
        }
    }
}
