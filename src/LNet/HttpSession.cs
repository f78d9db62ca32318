/*
 * Holds a request index, which is used as the message id, and the handlers that its replies carry.
 */
namespace LNet
{
    public class HttpSession
    {
        public int Index;
   
        public MsgHandle OnMsgDeal;
        public MsgHandle OnException;
    }
}
