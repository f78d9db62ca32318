/// <summary>
/// The notification name under which an AccountProxy.ClientApiType request is sent: the name of
/// its command (getUserLogoutSgin goes to GetUserLogoutSginCmd).
/// </summary>
public static class ClientApiTypeExtensions
{
    public static string RequestName(this AccountProxy.ClientApiType api)
    {
        string name = api.ToString();
        return char.ToUpperInvariant(name[0]) + name.Substring(1) + "Cmd";
    }
}
