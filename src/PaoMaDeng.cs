/*
 * Plays queued text messages one at a time as a scrolling banner inside a masked strip. The
 * mediator adds messages to showQueue through EnqueueMsg when an EnQueuePaoMaDengMsg notification
 * arrives. Whenever Update runs while no message is playing, TweenString dequeues the next
 * message. TweenString strips rich-text tags to estimate the text width and picks an end position
 * for the scroll. It then runs a DOTween sequence that fades the mask and text in, moves the text,
 * waits and fades both out, and marks the play finished when the sequence completes. OnReset
 * empties the queue and hides the strip.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using HotUpdateScripts.ConstDefine;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     跑马灯
/// </summary>
public class UIPaoMaDengTipsPanel : BaseUI
{
    public const string Name = "UIPaoMaDengTipsPanel";

    /// <summary>
    /// OnCreate overwrites this with the x position of the startPoint node; each scroll starts the
    /// text here.
    /// </summary>
    private float startX = 300f;
    public Queue<string> showQueue = new Queue<string>();
    private LGuiText txLoading;
    private LGuiRootMgr parent;
    private LGuiImage Playing_Loding;
    private int fontSize;
    private float maskLen;
    private int maxFontNum;
    private LGuiImage mask;
    /// <summary>
    /// True while the banner is idle; Update starts a new message only then, and the sequence's
    /// OnComplete sets it back to true.
    /// </summary>
    private bool isPlayEnd = true;

    public override void OnCreate(ShowUIArg showUIArg)
    {
        parent = LGuiGlobal.Mgr.CreateModule(Root, "M_Tips_PaoMaDeng");
        mask = parent.Get("mask") as LGuiImage;
        txLoading = parent.Get("Tx_Loding") as LGuiText;
        // maxFontNum is how many full-width characters fit in the mask, e.g. a mask 600 wide with
        // font size 30 gives 20.
        maskLen = mask.Rect.size.x;
        fontSize = txLoading.FontSize;
        maxFontNum = (int)(maskLen / fontSize);
        // The mask starts transparent and only fades in while a message plays.
        mask.Color = new Color(mask.Color.r, mask.Color.g, mask.Color.b, 0);
        startX = parent.Get("startPoint").transform.localPosition.x;
    }

    /// <summary>
    /// Returns the characters of original in reverse order.
    /// </summary>
    private string Reverse(string original)
    {
        var array = original.ToCharArray();
        Array.Reverse(array);
        return new string(array);
    }

    public void TweenString()
    {
        // With an empty queue isPlayEnd stays true, so every Update call checks again until a
        // message arrives.
        if (showQueue.Count <= 0)
        {
            return;
        }

        // Set before the sequence starts, so Update will not dequeue another message while this
        // one plays.
        isPlayEnd = false;

        var originalStr = showQueue.Dequeue();
        //字符串中的空格会导致文字无法换行，只能改算空格
        originalStr = originalStr.Replace(" ", "");
        
        List<string> regexList = new List<string>();
        // 颜色正则
        regexList.Add("\\<color.*?\\>");
        regexList.Add("\\</color\\>");
        // b标签正则
        regexList.Add("\\<b.*?\\>");
        regexList.Add("\\</b\\>");
        // Tags are removed only from this copy, which is used for measuring; the text shown keeps
        // its rich-text tags.
        var str = originalStr;
        for (int i = 0; i < regexList.Count; i++)
        {
            str = Regex.Replace(str, regexList[i], "");
        }

        //这里要过滤掉富文本的内容。否则会导致计算文字长度不准确。
        var strLen = str.Length;
        var englishNum = 0;
        char[] charAry = str.ToCharArray();
        for (int i = 0; i < charAry.Length; i++)
        {
            // Only lowercase ASCII letters and digits count as half-width; uppercase letters and
            // every other character count as full width.
            if (charAry[i] >= 'a' && charAry[i] <= 'z' || charAry[i] >= '0' && charAry[i] <= '9')
            {
                englishNum++;
            }
        }

        float startX1 = 0;
        // Text shorter than the mask stops near the mask's far side; longer text scrolls until its
        // estimated full width has passed the start point.
        if (strLen < maxFontNum)
        {
            // With startX 300, maskLen 600 and fontSize 30, this gives 300 - 600 + 15 = -285.
            startX1 = this.startX - maskLen + fontSize / 2f;
        }
        else
        {
            // fontSize / 2 is integer division here. With startX 300, fontSize 30 and 30
            // characters of which 6 are half-width: 300 - 24*30 - 6*15 = -510.
            startX1 = this.startX - (strLen - englishNum) * fontSize - englishNum * (fontSize / 2);
        }

        txLoading.Text = originalStr;
        // The text goes back to startX before every message, so each scroll begins from the same
        // point.
        txLoading.transform.localPosition = new Vector3(this.startX, txLoading.transform.localPosition.y,
            txLoading.transform.localPosition.z);
        Sequence sequence = DOTween.Sequence();
        // Timeline: a half-second fade-in of mask and text together, a six-second move to startX1,
        // then after a three-second delay a half-second fade-out of both.
        sequence.Append(DOTween.ToAlpha(
                () => { return mask.Color; },
                (color) => { mask.Color = color; }, 1, 0.5f))
            .Join(DOTween.ToAlpha(
                () => { return txLoading.Color; },
                (color) => { txLoading.Color = color; }, 1, 0.5f))
            .Append(txLoading.transform.DOLocalMoveX(startX1, 6, false))
            .Append(DOTween.ToAlpha(
                () => { return mask.Color; },
                (color) => { mask.Color = color; }, 0, 0.5f).SetDelay(3))
            .Join(DOTween.ToAlpha(
                () => { return txLoading.Color; },
                (color) => { txLoading.Color = color; }, 0, 0.5f));
        // isPlayEnd becomes true only when the whole sequence has finished, so the next Update can
        // start the next message.
        sequence.Play().OnComplete(() => { isPlayEnd = true; });
    }

    public void EnqueueMsg(string msg)
    {
        showQueue.Enqueue(msg);
    }

    public void Update()
    {
        if (isPlayEnd)
            TweenString();
    }

    /// <summary>
    /// Clears pending messages, hides the mask and text, kills tweens on the text transform and
    /// marks the banner idle.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        showQueue.Clear();
        mask.Color = new Color(mask.Color.r, mask.Color.g, mask.Color.b, 0);
        txLoading.Text = "";
        txLoading.transform.DOKill();
        isPlayEnd = true;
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
        AddMediator(new UIPaoMaDengTipsPanelMediator(UIPaoMaDengTipsPanelMediator.Name, this));
    }

    /// <summary>
    /// Returns the fixed value 11000 for the base class's TypeZ query.
    /// </summary>
    public override int TypeZ()
    {
        return 11000;
    }
}

public class UIPaoMaDengTipsPanelMediator : Mediator
{
    public static string Name = "UIPaoMaDengTipsPanelMediator";

    public UIPaoMaDengTipsPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName,
        viewComponent)
    {
    }

    protected UIPaoMaDengTipsPanel GetUIPaoMaDengTipsPanel => ViewComponent as UIPaoMaDengTipsPanel;

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(ViewNotificationConstant.EnQueuePaoMaDengMsg);
        list.Add(ViewNotificationConstant.ShowPaoMaDeng);
        list.Add(ViewNotificationConstant.HidePaoMaDeng);
        list.Add(ViewNotificationConstant.QuitGame);
        return list.ToArray();
    }

    /// <summary>
    /// The body of a queued message must be a string. Hide and quit notifications both destroy the
    /// panel; other names have no effect.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        var name = notification.Name;
        if (name == ViewNotificationConstant.EnQueuePaoMaDengMsg)
        {
            GetUIPaoMaDengTipsPanel.EnqueueMsg((string)notification.Body);
            return;
        }

        if (name == ViewNotificationConstant.HidePaoMaDeng || name == ViewNotificationConstant.QuitGame)
        {
            UIManager.DestroyUI(UIPaoMaDengTipsPanel.Name);
        }
    }
}
