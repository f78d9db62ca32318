/*
 * Plain holders for what the player currently wears, each with item id, kind, count, time and a
 * change flag. The Jxw milestone (-1), the background names and the table material keep these
 * defaults until RoleProxy overwrites them.
 */
using System;
using UnityEngine;

public class WearingJxwData
{
    public int milestone = -1;
    public String mainHatName = "";
    public String mascotHatName = "";
}

public class WearingAvatarData
{
    public int itemId;
    public int itemKindId;
    public int itemNum;
    public int time;
    public bool isNeedChange;
    public AvatarAnimType avatarAnimType;

}

public class WearingBGData
{
    public int itemId;
    public int itemKindId;
    public int itemNum;
    public int time;
    public bool isNeedChange;
    public string bgName = "Bg_0629";
    public string blurBGName = "Bg_blur";

}

public class WearingTableData
{
    public int itemId;
    public int itemKindId;
    public int itemNum;
    public int time;
    public bool isNeedChange;

 

    public string material = "Table";

}
