namespace LNet
{
    /// <summary>
    /// Receives what a socket produces (connect, close, each decoded packet), on the socket's thread.
    /// </summary>
    public interface ISocketMsgDeal
    {
        void OnConnect(Gate gate);
        void OnClose(Gate gate, ENetError netError, string eMsg);
        void OnRecvData(Gate gate, uint msgId, byte[] msg);
    }

    /// <summary>
    /// Receives the reply or the failure of one HTTP request.
    /// </summary>
    public interface IHttpMsgDeal
    {
        void OnRecvData(Gate gate, HttpSession session, byte[] data);
        void OnExceptionMsg(Gate gate, HttpSession session, ENetError netError, string eMsg);
    }
}
