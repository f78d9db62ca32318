/*
 * Holds the four fly-score labels taken from the game UI and resets them to empty text;
 * UIFlyScoreMediator writes and animates these labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using LitJson;
using LGui;
public class UIFlyScorePanel : ModuleUI
{
    /// <summary>
    /// 胡桃飞分界面
    /// </summary>
    /// 
    public const string UIFlyScoreMediatorName = "UIFlyScoreMediatorName";

    public string detailType = "";
    public Vector2[] flyScorePos = new Vector2[] { new Vector2(40f, 200f), new Vector2(-350f, 100f), new Vector2(40f, -70f), new Vector2(430f, 115f) };
    public List<LGuiBase> flyScoreList;
    public LGuiRootMgr gameUIPanelMgr;

    public override void OnCreate(object arg)
    {
        // arg must be the game UI's LGuiRootMgr. The add order maps score index 0 to Grade_Tx_4, 1
        // to Grade_Tx_3, 2 to Grade_Tx_1 and 3 to Grade_Tx_2.
        gameUIPanelMgr = arg as LGuiRootMgr;
        flyScoreList = new List<LGuiBase>();
        flyScoreList.Add(gameUIPanelMgr.Get("Grade_Tx_4"));
        flyScoreList.Add(gameUIPanelMgr.Get("Grade_Tx_3"));
        flyScoreList.Add(gameUIPanelMgr.Get("Grade_Tx_1"));
        flyScoreList.Add(gameUIPanelMgr.Get("Grade_Tx_2"));
        InitFlyScoreUI();


    }

    #region InitUI

    protected override void InitPanel()
    {


    }

    protected override void InitDataAndSetComponentState()
    {

    }

    public void HideFlyScore()
    {
        InitFlyScoreUI();
    }

    /// <summary>
    /// Hiding works by blanking each label's text rather than deactivating it.
    /// </summary>
    public void InitFlyScoreUI()
    {
        //设置局内详细
        for (int i = 0; i < flyScoreList.Count; i++)
        {
            flyScoreList[i].GetComponent<LGuiImageNum>().Text = "";
        }
    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIFlyScoreMediator(UIFlyScoreMediatorName, this));
    }

    public override void OnReset()
    {
        // Clears detailType and blanks all labels.
        base.OnReset();
        detailType = "";
        HideFlyScore();
    }
    #endregion
}
