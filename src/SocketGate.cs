/*
 * A socket gate for the message queue. A lazily created shared instance registers itself with
 * MsgQueue, opens an LNSocketMsg on Connect, sends requests through it, and hands dispatched data
 * to ProtoManager for deserialisation. Update ticks the socket's timeout, and Close clears the
 * queue before closing and dropping the socket.
 */
using LitJson;
using LNet;
using System.Timers;
using UnityEngine;

public class SocketGate : Gate
{
    public static SocketGate Instance
    {
        get
        {
            // Created on first access; the constructor registers the instance with MsgQueue.
            if (m_SocketGate == null)
            {
                m_SocketGate = new SocketGate();
            }
            return m_SocketGate;
        }
    }

    public SocketGate()
    {
        m_msgQueue = MsgQueue.Instance;
        socketDataParser = ProtoManager.Instance;
        m_msgQueue.RegisterGate(this);
        m_dispatcherHandleEx = new MsgHandle(OnDispatcherError);
    }

    public override void Update()
    {
        if (m_socketMsg != null)
        {
            m_socketMsg.TimeOutTick();
        }
    }

    public override void OnDispatcher(MsgData msgData)
    {
        // Data stamped with a gate state other than the current one is dropped.
        if (msgData.GateState != GateState)
        {
            return;
        }
        socketDataParser.Deserialize(msgData.Data);
    }

    private void OnDispatcherError(MsgData msgData)
    {
        Debug.LogError(string.Format("Message is not processed!! id = {0}", msgData.DataStr));
    }

    public bool IsConnected
    {
        get
        {
            if (m_socketMsg == null)
                return false;
            return m_socketMsg.IsConnected;
        }
    }

    public bool IsConnecting
    {
        get
        {
            if (m_socketMsg == null)
                return false;
            return m_socketMsg.IsConnecting;
        }
    }

    public void Connect(string serverHost = "", int serverPort = 0)
    {
        // Does nothing while a connection exists or is being made. Otherwise the old socket and
        // queued messages are dropped before a new socket connects.
        if (IsConnected || IsConnecting)
            return;
        AddState();
        Close();
        m_socketMsg = new LNSocketMsg(this, m_msgQueue);
        m_socketMsg.Connect(serverHost, serverPort);
    }

    public void Close()
    {
        ClearMsgQueue();
        if (m_socketMsg != null)
        {
            m_socketMsg.Close(ENetError.ClientClose, "");
            m_socketMsg = null;
        }
    }

    public void ClearMsgQueue()
    {
        m_msgQueue.ClearMsgQueue();
    }

    public void Request(JsonData jd)
    {
        // Requests sent while not connected are dropped silently, here and in the byte overload.
        // The JSON text is encoded with Encoding.Default, the platform's default encoding.
        if (IsConnected == false)
        {
            return;
        }
        string str = JsonMapper.ToJson(jd);
        byte[] sendBytes = System.Text.Encoding.Default.GetBytes(str);
        Request(sendBytes);
    }

    public void Request(byte[] data)
    {
        if (IsConnected == false)
        {
            return;
        }
        m_socketMsg.Request(data);
    }

    public override void OnRecvData(MsgData msgData)
    {
        // A message with Id 2 gets a JSON body whose cmd is OnSocketFirstMsg; other messages are
        // left as they are.
        if (msgData.Id == 2)
        {
            JsonData jd = new JsonData();
            jd["cmd"] = "OnSocketFirstMsg";
            msgData.SetDataJd(jd);
        }
    }

    private MsgHandle m_dispatcherHandleEx;
    private MsgQueue m_msgQueue;
    protected LNSocketMsg m_socketMsg;
    private ISocketDataParser socketDataParser;
    private static SocketGate m_SocketGate;
}
