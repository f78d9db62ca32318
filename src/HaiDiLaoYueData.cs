/*
 * Plain data holders for the tile panel: base data fills its counters and winning-tile icons, and
 * result data carries one reveal outcome plus a nested base snapshot. Request data is the body of
 * every SendRequest notification, and the notification class holds the names the panel's mediator
 * sends and handles.
 */
using System.Collections.Generic;

public class HaiDiLaoYueBaseData
{
    public int consume;
    public int left;
    public int coin;
    /// <summary>
    /// The panel redraws its icons only when this holds one or two values, using each value as the
    /// suffix of a "Rule" image name.
    /// </summary>
    public List<int> huTiles = new List<int>();
    public bool canTouch = false;
}

public class HaiDiLaoYueResultData
{
    public bool isSuccess;
    public int resultTile;
    /// <summary>
    /// A value of -1 makes the panel log an error and skip the reveal, though the rest of the
    /// result is still applied.
    /// </summary>
    public int resultIndex;

    public string fanXingDes = "";
    public int fanXingBeishu;

    public HaiDiLaoYueBaseData baseData = new HaiDiLaoYueBaseData();
}

public class HaiDiLaoYueGetRewardData
{
    public bool isSuccessGet;
    public int rewardNum;
}

public class HaiDiLaoYueRequestData
{
    public int touchIndex;
    public string action = "";
    public string operation = "";
    public string reason = "";
}

public class UIHaiDiLaoYueNotification
{
    public const string SendRequest = "SendRequest";
    public const string ShowHaiDiLaoYueShop = "ShowHaiDiLaoYueShop";
    public const string RefreshBaseData = "RefreshBaseData";
    public const string RefreshResultData = "RefreshResultData";
    public const string GetReward = "GetReward";
    public const string ShowAllTile = "ShowAllTile";
    public const string SetCountdownPause = "SetCountdownPause";
    public const string ClosePanel = "ClosePanel";
}
