/*
 * Plain data holders passed as notification bodies between commands, mediators and panels for
 * table setup, dealing, walls and hand gestures. None of them has behaviour beyond field defaults
 * and one constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class HandGesData
{
    public int localSeat;
    public HandActionType ActionType;
    public bool isBoy;
    public int MjData;
    public bool isReconnect;
    public string CompleteNotify;
    public List<int> localSeatList = new List<int>();
    public List<int> birdTiles = new List<int>();
    public Vector3 PosRight = Vector3.zero;
    public Vector3 PosLeft = Vector3.zero;
    public float DelayTime = -1;
    public bool IsSetAlpha;
    public Action onComplete;
    public HandGesData() { }
    /// <summary>
    /// Omitted positions become the zero vector, matching the field defaults. The seat lists keep
    /// their empty initial lists.
    /// </summary>
    public HandGesData(HandActionType actionType, int seat, int mjData, Vector3 pos = new Vector3(), Vector3 pos1 = new Vector3(), bool isSetAlpha = false)
    {
        this.ActionType = actionType;
        this.localSeat = seat;
        this.MjData = mjData;
        this.PosRight = pos;
        this.PosLeft = pos1;
        this.IsSetAlpha = isSetAlpha;
    }
}
public class HandPlayerData
{
    public int seat;
    public int handType;
    public string handPrefabName;
}
public class WallData
{
    /// <summary>
    /// ReconnectCmd fills this with four doubled wall counts, and sets deleteCount to the doubled
    /// total minus the tiles left.
    /// </summary>
    public int[] wallData;
    public bool isReconnect;
    public int startDirect;
    public int startPosId;
    public int deleteCount;
}
public class DiceData
{
    public int seat;
    public int diceOne;
    public int diceTwo;
    public int[] mjData;
}
public class FaPaiData
{
    public int localSeat;
    public int pos;
    public List<int> mjData;
    public bool hide = false;
    public Dictionary<int, List<int>> mOtherUserTilesDict;
}
public class MJQiData
{
    public int seat;
    public int[] mjData;
    public bool bMoPai;
    public bool hide = false;
    public float rolateTime = 1.2f;
}
public class MJInHandData
{
    public bool isReconnect;
    public int localSeat;
    public List<int> mjData;
    public bool hide = false;
}
public class WallMJ
{
    public GameObject wallmj;
    /// <summary>
    /// CameraMgrPanel reads wallIndex as 0 to 3: even values offset the near camera on x and odd
    /// values on z, with indexes 2 and 3 on the positive side.
    /// </summary>
    public int wallIndex;
}
public class FaiPaiFXData
{
    public Vector3 posi;
    public bool isLast;
}
