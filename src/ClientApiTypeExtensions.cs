/// <summary>
/// The notification name under which an AccountProxy.ClientApiType request is sent: its own name.
/// </summary>
public static class ClientApiTypeExtensions
{
    public static string RequestName(this AccountProxy.ClientApiType api)
    {
        return api.ToString();
    }
}
