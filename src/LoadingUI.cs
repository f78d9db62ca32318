/*
 * Builds the loading screen from the "Loading" LGui module. It caches the Pet node that
 * LoadingUIMediator later places an avatar under, and sets the loading caption. It picks one
 * random tip from tipString and shifts the Notice icon left by half the tip's width.
 * RegisterMediator attaches LoadingUIMediator, which shows and hides this panel on notifications
 * and fills in OnDestroyCallBack.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingUI : BaseUI
{
    public const string Name = "LoadingUI";
    private LGui.LGuiRootMgr mgr;
    public LGui.LGuiBase Pet;
    public Action OnDestroyCallBack;
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        StopEvent();
        mgr = LGui.LGuiGlobal.Mgr.CreateModule(Root, "Loading", 0, SortingLayerName);
        Pet = mgr.Get("Pet");
        LGui.LGuiText loadingText = mgr.Get("LoadingText") as LGui.LGuiText;
        loadingText.Text = "正在加载中...";
        
        LGui.LGuiText w = mgr.Get("NoticeText") as LGui.LGuiText;
        System.Random rd  = new System.Random();
        // Next's upper bound is exclusive, so with ten entries the index is 0 to 9 and every tip
        // can be chosen.
        w.Text = tipString[rd.Next(0,tipString.Length)];
        
        var width = w.TextWidth();
        LGui.LGuiImage l = mgr.Get("Notice") as LGui.LGuiImage;
       
        var newpos = (Vector3)l.CachedRectTransform.anchoredPosition; 
        // Example: a tip 400 wide and an icon 40 wide give x = -200 - 40 = -240, so the icon's
        // offset grows with the tip's length.
        newpos.x = -width*0.5f - l.CachedRectTransform.sizeDelta.x;
        l.CachedRectTransform.anchoredPosition = newpos;
     
        
    }
    public override void Hide()
    {
        base.Hide();
        
    }

    public override void Show()
    {
        base.Show();
    }

    public override int TypeZ()
    {
        return 5000;
    }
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
        AddMediator(new LoadingUIMediator(LoadingUIMediator.NAME, this));
    }
    protected override void Start()
    {
        base.Start();
    }
    public string[] tipString = new string[]
    {
        "提示：小心，血战/血流里被查大叫（流局时未听牌）会让你损失惨重",
        "提示：小心，血战/血流里被查花猪（流局时未打完缺牌）会让你损失惨重",
        "提示：听牌后点击托管按钮，可胡时自动胡牌",
        "提示：对局中插牌位置都是随机的，不用担心泄露牌型",
        "提示：观察牌墙可以知道还剩多少牌",
        "谈笑有牌友，往来皆宾朋",
        "快来，三缺一，救场如救火",
        "你几点回来吃饭？还有两圈，马上",
        "打错了即打对了",
        "牌旺自然只手香，牌弱要打生死张",
    };
}
