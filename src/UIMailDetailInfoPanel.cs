/*
 * Shows one mail in a pop-up. OnCreate builds the Mail_Details module and caches its parts, and
 * RefreshDetailInfo fills it from a MailInfoData and remembers that mail. The confirm and close
 * buttons hand control back through the public callbacks, which UIMailDetailInfoMediator assigns.
 * A mail with an attachment gets a row of reward items, a generated reward sentence and the
 * receive label. A mail without one hides the item row, shows its plain content and gets the
 * delete label. OnCreate must run before RefreshDetailInfo, which uses the cached module parts.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using LGui;

public class UIMailDetailInfoPanel : BaseUI
{
    public const string UIMailDetailInfoMediatorName = "UIMailDetailInfoMediatorName";

    public const string Name = "UIMailDetailInfoPanel";

    private LGuiRootMgr mailMgr;

    private LGuiBase btnClose;

    private LGuiBase mail_Group;

    private LGuiBase commonContent;

    private LGuiText contentText;

    private LGuiImageNum confirmText;

    /// <summary>
    /// Set by RefreshDetailInfo and handed to OnConfirmBtnClickCall, so confirm acts on the mail
    /// last shown. It stays null before any refresh.
    /// </summary>
    private MailInfoData curMailInfoData;

    public Action<System.Object> OnConfirmBtnClickCall= null;

    public Action OnShowCall;

    public Action OnHideCall;

    public Action OnBtnCloseCallBack;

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
        AddMediator(new UIMailDetailInfoMediator(UIMailDetailInfoMediatorName, this));
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        mailMgr = LGuiGlobal.Mgr.CreateModule(Root, "Mail_Details", 0, SortingLayerName);

        mail_Group = mailMgr.Get("di_Mail_Details").SetTweenType(TweenType.PopUp);

        btnClose = mailMgr.Get("btn_Close");
        btnClose.AddOnClick(this.OnBtnClose,null,BtnAnimType.ColorBlack,ClickType.Open,SoundName.clickInterface);

        contentText = mailMgr.Get("VContent") as LGuiText;

        commonContent = mailMgr.Get("HContent");

        LGuiBase confirmBtn = mailMgr.Get("btn_Get");
        confirmBtn.AddOnClick(this.OnConfirmBtnClick,null,BtnAnimType.Scale,ClickType.Open,SoundName.clickInterface);

        confirmText = mailMgr.Get("Tx_Get") as LGuiImageNum;
        // This label stays until RefreshDetailInfo chooses between receive and delete.
        confirmText.Text = "领取";

        mailMgr.Get("BG").AddOnClick(this.OnBgClick,null,BtnAnimType.None,ClickType.Open,SoundName.clickInterface);
    }

    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseCallBack?.Invoke();
    }

    public void OnConfirmBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnConfirmBtnClickCall?.Invoke(curMailInfoData);
    }

    public void OnBgClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
    }

    public void RefreshDetailInfo(MailInfoData data)
    {
        curMailInfoData = data;
        LGuiBase Content_di_item = mailMgr.Get("Content_di_item");
        LGuiBase Tx_Mail_Item = mailMgr.Get("Tx_Mail_Item");
        // Whether the mail has an attachment decides the button label, the item row and the text
        // shown.
        bool boo = data.mailAttachment != null;
        if (boo)
        {
            confirmText.Text = "领取";
        }
        else
        {
            confirmText.Text = "删除";
        }
        // Old reward items are removed first, so repeated refreshes do not stack them.
        commonContent.DestroyChildren();
        if (boo)
        {
            int count = data.mailAttachment.assetList.Count;
            // The container is one 120-wide slot wider than the items need, so three assets give
            // (3 + 1) * 120 = 480. assetList must be non-null here, and messageSvrCmd always
            // creates it together with the attachment.
            commonContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2((count + 1) * 120, 0);
            for (int i = 0; i < data.mailAttachment.assetList.Count; i++)
            {
                CreateAwardItem(data.mailAttachment.assetList[i]);
            }
            contentText.Text = parseContent(data);
            Content_di_item.gameObject.SetActive(true);
            Tx_Mail_Item.gameObject.SetActive(true);
        }
        else
        {
            Content_di_item.gameObject.SetActive(false);
            Tx_Mail_Item.gameObject.SetActive(false);
            contentText.Text = data.content;
        }
    }

    private void CreateAwardItem(MailAsset data)
    {
        // Each reward item is a Shop_Libao_kuang module under the content container, showing the
        // asset's icon and its count combined with a unit name.
        LGuiRootMgr item = LGuiGlobal.Mgr.CreateModule(commonContent, "Shop_Libao_kuang", 0, "");

        LGuiImage iconimage_1 = item.Get("iconimage_1") as LGuiImage;

        string _icon = GetPurlFromAsset(data);
        string _unit = GetUnitFromAsset(data);

        LGuiText Unit_Text = item.Get("tx_1") as LGuiText;
        Unit_Text.Text = StringUtils.GetPathString(data.count.ToString(), _unit);
        iconimage_1.ImageName = _icon;
    }

    private string parseContent(MailInfoData data)
    {
        // With no assets there is no reward sentence at all, rather than the template with an
        // empty gap.
        if (data.mailAttachment.assetList == null || data.mailAttachment.assetList.Count == 0)
        {
            return "";
        }
        string text = "恭喜你获得{0}奖励";

        string _text = "";

        List<string> list = new List<string>();

        for (int i = 0; i < data.mailAttachment.assetList.Count; i++)
        {
            string _unit = GetUnitFromAsset(data.mailAttachment.assetList[i]);
            string unitContent = StringUtils.GetPathString(data.mailAttachment.assetList[i].count.ToString(), _unit);
            list.Add(unitContent);
        }
        // The first piece is combined with the empty accumulator alone, and each later piece is
        // combined with the 、 separator placed before it.
        for (int i = 0; i < list.Count; i++)
        {
            if (i == 0)
            {
                _text = StringUtils.GetPathString(_text, list[i]);
            }
            else
            {
                _text = StringUtils.GetPathString(_text, "、", list[i]);
            }

        }
        return String.Format(text, _text);
    }

    /// <summary>
    /// Maps an asset id to an icon name. The first three ids share one built-in icon, the two item
    /// ids read picUrl from GameConstDataMgr.itemConfig, and any other id gives an empty name.
    /// </summary>
    private string GetPurlFromAsset(MailAsset data)
    {
        string _icon = "";
        if (data.itemId == "user:chip")
        {
            _icon = "Commond_zuanshi_1";
        }
        else if (data.itemId == "common.diamond")
        {
            _icon = "Commond_zuanshi_1";
        }
        else if (data.itemId == "user:diamond")
        {
            _icon = "Commond_zuanshi_1";
        }
        else if (data.itemId == "item:4513")
        {
            _icon = GameConstDataMgr.itemConfig[data.itemId].picUrl;
        }
        else if (data.itemId == "item:4515")
        {
            _icon = GameConstDataMgr.itemConfig[data.itemId].picUrl;
        }
        return _icon;
    }

    /// <summary>
    /// Gives the unit name for an asset id, using the same five ids as GetPurlFromAsset. Unknown
    /// ids get an empty unit, so only the count is shown.
    /// </summary>
    private string GetUnitFromAsset(MailAsset data)
    {
        string unit = "";
        if (data.itemId == "user:chip")
        {
            unit = "金币";
        }
        else if (data.itemId == "common.diamond")
        {
            unit = "钻石";
        }
        else if (data.itemId == "user:diamond")
        {
            unit = "钻石";
        }
        else if (data.itemId == "item:4513")
        {
            unit = "张加倍";
        }
        else if (data.itemId == "item:4515")
        {
            unit = "张免赔";
        }
        return unit;
    }

    public override void OnShow()
    {
        // The event blocker is shown and StopEvent is called before the base show and OnShowCall
        // run, and the pop-up tween plays last.
        EventStop.gameObject.SetActive(true);
        StopEvent();

        base.OnShow();
        if(OnShowCall != null)
        {
            OnShowCall();
        }

        mail_Group.PlayTween();
    }

    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        base.OnHide();
        if (OnHideCall != null)
        {
            OnHideCall();
        }
    }

    public override int TypeZ()
    {
        return 9000;
    }
}
