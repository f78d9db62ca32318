namespace LNet
{
    /// <summary>
    /// Handler for one message taken off the shared queue (an HTTP reply or error).
    /// </summary>
    public delegate void MsgHandle(MsgData msgData);
}
