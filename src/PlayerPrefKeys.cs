/// <summary>
/// Keys for saved preferences; changing a value would stop finding data saved under the old one.
/// </summary>
public static class PlayerPrefKeys
{
    public const string LoginType = "loginType";

    public const string uuidKey = "uuid1";
    public const string loginByToken = "loginByToken";
}
