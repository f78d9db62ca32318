namespace LNet
{
    /// <summary>
    /// Why a socket closed or an HTTP request failed; sent on by name in the close and error messages.
    /// </summary>
    public enum ENetError
    {
        Abort,
        ClientClose,
        ServerClose,
        ReceiveFail,
        SendFail,
        ConnectFail,
        TimeOut,
    }
}
