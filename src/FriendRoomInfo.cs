/*
 * 好友房左上角的信息(三种都用，有类似文本，描述不一样)。
 * */
using System.Collections.Generic;
/// <summary>
/// Top-left info data. Every field starts at zero or empty, so an unfilled instance holds no nulls.
/// </summary>
public class FriendRoomInfo
{
    public int roundCount = 0;
    public int peopleNum = 0;
    public string playModeDesc = "";

    public List<string> descList = new List<string>();

    public string ftId = "";   //创建牌桌后获得的带密码牌桌号
}
