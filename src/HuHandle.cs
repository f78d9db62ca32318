/*
 * Lays out and keeps the tiles shown in one seat's win area: won tiles, flower tiles and maima
 * tiles. Each placement asks CalcHuPos for the slot at the current huNum and then increments
 * huNum, so all three kinds share one running grid under this transform. The Play*Hand methods
 * only copy the next slot into HandGesData.PosLeft without advancing huNum, so a gesture aimed
 * there lands where the next placed tile goes. OnReset despawns both lists and rewinds the counter
 * and origin.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HuHandle : MonoBehaviour
{
    /// <summary>
    /// Number of tiles placed so far. It picks the next slot in CalcHuPos and is zeroed only by
    /// OnReset.
    /// </summary>
    public int huNum;
    /// <summary>
    /// Switches CalcHuPos to the two-column stacked layout. HuPanel sets it for the fourth seat
    /// only.
    /// </summary>
    public bool isShangJia;
    public Vector3 startPosi = new Vector3(0, 0, 0);
    /// <summary>
    /// Won and flower tiles in placement order. The focus and chicken-tag refreshes search this
    /// list.
    /// </summary>
    public List<MJItem> winMjList = new List<MJItem>();

    //麦麻
    public List<MJItem> maiMaList = new List<MJItem>();
    private void Start()
    {

    }

    /// <summary>
    /// 设置表现胡牌手势
    /// </summary>
    /// <param name="data"></param>
    public void PlayHuHand(HandGesData data)
    {
        // Reads the slot without advancing huNum, so the tile that HuPos places afterwards takes
        // this same position.
        data.PosLeft = CalcHuPos();
        ApplicationFacade.Instance.SendNotification("HandAction", data);
    }

    //有一种情况，胡牌时，发送服务器胡牌指令之后，服务器会发一个表现胡牌手势广播
    //当handMJData里面有多于一个座位id的时候（情况同时有多个人胡牌）
    public void HuPos(HandMJData handMJData)
    {
        // The slot is taken before huNum++, so the first tile after a reset goes to slot 0, which
        // is startPosi.
        Vector3 huPos = CalcHuPos();
        huNum++;
        GameObject winMj = Singleton<MJResMgr>.instance.GetMJRes(handMJData.mjV);
        winMj.transform.SetParent(transform);
        winMj.transform.localScale = new Vector3(GameConstDef.MJScale, GameConstDef.MJScale, GameConstDef.MJScale);
        winMj.transform.localEulerAngles = new Vector3(90, 0, 0);
        winMj.transform.localPosition = huPos;
        winMjList.Add(winMj.GetComponent<MJItem>());
        winMj.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);

        //根据胡牌值，显示红中赖子标识
        if (SvrFieldUtility.IsLaiziOrBaoPai(handMJData.mjV))
        {
            winMj.GetComponent<MJItem>().ShowLaiziTag();
        }

        //判断是否需要置灰
        if (handMJData.localSeatList != null)
        {
            for (int i = 0; i < handMJData.localSeatList.Count; i++)
            {
                // Seats are 1-based and sibling indices start at 0. The tile goes translucent
                // through SetToAlphaMat when this seat's parent sibling index differs from the
                // first listed seat minus one.
                if (transform.parent.GetSiblingIndex() != handMJData.localSeatList[0] - 1)
                {
                    Singleton<MJResMgr>.instance.SetToAlphaMat(winMj);
                }
            }
        }

        // Only animated placements send RefreshHuMJ with the tile's transform. Otherwise the tile
        // is left as placed.
        if (handMJData.isAnim)
        {
            ApplicationFacade.Instance.SendNotification("RefreshHuMJ", winMj.transform);
        }
    }

    /// <summary>
    /// 设置表现补花手势
    /// </summary>
    /// <param name="data"></param>
    public void PlayBuFlowersHand(HandGesData data)
    {
        data.PosLeft = CalcHuPos();
        ApplicationFacade.Instance.SendNotification("HandAction", data);
    }

    public void MakeBuFlowerMJ(BuFlowerMjData data)
    {
        for (int i = 0; i < data.mjList.Count; i++)
        {
            Vector3 huPos = CalcHuPos();
            huNum++;
            GameObject winMj = Singleton<MJResMgr>.instance.GetMJRes(data.mjList[i]);
            winMj.transform.SetParent(transform);
            winMj.transform.localScale = new Vector3(GameConstDef.MJScale, GameConstDef.MJScale, GameConstDef.MJScale);
            winMj.transform.localEulerAngles = new Vector3(90, 0, 0);
            winMj.transform.localPosition = huPos;
            winMjList.Add(winMj.GetComponent<MJItem>());
            winMj.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);
            // One DeleteMJCount with 1 is sent per flower tile, so a list of three tiles sends
            // three.
            ApplicationFacade.Instance.SendNotification("DeleteMJCount", 1);
        }
    }

    //-------------------------麦麻逻辑-----------------------------
    public void PlayMaiMaHand(HandGesData data)
    {
        data.PosLeft = CalcHuPos();
        ApplicationFacade.Instance.SendNotification("HandAction", data);
    }

    public void MakeMaiMaMJs(MaiMaData data)
    {
        for (int i = 0; i < data.laiziValues.Count; i++)
        {
            // Maima tiles continue the same grid after any won or flower tiles, because huNum is
            // shared.
            Vector3 huPos = CalcHuPos();
            huNum++;
            var winMj = Singleton<MJResMgr>.instance.GetMJRes(data.laiziValues[i]);
            winMj.transform.SetParent(transform);
            winMj.transform.localScale = new Vector3(GameConstDef.MJScale, GameConstDef.MJScale, GameConstDef.MJScale);
            // -90 on X is the opposite of the 90 used for won tiles, and it is paired with a Down
            // shadow instead of Up.
            winMj.transform.localEulerAngles = new Vector3(-90, 0, 0);
            winMj.transform.localPosition = huPos;
            maiMaList.Add(winMj.GetComponent<MJItem>());
            winMj.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Down);
            ApplicationFacade.Instance.SendNotification("DeleteMJCount", 1);
        }
    }

    public void FanHorseMJs(List<int> mjs)
    {
        // Count mismatches are only logged. The loop walks mjs by index and leaves any extra maima
        // tiles as they are.
        if (maiMaList.Count < mjs.Count)
        {
            Debug.LogError("牌局结束，马牌删除错误：手牌不够");
        }
        else if (maiMaList.Count > mjs.Count)
        {
            Debug.LogWarning("牌局结束，马牌删除错误：手牌多了");
        }

        for (int i = 0; i < mjs.Count; i++)
        {
            MJItem item = maiMaList[i];
            var winMj = Singleton<MJResMgr>.instance.GetMJRes(mjs[i]);
            winMj.transform.SetParent(transform);
            // The new tile copies the old one's scale and position, takes the 90-degree rotation
            // of won tiles, and replaces it at the same list index once the old tile is despawned.
            winMj.transform.localScale = item.transform.localScale;
            winMj.transform.localEulerAngles = new Vector3(90, 0, 0);
            winMj.transform.localPosition = item.transform.localPosition;

            Singleton<MJResMgr>.instance.DespawnMJ(item.transform);
            MJItem mJItem = winMj.GetComponent<MJItem>();
            maiMaList[i] = mJItem;
        }
    }

    /// <summary>
    /// 刷新赖子抖吉字图片
    /// </summary>
    /// <param name="chickenMjs"></param>
    public void RefreshAllChickenMjs(List<int> chickenMjs)
    {
        // A null list returns at once, and an empty list passes through the loops with no effect.
        if (chickenMjs == null)
        {
            return;
        }

        for (int i = 0; i < chickenMjs.Count; i++)
        {
            for (int j = winMjList.Count - 1; j >= 0; j--)
            {
                // Every won tile with a matching value is tagged, skipping null entries and tiles
                // for which IsAleardyHasChicken is true.
                if (winMjList[j] != null && winMjList[j].mjV == chickenMjs[i] && !winMjList[j].IsAleardyHasChicken())
                {
                    winMjList[j].ShowChickTypeTag("Avatar/Effects/Fx_Mj_Zhuoji_003");
                }
            }
        }
    }

    #region 私有方法
    /// <summary>
    /// 测算赢牌位置
    /// </summary>
    /// <returns></returns>
    private Vector3 CalcHuPos()
    {
        Vector3 naeSize = GameConstDef.MjSize;
        float naeSizeZ = naeSize.z;
        float naeSizeX = naeSize.x;
        float naeSizeY = naeSize.y;

        //上家最多2列，其他是5列
        var colum = isShangJia ? huNum % 2 : huNum % 5;
        //上家第五个牌放下一行，其他情况第六个牌放下一行
        var row = isShangJia ? huNum / 4 : huNum / 5;
        // Normal seat: huNum 7 gives column 2, row 1, depth 0. Shangjia seat: huNum 3 gives column
        // 1, row 0, and depth (-3/2)%2 = -1 under C# truncation. Slots 0-3 form a 2x2 block and
        // slots 4-7 repeat it one row up.
        var line = isShangJia ? (-huNum / 2) % 2 : 0;

        Vector3 curPos = new Vector3(colum, row > 0 ? row : 0, line);

        // Grid indices are scaled per axis by MjSize: columns move along x, rows along y and depth
        // along z.
        Vector3 huPos = startPosi + new Vector3(curPos.x * naeSizeX, curPos.y * naeSizeY, curPos.z * naeSizeZ);

        return huPos;
    }

    #endregion

    public void OnReset()
    {
        foreach (var item in winMjList)
        {
            Singleton<MJResMgr>.instance.DespawnMJ(item.transform);
        }
        winMjList.Clear();

        foreach (var item in maiMaList)
        {
            Singleton<MJResMgr>.instance.DespawnMJ(item.transform);
        }
        maiMaList.Clear();

        // With the counter and origin rewound, the next tile starts again at slot 0.
        huNum = 0;
        startPosi = new Vector3(0, 0, 0);
    }

    public void ReFreshFocusState(ReFreshMJState data)
    {
        // Focus saves each matching tile's current material in preMat before switching it. Unfocus
        // restores every tile that holds a preMat, whatever its value, and then clears it.
        if (data.focus)
        {
            foreach (var item in winMjList)
            {
                if (item.mjV == data.mjV)
                {
                    item.preMat = Singleton<MJResMgr>.instance.GetCurMat(item.gameObject);
                    Singleton<MJResMgr>.instance.SetTofocusMat(item.gameObject);
                }
            }
        }
        else
        {
            foreach (var item in winMjList)
            {
                if (item.preMat != null)
                {
                    Singleton<MJResMgr>.instance.SetMat(item.gameObject, item.preMat);
                    item.preMat = null;
                }
            }
        }
        // Completion is signalled on every call, whether or not any tile matched.
        TransMgr.Instance.TransCompleted("ReFreshFocusState");
    }
}
