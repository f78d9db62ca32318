/*
 * Shows the choice panel for gang or chi on the table. InitGangData or InitChiData fills the tile
 * images for each option and records the active mode in chooseType. The option buttons then send
 * the chosen option. Cancel sends Send_guo and hides the panel for the current mode. Picking an
 * option hides the panel, checks the index against the stored options and sends Send_gang or
 * Send_chi; for gang it also raises OptionComplete for local seat 1 after 0.2 seconds. OnReset
 * clears the gang list and hides the panel.
 */
using System.Collections.Generic;
using LGui;
using UnityEngine;

/// <summary>
/// 桌子上显示杠面板
/// </summary>
public class UIGangChoosePanel : ModuleUI
{
    #region 成员

    public const string UIGangChooseMediatorName = "UIGangChooseMediatorName";

    /// <summary>
    /// 麻将显示数组，打的牌和听牌一样需要按照一定顺序
    /// </summary>
    public int[] mjArray = { 2, 0, 1, 3 };//0万 1索 2筒 3字牌 

    public LGuiRootMgr gameUIPanelMgr;

    public List<SendTileGangData> gangData;
    public OptionChiData chiData;

    public Transform gangParent;

    public Transform chiParent;

    /// <summary>
    /// Set to 0 by InitGangData and to 1 by InitChiData. Before either runs it is 0, so the buttons
    /// act in gang mode.
    /// </summary>
    private int chooseType;//0 杠，1 吃

    #endregion

    #region 创建销毁回调

    /// <summary>
    /// 这个模块创建时 你可以做一些初始化的动作
    /// </summary>
    /// <param name="arg"></param>
    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;

        gameUIPanelMgr.Get("btn_Cancel").AddOnClick(OnBtnCancel);
        // Gang and chi buttons share OnBtnMahjong with the same indices 0 to 2; chooseType decides
        // which option list the index selects.
        gameUIPanelMgr.Get("Mahjon_1").AddOnClick(OnBtnMahjong, 0);
        gameUIPanelMgr.Get("Mahjon_2").AddOnClick(OnBtnMahjong, 1);
        gameUIPanelMgr.Get("Mahjon_3").AddOnClick(OnBtnMahjong, 2);

        gameUIPanelMgr.Get("chiMahjon_1").AddOnClick(OnBtnMahjong, 0);
        gameUIPanelMgr.Get("chiMahjon_2").AddOnClick(OnBtnMahjong, 1);
        gameUIPanelMgr.Get("chiMahjon_3").AddOnClick(OnBtnMahjong, 2);
        gangParent = gameUIPanelMgr.Get("Gang_Mahjong").transform;
        chiParent = gameUIPanelMgr.Get("Chi_Mahjong").transform;
        // myGameObj is the root that Show toggles, and the panel starts hidden.
        myGameObj = gameUIPanelMgr.Get("M_Playing_Gang").gameObject;
        Show(false);
    }

    protected override void InitPanel()
    {

    }

    protected override void InitDataAndSetComponentState()
    {

    }

    /// <summary>
    /// 取消
    /// </summary>
    public void OnBtnCancel(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        // Send_guo goes out first, with no body, whatever the active mode.
        ApplicationFacade.Instance.SendNotification(nameof(NotificationConst.Send_guo), null);
        if(chooseType == 0)
        {
            ApplicationFacade.Instance.SendNotification(nameof(NotificationConst.HideGangChoose));
        }
        else
        {
            ApplicationFacade.Instance.SendNotification(nameof(NotificationConst.HideChiChoose));
        }
    }

    /// <summary>
    /// 选择杠
    /// </summary>
    public void OnBtnMahjong(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        int _index = (int)Arguments;
        if (chooseType == 0)
        {
            ApplicationFacade.Instance.SendNotification(nameof(NotificationConst.HideGangChoose));
            // The index must address an existing option: with two gang options, indices 0 and 1
            // pass and index 2 throws.
            if (gangData.Count <= 0 || (gangData.Count - 1) < _index)
            {
                throw new System.Exception("OnBtnMahjong fail !!");
            }
            ApplicationFacade.Instance.SendNotification(nameof(NotificationConst.Send_gang), gangData[_index]);
            OptionAnimateData optionAnimateData = new OptionAnimateData();
            optionAnimateData.optionType = "gang";
            optionAnimateData.localSeatId = 1;
            // OptionComplete for seat 1 is sent 0.2 seconds later through a registered timer, not
            // at once.
            AddTimer(Timer.Register(0.2f, () =>
            {
                ApplicationFacade.Instance.SendNotification(nameof(NotificationConst.OptionComplete), optionAnimateData);
            }));
        }
        else
        {
            ApplicationFacade.Instance.SendNotification(nameof(NotificationConst.HideChiChoose));
            if (chiData.mjInValue.Count <= 0 || (chiData.mjInValue.Count - 1) < _index)
            {
                throw new System.Exception("OnBtnMahjong chi fail !!");
            }
            // The chosen tile group is written into the stored chiData, and that same object is
            // sent as the Send_chi body.
            chiData.mjOutValue = chiData.mjInValue[_index];
            ApplicationFacade.Instance.SendNotification(nameof(NotificationConst.Send_chi), chiData);
            OptionAnimateData optionAnimateData = new OptionAnimateData();
            optionAnimateData.optionType = "chi";
            optionAnimateData.localSeatId = 1;
        }
    }

    /// <summary>
    /// 杠牌
    /// </summary>
    /// <param name="sendTileGangDatas"></param>
    public void InitGangData(List<SendTileGangData> sendTileGangDatas)
    {
        gangParent.gameObject.SetActive(true);
        chiParent.gameObject.SetActive(false);
        chooseType = 0;
        gangData = sendTileGangDatas;
        // All slots are hidden first, so slots left over from an earlier, longer list stay hidden.
        for(int a = 0; a < gangParent.childCount; a++)
        {
            gangParent.GetChild(a).gameObject.SetActive(false);
        }
        for (int j = 0; j < sendTileGangDatas.Count; j++)
        {
            string _mjValueStr = "Rule" + sendTileGangDatas[j].tile;
            Transform _mjValue = null;
            // This loop only picks child j: option j uses slot j, and options beyond the number of
            // slots get no slot and are not shown.
            for(int a = 0; a < gangParent.childCount; a++)
            {
                if(j == a)
                {
                    _mjValue = gangParent.GetChild(a);
                    _mjValue.gameObject.SetActive(true);
                    break;
                }
            }
            if(_mjValue != null)
            {
                for (int i = 0; i < _mjValue.childCount; i++)
                {
                    // Every image in the slot gets the same sprite name, "Rule" plus the tile
                    // value; for example, tile 5 gives "Rule5".
                    _mjValue.GetChild(i).GetComponent<LGuiImage>().ImageName = _mjValueStr;
                }
            }
        }
    }

    /// <summary>
    /// 吃牌
    /// </summary>
    /// <param name="opChiData"></param>
    public void InitChiData(OptionChiData opChiData)
    {
        gangParent.gameObject.SetActive(false);
        chiParent.gameObject.SetActive(true);
        chooseType = 1;
        chiData = opChiData;
        // Hiding all children of chiParent clears options left from an earlier call before the
        // current ones are turned on.
        for (int a = 0; a < chiParent.childCount; a++)
        {
            chiParent.GetChild(a).gameObject.SetActive(false);
        }
        for (int j = 0; j < opChiData.mjInValue.Count; j++)
        {
            // Controls are found by name: option j (counted from 0) uses button chiMahjon_{j+1}
            // and images chiMj{j+1}_{i+1}. For example, the second tile of the first option is
            // chiMj1_2. Image names that are not found are skipped.
            gameUIPanelMgr.Get("chiMahjon_" + (j + 1)).gameObject.SetActive(true);
            List<int> _mjValueList = opChiData.mjInValue[j];
            for(int i = 0; i < _mjValueList.Count; i++)
            {
                string _mjValueStr = "Rule" + _mjValueList[i];
                LGuiImage _mjValue = null;
                string _token = string.Format("chiMj{0}_{1}", j + 1, i + 1);
                _mjValue = gameUIPanelMgr.Get(_token) as LGuiImage;
                if (_mjValue != null)
                {
                    _mjValue.ImageName = _mjValueStr;
                    _mjValue.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <param name="isShow"></param>
    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
    }

    protected override void RegisterComponent()
    {

    }

    //注册中介
    protected override void RegisterMediator()
    {
        AddMediator(new UIGangChooseMediator(UIGangChooseMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        // Clear empties the same list object that was passed to InitGangData. chiData and
        // chooseType keep their values until the next Init call.
        if(gangData != null)
        {
            gangData.Clear();
        }
        Show(false);
    }
    #endregion
}
