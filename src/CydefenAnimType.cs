/// <summary>
/// Animation for CydefenAvatarManager.ShowAvatar; NULL plays none.
/// </summary>
public enum CydefenAnimType
{
    NULL = 0,
}
