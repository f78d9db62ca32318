/// <summary>
/// Carries a group id, message content and the sender's uid, headurl and name.
/// </summary>
public class Room2v2ReqTeamUpData
{
	public string    groupId;
	public string    content;
	public          long         uid;
	public string    headurl;
	public string    userName;

	public Room2v2ReqTeamUpData()
	{
	}
}
