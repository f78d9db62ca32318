namespace Msg.ClientMessage
{
    /// <summary>
    /// Actions of the "hall_room" requests; the replies carry the same action names.
    /// </summary>
    public static class FriendRoomAction
    {
        public const string change_room = "change_room";
        public const string chat = "chat";
        public const string enter = "enter";
        public const string leave = "leave";
        public const string ready = "ready";
    }
}
