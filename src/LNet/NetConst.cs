/*
 * String constants for built event messages: the cmd values MsgQueue writes into JSON and the cmd
 * and result keys.
 */
namespace LNet
{
    public class NetConst
    {
        public const string OnHttpErrorMsg = "OnHttpErrorMsg";
        public const string OnSocketConnect = "OnConnect";
        public const string OnSocketCloseMsg = "OnSocketCloseMsg";
        public const string OnSocketFirstMsg = "OnSocketFirstMsg";
        public const string STR_CMD = "cmd";
        public const string STR_RESULT = "result";
    }
}
