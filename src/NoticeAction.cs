namespace Msg.ClientMessage
{
    /// <summary>
    /// Actions of the notice requests.
    /// </summary>
    public static class NoticeAction
    {
        public const string channel_chat = "channel_chat";
    }
}
