/// <summary>
/// The table's quick-chat phrases by the id the chat sends (phrase index + 16, see
/// UITableChatPanel.texts); each name is also the SoundName of the phrase's voice line, which is
/// how Config/SoundChatTextConfig pairs them.
/// </summary>
public enum SoundText
{
    chat_kuaidiana = 16,
    chat_ganbugan,
    chat_geiyige,
    chat_hekoucha,
    chat_nizheyangzi,
    chat_laiahuxiang,
    chat_letMeThink,
    chat_shijian,
    chat_yilupihu,
    chat_shangpeng,
    chat_haohan,
    chat_xianhu,
    chat_kakaka,
    chat_hengaoxing,
    chat_dacuole,
}
