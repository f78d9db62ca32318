/*
 * Builds and drives the end-of-round big-win result screen. OnCreate loads the End_Dahu module and
 * wires four buttons to public Action fields, which the mediator registered in RegisterMediator
 * can fill in. RefreshUI or RefreshFanUI fills in the tile count, the pattern, the score and the
 * scrolling detail list. Refresh3DTiles then loads a win camera, the player's avatar and a
 * tile-layout effect into a fresh 3D root, placing each melded and hand tile into numbered slots.
 * The share helpers swap the buttons for a QR image, and BeforeDispose releases the avatar, the 3D
 * root and the light rotation that OnShow set.
 */
using DG.Tweening;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
public class UIFenXiang : BaseUI
{
    public const string Name = "UIFenXiang";

    private LGui.LGuiRootMgr mgr;
    private LGui.LGuiBase vContent;
    private LGui.LGuiBase btn_xiangqing;
    private LGui.LGuiBase btn_back;
    private LGuiImageNum Score_Me_Tx;
    private LGuiImageNum Score_Me_Tx2;
    private LGui.LGuiText des;
    private LGuiImageNum shareTxt;
    private LGui.LGuiBase share;
    private LGui.LGuiBase Next_End;
    private LGui.LGuiImage shareQRPic;//分享

    private LGuiImageNum huTime;

    /// <summary>
    /// The button handlers only forward to these Actions, so a click does nothing in this class
    /// while its field is unset.
    /// </summary>
    public System.Action OnXiangQingBtnClickCall;
    public System.Action OnBtnBackClickCall;
    public System.Action OnBtnNextClickCall;
    public System.Action OnBtnShareClickCall;
    public System.Action OnDestroyCallBack;
    public System.Action OnShowCallBack;

    /// <summary>
    /// Root of the 3D win scene; each camera load in Refresh3DTiles replaces it, and BeforeDispose
    /// destroys it.
    /// </summary>
    GameObject panel3D;

    /// <summary>
    /// Created anew in each camera load callback and disposed in BeforeDispose.
    /// </summary>
    AvatarManager avatarManager;
    #region 生命周期 
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // Every control below is looked up by node name in the End_Dahu module, so renaming a node
        // there breaks the matching Get.
        StopEvent();
        mgr = LGui.LGuiGlobal.Mgr.CreateModule(Root, "End_Dahu", sortingLayerName: SortingLayerName);
        vContent = mgr.Get("VContent");
        des = mgr.Get("Text1") as LGui.LGuiText;

        huTime = mgr.Get("HuTime") as LGuiImageNum;
        btn_back = mgr.Get("btn_back");
        Score_Me_Tx = mgr.Get("Score_Me_Tx") as LGuiImageNum;
        Score_Me_Tx2 = mgr.Get("Score_Me_Tx2") as LGuiImageNum;
        share = mgr.Get("Back_End");
        shareTxt = mgr.Get("Tx_Back") as LGuiImageNum;
        Next_End = mgr.Get("Next_End");
        btn_xiangqing = mgr.Get("btn_xiangqing");
        btn_xiangqing.AddOnClick(OnXiangQingBtnClick, btnAnimType: BtnAnimType.Scale1114, clickType: LGui.ClickType.Open, soundName: SoundName.clickInterface);

        shareQRPic = mgr.Get("shareQRPic") as LGui.LGuiImage;
        // The QR image stays hidden until HideBtnOnSharePic shows it.
        shareQRPic.gameObject.SetActive(false);
        btn_back.AddOnClick(OnBackBtnClick, btnAnimType: BtnAnimType.Scale1114, clickType: LGui.ClickType.Open, soundName: SoundName.clickInterface);
        Next_End.AddOnClick(OnNextBtnClick, btnAnimType: BtnAnimType.Scale1114, clickType: LGui.ClickType.Open, soundName: SoundName.clickInterface);

        share.gameObject.SetActive(true);
        share.AddOnClick(OnShareBtnClick, btnAnimType: BtnAnimType.Scale1114, clickType: LGui.ClickType.Open, soundName: SoundName.clickInterface);



    }

    public override void OnShow()
    {
        base.OnShow();
        OnShowCallBack?.Invoke();
        // Turns the scene light to 145 degrees about Y while this screen is shown; OnHide and
        // BeforeDispose both set it back to zero.
        Singleton<LightManager>.instance.ChangeEulerAngle(new Vector3(0, 145, 0));
    }
    public override void OnHide()
    {
        base.OnHide();
        Singleton<LightManager>.instance.ChangeEulerAngle(Vector3.zero);
    }
    public override int TypeZ()
    {
        /* 大厅的最上层 */
        return 8000;
    }
    public void ShowHandPoint()
    {
        // Points the guide hand at the next-round button in this screen's sorting layer.
        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(Next_End, SortingLayerName, UIHandManager.HandPriority.Center, 804);

    }

    #endregion

    #region InitUI

    protected override void InitDataAndSetComponentState()
    {

    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIFengXiangMediator(UIFengXiangMediator.NAME, this));
    }

    #endregion

    #region Method

    public void FinishShareRefresh()
    {
        // Hides the qipao node and changes the share button's label once sharing has finished.
        mgr.Get("qipao").gameObject.SetActive(false);
        shareTxt.Text = "炫耀";
    }

    public void RefreshFanUI(ResultInfo resultInfos, PlayerData playerData, LiuShuiData liuShuiData)
    {
        // Shows how many entries resultInfos.tile holds. Only the first pattern name is displayed,
        // and when patternInfo is empty the earlier pattern text is left as it was.
        huTime.Text = resultInfos.tile.Count.ToString();
        if (resultInfos.patternInfo.Count > 0)
        {
            (mgr.Get("DahuimageText") as LGuiImageNum).Text = resultInfos.patternInfo[0];
        }

        Refresh3DTiles(resultInfos.maxBeishuTilesData, playerData);

        // Passes false, so the detail rows use the 2v2 layout built by Create2v2LiuShuiItem.
        RefreshHuDetail(liuShuiData, false);

        // Zero or a gain goes to Score_Me_Tx with a '+' prefix, e.g. 25 shows '+25'. A loss goes
        // to Score_Me_Tx2, where ToString already supplies the minus, e.g. -30 shows '-30'. Only
        // one of the two fields is left active.
        if (resultInfos.total2v2DeltaCoin >= 0)
        {
            Score_Me_Tx.Text = "+" + resultInfos.total2v2DeltaCoin.ToString();
            Score_Me_Tx.gameObject.SetActive(true);
            Score_Me_Tx2.gameObject.SetActive(false);
        }
        else
        {
            Score_Me_Tx2.Text = resultInfos.total2v2DeltaCoin.ToString();
            Score_Me_Tx2.gameObject.SetActive(true);
            Score_Me_Tx.gameObject.SetActive(false);
        }
    }


    /*设置UI刷新方法*/
    public void RefreshUI(ResultInfo resultInfos, PlayerData playerData, LiuShuiData liuShuiData)
    {
        huTime.Text = resultInfos.tile.Count.ToString();
        if (resultInfos.patternInfo.Count > 0)
        {
            (mgr.Get("DahuimageText") as LGuiImageNum).Text = resultInfos.patternInfo[0];
        }

        Refresh3DTiles(resultInfos.maxBeishuTilesData, playerData);

        // This path always writes '+' before totalScore and hides the second field.
        Score_Me_Tx.Text = "+" + resultInfos.totalScore.ToString();
        Score_Me_Tx2.gameObject.SetActive(false);


        // Uses the default is2v2Type of true, which picks the normal four-field detail rows.
        RefreshHuDetail(liuShuiData);
    }

    //回调函数

    // 返回【再有一把】
    void OnBackBtnClick(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Each click handler ignores its three LGui arguments and only raises its public Action.
        OnBtnBackClickCall?.Invoke();

    }

    void OnXiangQingBtnClick(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnXiangQingBtnClickCall?.Invoke();
    }

    void OnShareBtnClick(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnShareClickCall?.Invoke();
    }
    void OnNextBtnClick(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnNextClickCall?.Invoke();
    }
    /// <summary>
    /// One tile to place in the win layout. pai is the tile value passed to MJResMgr, and index is
    /// the 1-based MJ slot number under MJgroup. posi is 0 for a tile sitting in its slot, or 1 for
    /// a tile offset by one tile height within a shared slot.
    /// </summary>
    public class BaiPaiData
    {
        //牌
        public int pai;
        //index
        public int index;
        //posi
        public int posi;
    }

    /// <summary>
    /// Turns the best-scoring hand into a list of slot placements: gangs first, then pengs, chis
    /// and the concealed hand, with the winning tile last. It then asynchronously loads the camera
    /// and the tile effect to show them. It changes maxBeishuTilesData.tiles in place when it adds
    /// the winning tile, and it reads the last winTiles entry and the first playerData.avatar entry
    /// without a count check.
    /// </summary>
    void Refresh3DTiles(MaxBeishuTilesData maxBeishuTilesData, PlayerData playerData)
    {
        // Null data returns before anything is destroyed, so any earlier 3D scene stays in place.
        if (maxBeishuTilesData == null)
        {
            return;
        }

        //如果手牌数量不够 那么就需要加上胡的那张牌

        if (maxBeishuTilesData.tiles.Count + maxBeishuTilesData.peng.Count * 3 + maxBeishuTilesData.chi.Count * 3 + maxBeishuTilesData.gang.Count * 3 < 14)
        {
            // Every meld counts as three tiles here, even a four-tile gang. E.g. 10 hand tiles and
            // one peng give 13, which is below 14, so the last winning tile is added to the hand
            // list and the list is re-sorted before slots are assigned.
            int winTile = maxBeishuTilesData.winTiles[maxBeishuTilesData.winTiles.Count - 1];
            maxBeishuTilesData.tiles.Add(winTile);
            maxBeishuTilesData.tiles.Sort();
        }



        //手牌数量
        int shouBiCount = maxBeishuTilesData.tiles.Count;
        //碰的数量
        int pengCount = maxBeishuTilesData.peng.Count;
        //吃的数量
        int chiCount = maxBeishuTilesData.chi.Count;
        //杠的数量
        int gangCount = maxBeishuTilesData.gang.Count;


        List<BaiPaiData> baiPaiDatas = new List<BaiPaiData>();


        // Slot numbers start at 1 and run on through all groups in order, so the effect needs an
        // MJ node for every index produced here.
        int index = 1;
        //暗杠4张， 明杠3张
        for (int i = 0; i < gangCount; i++)
        {
            GangData gang = maxBeishuTilesData.gang[i];

            //有几张牌
            for (int j = 0; j < gang.pattern.Count; j++)
            {
                // Traced from slot 1, a four-tile gang fills slots 1, 2, 2 and 3: the second and
                // third tiles share slot 2, with the third given posi 1, so the gang takes three
                // slots. A three-tile gang fills slots 1, 2 and 2, which is two slots.
                BaiPaiData baiPaiData = new BaiPaiData();
                baiPaiData.pai = gang.pattern[j];
                baiPaiData.index = index;
                //0表示 立 1表示 卧
                if (j == 2)
                {
                    baiPaiData.posi = 1;
                }
                else
                {
                    baiPaiData.posi = 0;
                }

                //对索引做处理
                if (j != 1)
                {
                    index++;
                }


                baiPaiDatas.Add(baiPaiData);
            }

        }

        // Peng and chi tiles each take their own slot, one after another, continuing from where
        // the gangs stopped.
        for (int i = 0; i < pengCount; i++)
        {
            PengData peng = maxBeishuTilesData.peng[i];

            for (int j = 0; j < peng.pengTiles.Count; j++)
            {
                BaiPaiData baiPaiData = new BaiPaiData();
                baiPaiData.pai = peng.pengTiles[j];
                baiPaiData.index = index++;
                //0表示 立 1表示 卧
                baiPaiData.posi = 0;

                baiPaiDatas.Add(baiPaiData);
            }

        }

        for (int i = 0; i < chiCount; i++)
        {
            ChiData chi = maxBeishuTilesData.chi[i];

            for (int j = 0; j < chi.chiTiles.Count; j++)
            {
                BaiPaiData baiPaiData = new BaiPaiData();
                baiPaiData.pai = chi.chiTiles[j];
                baiPaiData.index = index++;
                //0表示 立 1表示 卧
                baiPaiData.posi = 0;

                baiPaiDatas.Add(baiPaiData);
            }

        }

        //处理手牌
        int winTileIndex = 0;

        bool hasWinTile = false;
        for (int i = 0; i < shouBiCount; i++)
        {
            //获取进判断最后一个是不是
            if (!hasWinTile && maxBeishuTilesData.winTiles[maxBeishuTilesData.winTiles.Count - 1] == maxBeishuTilesData.tiles[i])
            {
                // Only the first hand tile equal to the last winning tile is held back, and any
                // duplicates of it are placed normally. The held tile is appended after the loop,
                // so it gets the highest slot.
                hasWinTile = true;
                winTileIndex = i;
            }
            else
            {
                BaiPaiData baiPaiData = new BaiPaiData();
                baiPaiData.pai = maxBeishuTilesData.tiles[i];
                baiPaiData.index = index++;
                //0表示 立 1表示 卧
                baiPaiData.posi = 0;

                baiPaiDatas.Add(baiPaiData);
            }



        }

        // If no hand tile matched, no extra placement is added.
        if (hasWinTile)
        {
            BaiPaiData baiPaiData = new BaiPaiData();
            baiPaiData.pai = maxBeishuTilesData.tiles[winTileIndex];
            baiPaiData.index = index++;
            //0表示 立 1表示 卧
            baiPaiData.posi = 0;

            baiPaiDatas.Add(baiPaiData);

        }


        //播放胡动画
        FXManager.LoadFXNotFromPool("Avatar/Camera_anim/Camera_Win", (cameraName, camera) =>
        {
            // Runs once the camera prefab has loaded. Any 3D root from an earlier refresh is
            // destroyed first, together with the camera, avatar and tiles under it.
            if (panel3D != null)
            {
                GameObject.DestroyImmediate(panel3D);
            }

            panel3D = new GameObject("DaHuPanel3D");

            GameObject tempCamera = camera as GameObject;
            // The copy is parented under panel3D after the avatar is set up, so destroying panel3D
            // removes it too.
            GameObject cameraObj = GameObject.Instantiate(tempCamera);


            List<BagDetail> datas = playerData.avatar;
            avatarManager = new AvatarManager();
            // Shows the first avatar item in playerData.avatar playing its win animation under
            // panel3D, with camera layer 11.
            avatarManager.InitAndShowAvatarPrefab(datas[0].itemKindId, new AavatarBasicInfo()
            {
                camereLayer = 11
            },
            new ShowAavatarInfo
            {
                parentNode = panel3D.transform,
                avatarAnimType = AvatarAnimType.NULL,
                sortLayerName = "End",
                fxOder = 801,
                animState = AnimState.Win
            });


            cameraObj.transform.SetParent(panel3D.transform, false);



            // Nested in the camera callback because the tile effect is attached under the camera's
            // Camera002/Camera child, which must exist in that prefab.
            FXManager.LoadFXNotFromPool("Avatar/Effects/Fx_Dahu_Paixing", (fxName, obj) =>
            {
                GameObject paixing = GameObject.Instantiate(obj as GameObject);
                paixing.layer = 11;
                paixing.transform.SetParent(cameraObj.transform.Find("Camera002/Camera"), false);

                foreach (BaiPaiData item in baiPaiDatas)
                {
                    // Pads the slot number to two digits, e.g. slot 7 looks up MJ07 and slot 12
                    // looks up MJ12.
                    string indexStr = item.index <= 9 ? "0" + item.index : item.index.ToString();
                    Transform parent = paixing.transform.Find("Paixing/MJgroup/MJ" + indexStr);

                    GameObject go = Singleton<MJResMgr>.instance.GetMJRes(item.pai);

                    go.transform.SetParent(parent);

                    // posi 1 offsets the tile by minus one tile height (GameConstDef.MjOldSize.y)
                    // on local z, against the other tile in that slot; posi 0 leaves it at the
                    // slot origin.
                    go.transform.localPosition = new Vector3(0, 0, -item.posi * GameConstDef.MjOldSize.y);
                    go.transform.localScale = Vector3.one;
                    go.transform.localEulerAngles = Vector3.zero;

                }
                // Puts every object under the effect, including the tiles just parented, on layer
                // 11, the same layer given to the avatar camera.
                foreach (Transform item in paixing.GetComponentsInChildren<Transform>())
                {
                    item.gameObject.layer = 11;
                }

            });
        });

    }

    /// <summary>
    /// 设置胡牌明细
    /// </summary>
    /// <param name="liuShuiData"></param>
    public void RefreshHuDetail(LiuShuiData liuShuiData, bool is2v2Type = true)
    {

        //摧毁之前详细信息
        vContent.DestroyChildren();
        // Children are cleared before the null and empty checks, so null or an empty list leaves
        // the detail list blank.
        if (liuShuiData == null || liuShuiData.detailDes == null)
        {
            return;
        }
        int count = liuShuiData.detailDes.Count;
        if (count == 0)
        {
            return;
        }
        LGui.LGuiScrollView rect = mgr.Get("VarVScrollView") as LGui.LGuiScrollView;
        // Rows are sized at 40 units each, e.g. 5 rows make VContent 200 high while keeping its
        // width.
        float eachHeight = 40;

        var rect2 = mgr.Get("VContent");


        rect2.CachedRectTransform.sizeDelta = new Vector2(rect2.CachedRectTransform.sizeDelta.x, eachHeight * count);
        // The scroll view is set up for count items before the rows are added through AddVarItem.
        rect.ScrollVarInit(false, count);
        for (int i = 0; i < count; i++)
        {
            //刷新限定页签中的信息
            DetailDes detailDes = liuShuiData.detailDes[i];
            // true selects the normal four-field row and false selects the 2v2 row, so RefreshUI
            // gets normal rows and RefreshFanUI gets 2v2 rows.
            if (is2v2Type)
            {
                CreateNoramlLiuShuiItem(detailDes, rect);
            }
            else
            {
                Create2v2LiuShuiItem(detailDes, rect);
            }
        }
    }

    /// <summary>
    /// 正常流水item
    /// </summary>
    /// <param name="detailDes"></param>
    /// <param name="scrollView"></param>
    void CreateNoramlLiuShuiItem(DetailDes detailDes, LGui.LGuiScrollView scrollView)
    {
        // Each row is a new M_Score_Me module under vContent, which the next RefreshHuDetail
        // clears. Positive scores get a '+', zero shows '0', and negative scores keep their own
        // minus.
        var m_Score_Me = LGui.LGuiGlobal.Mgr.CreateModule(vContent, "M_Score_Me", sortingLayerName: SortingLayerName);
        m_Score_Me.Get("Tx_Score1").GetComponent<LGui.LGuiText>().Text = detailDes.des;
        m_Score_Me.Get("Tx_Score2").GetComponent<LGui.LGuiText>().Text = detailDes.times;
        int score = detailDes.score;
        m_Score_Me.Get("Tx_Score3").GetComponent<LGui.LGuiText>().Text = score > 0 ? "+" + score : score.ToString();
        m_Score_Me.Get("Tx_Score4").GetComponent<LGui.LGuiText>().Text = detailDes.direction;
        var liushui = m_Score_Me.Get("M_Score_Me");
        scrollView.AddVarItem(liushui, liushui.SizeDelta);
    }


    void Create2v2LiuShuiItem(DetailDes detailDes, LGui.LGuiScrollView scrollView)
    {
        // 2v2 rows put the signed score in the second field and hide the third field and the coin
        // icon.
        var m_Score_Me = LGui.LGuiGlobal.Mgr.CreateModule(vContent, "M_Score_Me", sortingLayerName: SortingLayerName);
        m_Score_Me.Get("Tx_Score1").GetComponent<LGui.LGuiText>().Text = detailDes.des;
        int score = detailDes.score;
        m_Score_Me.Get("Tx_Score2").GetComponent<LGui.LGuiText>().Text = score > 0 ? "+" + score : score.ToString();
        m_Score_Me.Get("Tx_Score3").gameObject.SetActive(false);
        m_Score_Me.Get("icon_jinbi").gameObject.SetActive(false);
        m_Score_Me.Get("Tx_Score4").GetComponent<LGui.LGuiText>().Text = detailDes.direction;
        var liushui = m_Score_Me.Get("M_Score_Me");
        scrollView.AddVarItem(liushui, liushui.SizeDelta);
    }

    public void HideBtnOnSharePic()
    {
        // Shows the QR image and starts loading its texture from sharePicUrl, setting it whenever
        // the load callback runs. The share and next buttons are hidden at once, while the back
        // and detail buttons stay visible.
        shareQRPic.gameObject.SetActive(true);
        Singleton<PicLoadManager>.instance.LoadTextureByUrl(GameConstDataMgr.sharePicUrl, (texture) =>
       {
           shareQRPic.Texture = texture;
       });


        share.gameObject.SetActive(false);
        Next_End.gameObject.SetActive(false);
    }


    public void ReshowBtnOnSharePic()
    {
        // Reverses HideBtnOnSharePic; the loaded texture stays on the hidden image.
        shareQRPic.gameObject.SetActive(false);
        share.gameObject.SetActive(true);
        Next_End.gameObject.SetActive(true);
    }

    public override void BeforeDispose()
    {
        // The destroy callback fires before the avatar and the 3D root are released.
        OnDestroyCallBack?.Invoke();

        if (avatarManager != null)
        {
            avatarManager.Dispose();
        }
        avatarManager = null;

        // Removes the camera, avatar node and tiles parented under panel3D, then resets the light
        // that OnShow turned.
        GameObject.DestroyImmediate(panel3D);

        Singleton<LightManager>.instance.ChangeEulerAngle(Vector3.zero);
        base.BeforeDispose();
    }
    #endregion 
}
