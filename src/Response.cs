/// <summary>
/// Base for received messages: Deserialize fills it from bytes, and GetProtocol names its command.
/// </summary>
public abstract class Response
{
    public string cmd;

    public virtual string GetProtocol()
    {
        UnityEngine.Debug.LogError("can't get Protocol");
        return "";
    }

    public virtual void Deserialize(byte[] writer)
    {
    }
}
