/// <summary>
/// Base for outgoing messages. Subclasses fill reqData, and Send encodes it with the system default
/// encoding and passes it to SocketGate. Nothing is sent during playback or when the device has no
/// network.
/// </summary>
public abstract class TyRequest
{
    protected string reqData;
    public virtual string GetProtocol()
    {
        UnityEngine.Debug.LogError("can't get Protocol");
        return "";        
    }

    public virtual void Serialize(DataStream writer)
    {        
    }

    public virtual void Send()
    {
        if (TestReGameMgr.Instance.GetRecordType() != TestReGameMgr.Record.Play)
        {
            if (UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
            {
                byte[] buffer = System.Text.Encoding.Default.GetBytes(reqData);
                SocketGate.Instance.Request(buffer);
            }
        }
    }
}
