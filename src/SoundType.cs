/// <summary>
/// Which of SoundManager's audio sources plays a clip (see SoundManager.PlayClip).
/// </summary>
public enum SoundType
{
    HumanPai,
    Fx,
    TableChatFx,
    Click,
    BackGround,
    ForeGround,
    Role,
}
