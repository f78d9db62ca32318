/*
 * Lays out one seat's exposed melds as rows of tile objects taken from MJResMgr, each meld under
 * its own parent GameObject placed further along the negative local x axis. ChiMJ, PengMJ and
 * GangMJ share one layout pattern: build the tiles inside a new parent, then either snap it to its
 * final spot on reconnect or start it at a raised, shifted position, send HandAction and SmokeFX
 * notifications, play a sound and slide it into place after moveWaitTime. lenSum is the running x
 * extent that every new meld reads and advances, so melds must be added in table order. Peng and
 * concealed-kong records in two dictionaries let later calls stack a promoted-kong tile, remove
 * it, or turn a hidden tile back; Reset returns all of this to the empty state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ChiPengGangHandle:MonoBehaviour
{
    #region 定义

    /// <summary>
    /// Origin of the row in the handle's local space; every final meld position and gesture
    /// position is offset by it, and Reset puts it back to zero.
    /// </summary>
    protected Vector3 startPosi = new Vector3(0,0,0);

    /// <summary>
    /// Duration of the DOTween slide from a meld's start position to its final spot.
    /// </summary>
    protected float animTime = 0.25f;
    /// <summary>
    /// Delay before the slide starts, during which the gesture and smoke play; Reset cancels delays
    /// still pending.
    /// </summary>
    protected float moveWaitTime = 0.45f;

    //参数
    protected float lenSum = 0; //一直更新的x轴总长度
    /// <summary>
    /// Only when true do finished moves report a screen ratio through RefreshRightRatio.
    /// </summary>
    public bool isSelf; //是否自己
    /// <summary>
    /// Receives a screen-width ratio and a flag that is true only when the report comes from
    /// GangMJ.
    /// </summary>
    public Action<float,bool> RefreshRightRatio;
    /// <summary>
    /// Gap added after each meld when lenSum advances; a meld whose left edge is -0.1 on an empty
    /// row leaves lenSum at -0.105.
    /// </summary>
    protected virtual float offset
    {
        get { return -0.005f; }
    }

    /// <summary>
    /// Used as the z of a meld's start position, half a tile length, so melds appear raised before
    /// sliding to their final spot.
    /// </summary>
    protected virtual float animYOffset
    {
        get { return GameConstDef.MjSize.z / 2f; }
    }

    /// <summary>
    /// Virtual so subclasses can use another scale and size; all spacing below reads MJSize.x as a
    /// tile's width and MJSize.z as its length when the tile lies sideways.
    /// </summary>
    public virtual float MJScale => GameConstDef.MJScale;

    public virtual Vector3 MJSize => GameConstDef.MjSize;

    //碰牌对象存储(key -- 牌值)
    protected Dictionary<int, BuGangData> pengCoverDic = new Dictionary<int, BuGangData>();
    /// <summary>
    /// Every tile object this handle has taken from MJResMgr, in the order added; ShowUnGangMJ
    /// depends on that order, and Reset returns all of them.
    /// </summary>
    protected List<MJItem> mMjObjectList = new List<MJItem>();
    /// <summary>
    /// One parent per chi, peng or new kong; promoted-kong tiles join an existing parent instead of
    /// adding one.
    /// </summary>
    protected List<GameObject> mParentList = new List<GameObject>();
    //暗杠数据(key -- 牌值)
    protected Dictionary<int, GangMJData> unGangCoverDic = new Dictionary<int, GangMJData>();
    /// <summary>
    /// Must run before the handle is reused, because lenSum and startPosi decide where the next
    /// meld lands.
    /// </summary>
    public void Reset()
    {
        lenSum = 0;
        startPosi = new Vector3(0, 0, 0);

        //清理计时器
        foreach (Timer timer in _timers)
        {
            if (timer != null)
                timer.Cancel();
        }
        _timers.Clear();
        // Tiles go back to MJResMgr before the parents are destroyed, since DestroyImmediate on a
        // parent also destroys any children it still holds.
        foreach (MJItem item in mMjObjectList)
        {
            MJResMgr.instance.DespawnMJ(item.transform);
        }
        mMjObjectList.Clear();
        foreach (GameObject item in mParentList)
        {
            DestroyImmediate(item);
        }
        mParentList.Clear();
        // Cleared so no later GangMJ or ShowUnGangMJ finds a record pointing at a tile from the
        // previous layout.
        pengCoverDic.Clear();
        unGangCoverDic.Clear();
    }

    //动画相关计时器
    private List<Timer> _timers = new List<Timer>();
    /// <summary>
    /// 添加计时器
    /// </summary>
    /// <param name="duration"></param>
    /// <param name="onComplete"></param>
    private void AddTimer(float duration, Action onComplete)
    {
        // Each Timer is kept so Reset can cancel moves still waiting.
        var timer = Timer.Register(duration, () =>
        {
            onComplete();
        });
        _timers.Add(timer);
    }
    #endregion
    private void LogC()
    {
    }

    /// <summary>
    /// 计算指定位置在屏幕宽度中的比例
    /// </summary>
    /// <returns></returns>
    public float GetLeftMjRatio(Vector3 lastPos)
    {
        // With no tiles the result is 1 rather than a measured position.
        if (mMjObjectList.Count == 0)
        {
            return 1;
        }

        Camera cam = Camera.main;
        if (cam != null)
        {
            var script = cam.transform.GetComponent<AdjustCamera>();
            if (script != null)
            {
                float width = script.width;
                // World position to screen pixels, divided by the width held by AdjustCamera;
                // screen x 480 with width 960 gives 0.5. Without a main camera, or without that
                // component on it, the result is -1.
                return cam.WorldToScreenPoint(lastPos).x / width;
            }
        }
        else
        {
            return -1;
        }

        return -1;
    }
    /// <summary>
    /// 计算最左边的牌在屏幕宽度中的比例
    /// </summary>
    /// <returns></returns>
    public float GetLeftMjRatio()
    {
        if (mMjObjectList.Count == 0)
        {
            return 1;
        }

        // Picks the tile with the smallest world z, keeping the first one on ties, then measures
        // its screen position as the overload above does.
        float farLeft = mMjObjectList[0].transform.position.z;
        int farLeftIndex = 0;
        for (int i = 0; i < mMjObjectList.Count; i++)
        {
            if (mMjObjectList[i].transform.position.z < farLeft)
            {
                farLeft = mMjObjectList[i].transform.position.z;
                farLeftIndex = i;
            }
        }

        Camera cam = Camera.main;
        if (cam != null)
        {
            var script = cam.transform.GetComponent<AdjustCamera>();
            if (script != null)
            {
                float width = script.width;
                return cam.WorldToScreenPoint(mMjObjectList[farLeftIndex].transform.position).x / width;
            }
        }
        else
        {
            return -1;
        }

        return -1;
    }

    /// <summary>
    /// 吃牌显示
    /// </summary>
    /// <param name="chiMJData"></param>
    public virtual void ChiMJ(ChiMJData chiMJData)
    {
        // Tiles are built inside the parent from local x 0 leftwards, then the whole parent is
        // placed; the 90 degree turn about x makes the parent's local y point along the handle's
        // z.
        GameObject parent = new GameObject("TouchChiParent");
        mParentList.Add(parent);
        parent.transform.SetParent(transform, false);
        parent.transform.localScale = Vector3.one;
        parent.transform.localEulerAngles = new Vector3(90, 0, 0);
        var width = MJSize.x;
        var height = MJSize.z;
        // Running left edge of the meld inside the parent; it goes negative as tiles are added and
        // hides the class property of the same name, which is read below as this.offset.
        float offset = 0;

        GameObject mjItemObject;
        float mjBeginPosiX = 0;
        float mjEndPosiX = 0;
        for (int iter = 0; iter < chiMJData.mjList.Count; iter++)
        {
            var bWidth = 0f;
            var yOffset = 0f;
            mjItemObject = MJResMgr.instance.GetMJRes(chiMJData.mjList[iter], false);
            mMjObjectList.Add(mjItemObject.GetComponent<MJItem>());
            mjItemObject.transform.SetParent(parent.transform);
            mjItemObject.transform.localScale = new Vector3(MJScale, MJScale, MJScale);


            // The tile at flipIndex lies sideways: turned -90 about z it takes up the tile length
            // instead of its width, and its y drops by half the difference. A flipIndex outside
            // the list leaves every tile upright.
            if (chiMJData.flipIndex == iter)
            {
                mjItemObject.GetComponent<MJItem>().IsFlipIndex = true;
                mjItemObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                bWidth = height;

                yOffset = -(height - width) / 2;
            }
            else
            {
                bWidth = width;
                mjItemObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                yOffset = 0;
            }

            //特别的宽度单独处理
            if (offset == 0)
            {
                // The first tile is centred on x 0, so only half its width is used; each later
                // tile has its right edge on the running edge. With width w and a sideways middle
                // tile of length h, the three tiles sit at 0, -w/2-h/2 and -w-h, and offset ends
                // at -3w/2-h.
                mjItemObject.transform.localPosition = new Vector3(0, -0.02f + yOffset, 0);
                offset -= bWidth / 2;
                mjBeginPosiX = -(bWidth / 2);
            }
            else
            {
                mjItemObject.transform.localPosition = new Vector3(offset - bWidth / 2, -0.02f + yOffset, 0);
                offset -= bWidth;
            }

            //结束牌坐标
            if (iter == chiMJData.mjList.Count - 1)//最后一个牌对象
            {
                // Right edge of the last tile; in the example above, -w/2-h.
                mjEndPosiX = offset + bWidth;
            }
        }

        //临时mjItemObject 移动
        Vector3 endPosi = Vector3.zero;
        {
            // The first meld puts the parent at startPosi; later melds shift by half the first
            // tile's width so that tile's right edge meets the previous meld's left edge, and
            // lenSum takes the same shift.
            if (lenSum == 0)
            {
                endPosi = startPosi + new Vector3(lenSum, 0, 0);
            }
            else
            {
                endPosi = startPosi + new Vector3(lenSum + mjBeginPosiX, 0, 0);
                lenSum += mjBeginPosiX;
            }
            //半径
            float halfChiWidth = mjEndPosiX / 2;
            // The start position sits mjEndPosiX to the side of the final x and is raised by
            // animYOffset in z; the parent slides from there to endPosi.
            mjEndPosiX += lenSum;
            Vector3 temPosi = new Vector3(mjEndPosiX, 0, animYOffset);


            //手势与烟特效
            //吃进来了
            if(!chiMJData.isReconnect)
            {
                HandGesData handGesData = new HandGesData();
                handGesData.ActionType = HandActionType.GangPai;
                handGesData.localSeat = chiMJData.localSeatId;
                // The gesture aims at the meld's middle: lenSum plus half the last tile's
                // right-edge x.
                handGesData.PosLeft = new Vector3(lenSum + halfChiWidth, 0, 0) + startPosi;
                parent.transform.localPosition = temPosi;

                ApplicationFacade.Instance.SendNotification("HandAction", handGesData);

                bool isBoy = chiMJData.isBoy;
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.chi, SoundType.HumanPai, true, isBoy: isBoy);

                //使用自己的计时器执行逻辑
                AddTimer(moveWaitTime, () =>
                {
                    // A destroyed parent compares equal to null in Unity; the ratio is still
                    // reported so the own-hand layout is refreshed.
                    if (parent == null)
                    {
                        if (isSelf)
                        {
                            RefreshRightRatio?.Invoke(GetLeftMjRatio(), false);
                        }
                        return;
                    }

                    parent.transform.DOLocalMove(endPosi, animTime).OnComplete(() =>
                    {
                        if (isSelf)
                        {
                            RefreshRightRatio?.Invoke(GetLeftMjRatio(), false);
                        }
                    });
                });

                
                // xOffset is the meld's left edge along the row: lenSum after the half-width shift
                // plus the local left edge.
                SmokeData data = new SmokeData
                {
                    localSeatId = chiMJData.localSeatId,
                    xOffset = lenSum + offset
                };
                ApplicationFacade.Instance.SendNotification("SmokeFX", data);
            }
            else
            {
                // On reconnect the meld is placed directly, with no gesture, sound, smoke or ratio
                // report.
                parent.transform.localPosition = endPosi;
            }
        }

        // Advances the row past this meld plus the gap; three upright tiles of width w as the
        // first meld leave lenSum at -5w/2 - 0.005.
        lenSum += offset + this.offset;
    }

    /// <summary>
    /// 碰牌显示
    /// </summary>
    /// <param name="pengMJData"></param>
    public virtual void PengMJ(PengMJData pengMJData)
    {
        // Same layout as ChiMJ, with shadow mode Up on every tile and a record of the sideways
        // tile for a later promoted kong.
        GameObject parent = new GameObject("TouchPengParent");
        mParentList.Add(parent);
        parent.transform.SetParent(transform, false);
        parent.transform.localScale = Vector3.one;
        parent.transform.localEulerAngles = new Vector3(90, 0, 0);
        var width = MJSize.x;
        var height = MJSize.z;
        float offset = 0;

        float mjBeginPosiX = 0;
        float mjEndPosiX = 0;
        for (int iter = 0; iter < pengMJData.mjList.Count; iter++)
        {
            GameObject mjItemObject;
            var bWidth = 0f;
            var yOffset = 0f;
            int tmpMJV = pengMJData.mjList[iter];
            mjItemObject = MJResMgr.instance.GetMJRes(tmpMJV, false);
            mMjObjectList.Add(mjItemObject.GetComponent<MJItem>());
            mjItemObject.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);
            mjItemObject.transform.SetParent(parent.transform);
            mjItemObject.transform.localScale = new Vector3(MJScale, MJScale, MJScale);

            //就碰的那张牌
            if (pengMJData.flipIndex == iter)
            {
                // The record keyed by tile value keeps lenSum from before this meld's half-width
                // shift, the sideways tile and flipIndex; GangMJ type 2 reads it to stack a fourth
                // tile, and GrabGangHuDeleteMJ to remove it. A second peng of the same value
                // replaces the earlier record.
                mjItemObject.GetComponent<MJItem>().IsFlipIndex = true;
                mjItemObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                bWidth = height;

                yOffset = -(height - width) / 2;

                //收集碰牌信息，补杠及抢杠胡时使用
                pengCoverDic[tmpMJV] = new BuGangData
                {
                    curLenSum = lenSum,
                    trans = mjItemObject.transform,
                    flipIndex = pengMJData.flipIndex
                };
            }
            else
            {
                bWidth = width;
                mjItemObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                yOffset = 0;
            }

            //特别的宽度单独处理
            if (offset == 0)
            {
                mjItemObject.transform.localPosition = new Vector3(0, -0.02f + yOffset, 0);
                offset -= bWidth / 2;
                mjBeginPosiX = -(bWidth / 2);
            }
            else
            {
                mjItemObject.transform.localPosition = new Vector3(offset - bWidth / 2, -0.02f + yOffset, 0);
                offset -= bWidth;
            }

            //结束牌坐标
            if (iter == pengMJData.mjList.Count - 1)//最后一个牌对象
            {
                mjEndPosiX = offset + bWidth;
            }
        }

        //临时mjItemObject 移动
        Vector3 endPosi = Vector3.zero;
        {
            if (lenSum == 0)
            {
                endPosi = startPosi + new Vector3(lenSum, 0, 0);
            }
            else
            {
                endPosi = startPosi + new Vector3(lenSum + mjBeginPosiX, 0, 0);
                lenSum += mjBeginPosiX;
            }
            //半径
            float halfChiWidth = mjEndPosiX / 2;
            mjEndPosiX += lenSum;
            Vector3 temPosi = new Vector3(mjEndPosiX, 0, animYOffset);


            //手势与烟特效
            if (!pengMJData.isReconnect)
            {
                HandGesData handGesData = new HandGesData();
                handGesData.ActionType = HandActionType.GangPai;
                handGesData.localSeat = pengMJData.localSeatId;
                handGesData.PosLeft = new Vector3(lenSum + halfChiWidth, 0, 0) + startPosi;
                parent.transform.localPosition = temPosi;

                ApplicationFacade.Instance.SendNotification("HandAction", handGesData);

                bool isBoy = pengMJData.isBoy;
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.peng, SoundType.HumanPai, true, isBoy: isBoy);
                AddTimer(moveWaitTime, () =>
                {
                    if (parent == null)
                    {
                        if (isSelf)
                        {
                            RefreshRightRatio?.Invoke(GetLeftMjRatio(), false);
                        }
                        return;
                    }

                    parent.transform.DOLocalMove(endPosi, animTime).OnComplete(() =>
                    {
                        if (isSelf)
                        {
                            RefreshRightRatio?.Invoke(GetLeftMjRatio(), false);
                        }
                    });
                });

                SmokeData data = new SmokeData
                {
                    localSeatId = pengMJData.localSeatId,
                    xOffset = lenSum + offset
                };
                ApplicationFacade.Instance.SendNotification("SmokeFX", data);

            }
            else
            {
                parent.transform.localPosition = endPosi;
            }
        }

        lenSum += offset + this.offset;
    }

    //子类需要隐藏对象，播放指定动作 炸手等
    public void PlayHandCPG(HandGesData data)
    {
        // Aims the gesture at the current end of the row, lenSum offset by startPosi, where the
        // next meld would start.
        data.PosLeft = new Vector3(lenSum, 0, 0) + startPosi;
        ApplicationFacade.Instance.SendNotification("HandAction", data);
    }

    /// <summary>
    /// 杠牌显示
    /// </summary>
    /// <param name="gangMJData"></param>
    public virtual void GangMJ(GangMJData gangMJData)
    {
        // Type 2 stacks one tile on an existing peng and returns without moving lenSum; other
        // types build a new meld like PengMJ, and type 0 is also recorded for ShowUnGangMJ.
        var width = MJSize.x;
        var height = MJSize.z;

        //补杠单独处理
        if (gangMJData.type == 2)
        {
            // The peng is looked up by the first tile value; with no record only an error is
            // logged and nothing is drawn.
            if (pengCoverDic.TryGetValue(gangMJData.mjList[0], out BuGangData obj))
            {
                GameObject buGangMJObject;

                buGangMJObject = MJResMgr.instance.GetMJRes(gangMJData.mjList[0], false);
                mMjObjectList.Add(buGangMJObject.GetComponent<MJItem>());
                buGangMJObject.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);
                obj.buObj = buGangMJObject;
                // The extra tile joins the peng's parent and copies the sideways tile's rotation.
                buGangMJObject.transform.SetParent(obj.trans.parent);
                buGangMJObject.transform.localScale = new Vector3(MJScale, MJScale, MJScale);

                //最后位置高度
                buGangMJObject.transform.localEulerAngles = obj.trans.localEulerAngles;
                Vector3 temPosi = Vector3.zero;
                // Final spot is one tile width above the sideways tile along the parent's local y.
                Vector3 endPosi = obj.trans.localPosition + new Vector3(0, width, 0);
                if (!gangMJData.isReconnect)
                {
                    // The start x is pulled left by an amount that depends on where the sideways
                    // tile sat in the peng; flipIndex 0 and 1 also raise y by the length-width
                    // difference. Any other flipIndex leaves the start at the parent's origin.
                    if (obj.flipIndex == 0)
                    {
                        temPosi = new Vector3(endPosi.x - width * 1.5f - height * 0.5f, endPosi.y + (height - width), 0);
                    }
                    else if (obj.flipIndex == 1)
                    {
                        temPosi = new Vector3(endPosi.x - width * 0.5f - height * 0.5f, endPosi.y + (height - width), 0);
                    }
                    else if (obj.flipIndex == 2)
                    {
                        temPosi = new Vector3(endPosi.x - height * 2, endPosi.y, 0);
                    }
                    buGangMJObject.transform.localPosition = temPosi;
                    //补杠手势
                    HandGesData gesData = new HandGesData();
                    gesData.localSeat = gangMJData.localSeatId;
                    gesData.ActionType = HandActionType.BuGang;
                    // Gesture x is the peng's recorded lenSum plus the start x inside the parent.
                    gesData.PosLeft = new Vector3(obj.curLenSum + temPosi.x, 0, 0) + startPosi;
                    ApplicationFacade.Instance.SendNotification("HandAction", gesData);

                    bool isBoy = gangMJData.isBoy;
                    MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.gang, SoundType.HumanPai, true, isBoy: isBoy);

                    AddTimer(moveWaitTime, () =>
                    {
                        // Skips the slide if the tile was destroyed meanwhile, for example by
                        // GrabGangHuDeleteMJ.
                        if (buGangMJObject == null)
                        {
                            return;
                        }
                        buGangMJObject.transform.DOLocalMove(endPosi, animTime);
                    });

                    SmokeData data = new SmokeData
                    {
                        localSeatId = gangMJData.localSeatId,
                        xOffset = temPosi.x
                    };
                    ApplicationFacade.Instance.SendNotification("SmokeFX", data);

                }
                else
                {
                    buGangMJObject.transform.localPosition = endPosi;
                }
            }else
            {
                Debug.LogError("pengCoverDic not found, mjV = " + gangMJData.mjList[0]);
            }
            return;
        }
        
        //收集暗杠牌信息
        if (gangMJData.type == 0)
        {
            //单独处理显示
            int keyTile = gangMJData.mjList[0];
            
            //存入结构
            unGangCoverDic[keyTile] = gangMJData;
        }

        GameObject parent = new GameObject("TouchGangParent");
        mParentList.Add(parent);
        parent.transform.SetParent(this.transform, false);
        parent.transform.localScale = Vector3.one;
        parent.transform.localEulerAngles = new Vector3(90, 0, 0);
        float offset = 0;
        float mjBeginPosiX = 0;
        float mjEndPosiX = 0;
        for (int iter = 0; iter < gangMJData.mjList.Count; iter++)
        {
            var bWidth = 0f;
            var yOffset = 0f;
            GameObject mjItemObject;
            mjItemObject = MJResMgr.instance.GetMJRes(gangMJData.mjList[iter], false);
            mMjObjectList.Add(mjItemObject.GetComponent<MJItem>());
            mjItemObject.transform.SetParent(parent.transform);
            mjItemObject.transform.localScale = new Vector3(MJScale, MJScale, MJScale);
            //就杠的牌置位
            if (gangMJData.flipIndex == iter)
            {
                // For types 0 and 1 the flip tile always gets shadow Up; a type 1 flip tile lies
                // sideways like a peng, while a type 0 flip tile stays one width wide and is
                // turned 180 about y unless isNeedShowAnGang is set.
                mjItemObject.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);
                mjItemObject.GetComponent<MJItem>().IsFlipIndex = true;
                if (gangMJData.type == 1)
                {
                    mjItemObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    bWidth = height;
                    yOffset = -(height - width) / 2;
                }
                else if (gangMJData.type == 0)
                {
                    float eulerAngle = gangMJData.isNeedShowAnGang ? 0 : 180;  //根据是否显示暗杠动作，调整暗杠的时候朝向
                    mjItemObject.transform.localRotation = Quaternion.Euler(new Vector3(0, eulerAngle, 0));
                    bWidth = width;
                    yOffset = 0;
                }
            }
            else
            {
                // Type 1 keeps the other tiles upright with shadow Up; type 0 turns them 180 about
                // y with shadow Down.
                bWidth = width;
                if (gangMJData.type == 1)
                {
                    mjItemObject.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);
                    mjItemObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                }
                else if (gangMJData.type == 0)
                {
                    mjItemObject.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Down);
                    mjItemObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                }
                yOffset = 0;
            }

            //特别的宽度单独处理
            if (offset == 0)
            {
                mjItemObject.transform.localPosition = new Vector3(0, -0.02f + yOffset, 0);
                offset -= bWidth / 2;
                mjBeginPosiX = -(bWidth / 2);
            }
            else
            {
                mjItemObject.transform.localPosition = new Vector3(offset - bWidth / 2, -0.02f + yOffset, 0);
                offset -= bWidth;
            }

            //结束牌坐标
            if (iter == gangMJData.mjList.Count - 1)//最后一个牌对象
            {
                mjEndPosiX = offset + bWidth;
            }
        }

        //临时mjItemObject 移动
        {
            Vector3 endPosi = Vector3.zero;
            if (lenSum == 0)
            {
                endPosi = startPosi + new Vector3(lenSum, 0, 0);
            }
            else
            {
                endPosi = startPosi + new Vector3(lenSum + mjBeginPosiX, 0, 0);
             
                lenSum += mjBeginPosiX;
            }
            //半径
            float halfChiWidth = mjEndPosiX / 2.0f;
            mjEndPosiX += lenSum;
            Vector3 temPosi = new Vector3(mjEndPosiX, 0, animYOffset);


            //手势与烟特效
            if (!gangMJData.isReconnect)
            {
                HandGesData handGesData = new HandGesData();
                handGesData.localSeat = gangMJData.localSeatId;
                handGesData.ActionType = HandActionType.GangPai;
                handGesData.PosLeft = new Vector3(lenSum + halfChiWidth, 0, 0) + startPosi;
                //杠自己进行相关所需自己杠牌信息计算
                Vector3 lastPos = Vector3.zero;
                if (isSelf)
                {
                    // Left edge of the meld at its final spot, lowered 0.02 like the tiles, turned
                    // into world space through the parent before the parent is moved to temPosi;
                    // the timer reports this point's screen ratio.
                    Vector3 tmpLocalPos = endPosi + new Vector3(offset - mjBeginPosiX, -0.02f, 0);
                    lastPos = parent.transform.TransformPoint(tmpLocalPos);
                }
                parent.transform.localPosition = temPosi;

                ApplicationFacade.Instance.SendNotification("HandAction", handGesData);

                bool isBoy = gangMJData.isBoy;
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.gang, SoundType.HumanPai, true, isBoy: isBoy);

                AddTimer(moveWaitTime, () =>
                {
                    // Unlike chi and peng, the ratio is reported before the slide starts, with
                    // haveRecom true, and from lastPos rather than the lowest-z tile.
                    if (isSelf)
                    {
                        RefreshRightRatio?.Invoke(GetLeftMjRatio(lastPos), true);
                    }

                    if (parent == null)
                        return;
                    parent.transform.DOLocalMove(endPosi, animTime).OnComplete(()=> {
                    });
                });

                SmokeData data = new SmokeData
                {
                    localSeatId = gangMJData.localSeatId,
                    xOffset = lenSum + offset
                };
                ApplicationFacade.Instance.SendNotification("SmokeFX", data);


            }
            else
            {
                parent.transform.localPosition = endPosi;
            }
        }

        lenSum += offset + this.offset;
    }


    public void ShowUnGangMJ()
    {
        // Turns one tile of each recorded concealed kong back to zero rotation. Matches on value
        // are counted over all of mMjObjectList in the order added, and the (flipIndex+1)th match
        // is turned: with flipIndex 2, the third tile of that value. Records are kept, so a repeat
        // call turns the same tile again.
        if (unGangCoverDic.Count <= 0)
            return;
        foreach (var iter in unGangCoverDic)
        {
            int keyTile = iter.Key;
            GangMJData data = iter.Value;
            int findCount = 0;
            for (int k = 0; k < mMjObjectList.Count; k++)
            {
                if (keyTile == mMjObjectList[k].mjV)
                {
                    findCount++;
                    if (findCount == data.flipIndex + 1)
                    {
                        mMjObjectList[k].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 抢杠胡删除牌但是依然显示被杠的牌，防止销毁后转胡少牌
    /// </summary>
    /// <param name="mjValue"></param>
    public void GrabGangHuDeleteMJ(int mjValue)
    {
        //寻找数据缓存中对象
        int key = mjValue;
        // Only the promoted tile goes; the peng's own tiles and its record stay. Once destroyed,
        // buObj compares equal to null in Unity, so a second call for the same value takes the
        // error branch.
        if (pengCoverDic.TryGetValue(key, out BuGangData obj))
        {
            if(obj.buObj != null)
            {
                //删除补杠的牌
                mMjObjectList.Remove(obj.buObj.transform.GetComponent<MJItem>());
                DestroyImmediate(obj.buObj);
            }else
            {
                Debug.LogError("要删除补杠的牌不存在" + mjValue);
            }
        }
        else
        {
            Debug.LogError("删除补杠牌参数错误：" + mjValue);
        }  
    }

    //高亮仍出去的牌
    public void ReFreshFocusState(ReFreshMJState data)
    {
        // Focus saves each matching tile's current material in preMat before switching to the
        // focus material; unfocus restores and clears preMat on every tile that has one, whatever
        // its value.
        if (data.focus)
        {
            foreach (var iter in mMjObjectList)
            {
                //高亮
                if (iter.mjV == data.mjV)
                {
                    iter.preMat = MJResMgr.instance.GetCurMat(iter.gameObject);
                    MJResMgr.instance.SetTofocusMat(iter.gameObject);
                }
            }
        }
        else
        {
            foreach (var iter in mMjObjectList)
            {
                //还原
                if (iter.preMat != null)
                {
                    MJResMgr.instance.SetMat(iter.gameObject, iter.preMat);
                    iter.preMat = null;
                }
            }


        }
    }

    public void RefreshChickenTile(ChickenAnimData data)
    {
        // Only the first chicken tile value is used, and only when this handle holds tiles.
        if (mMjObjectList.Count > 0 && data.chickenTiles != null && data.chickenTiles.Count > 0)
        {
            int findTile = data.chickenTiles[0];
            if(data.chickType == GyChickenType.JI_ZERENJI)
            {
                _refreshChickenTile(findTile, (int)data.chickType);
            }else if(data.chickType == GyChickenType.JI_CHONGFENGJI)
            {
                // The JI_CHONGFENGJI tag is placed only when exactly four tiles of that value are
                // in this handle's melds; chicken types other than these two do nothing here.
                int count = 0;
                for (int j = 0; j < mMjObjectList.Count; j++)
                {
                    if (mMjObjectList[j].mjV == findTile)
                    {
                        count++;
                    }
                }
                //找到该牌，设置标记
                //精品杠需要是4个同一个牌
                if (count == 4)
                {
                    _refreshChickenTile(findTile, (int)data.chickType);
                }
            }
        }
    }

    private void _refreshChickenTile(int findTile, int chickType)
    {
        // Tags at most one tile: the first flip tile of that value if there is one, otherwise the
        // first tile of that value.
        bool iter = false;
        for (int j = 0; j < mMjObjectList.Count; j++)
        {
            if (mMjObjectList[j].mjV == findTile && mMjObjectList[j].IsFlipIndex)
            {
                iter = true;
                //判断翻牌
                SetMjItemTag(chickType, mMjObjectList[j]);
                break;
            }
        }
        if (!iter)
        {
            for (int j = 0; j < mMjObjectList.Count; j++)
            {
                if (mMjObjectList[j].mjV == findTile)
                {
                    SetMjItemTag(chickType, mMjObjectList[j]);
                    break;
                }
            }
        }
    }

    private void SetMjItemTag(int chickType, MJItem mj)
    {
        // The integer chicken type picks one of two effect paths; any other value shows no tag.
        if (chickType == 1)
        {
            mj.ShowChickTypeTag("Avatar/Effects/Fx_Mj_Zhuoji_001");
        }
        else if (chickType == 2)
        {
            mj.ShowChickTypeTag("Avatar/Effects/Fx_Mj_Zhuoji_002");
        }
    }

    public void RefreshAllChickenMjs(List<int> chickenMjs)
    {
        if (chickenMjs == null)
            return;
        // Every tile whose value is in the list gets the third effect unless it already shows a
        // chicken tag; null slots in mMjObjectList are skipped, and a value listed twice adds no
        // second tag.
        for (int i = 0; i < chickenMjs.Count; i++)
        {
            for (int j = mMjObjectList.Count - 1; j >= 0; j--)
            {
                if (mMjObjectList[j] != null && mMjObjectList[j].mjV == chickenMjs[i])
                {
                    if (!mMjObjectList[j].IsAleardyHasChicken())
                    {
                        mMjObjectList[j].ShowChickTypeTag("Avatar/Effects/Fx_Mj_Zhuoji_003");
                    }
                }
            }
        }
    }
}

/// <summary>
/// Record of a peng's sideways tile held in pengCoverDic: curLenSum is lenSum when the peng was
/// laid out, trans the sideways tile, flipIndex its place in the meld, and buObj the promoted-kong
/// tile once GangMJ adds it.
/// </summary>
public class BuGangData
{
    public float curLenSum;
    public Transform trans;
    public int flipIndex;
    public GameObject buObj;
}
