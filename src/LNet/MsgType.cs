/*
 * Message id constants for close, connect, the first seed message and others.
 */
namespace LNet
{
    public class MsgType
    {
        public const int OnClose = 0;
        public const int OnConnect = 1;
        public const int OnFirstMsg = 2;
        public const int Others = 3;
    }
}
