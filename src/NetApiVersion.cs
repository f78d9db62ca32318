namespace Msg.ClientMessage
{
    /// <summary>
    /// The "apiVersion" values sent with JSON requests.
    /// </summary>
    public static class NetApiVersion
    {
        public const int Ver5 = 5;
    }
}
