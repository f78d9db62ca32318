/*
 * Shows a friend's game invitation as a pop-up. OnCreate builds the UI module and finds the name,
 * head icon and text widgets, and RefreshUI fills them from a FriendChannelData. The confirm and
 * cancel buttons only forward their clicks to public Action fields, so each click does nothing
 * until the matching Action is assigned. OnShow and OnHide wrap the base class calls with
 * OnShowCall and OnHideCall.
 */
using UnityEngine;
using LGui;
using PureMVC.Patterns.Observer;
using PureMVC.Interfaces;
using DG.Tweening;
using System;

public class UIFriendInvitePanel : TopPopUIBase
{
    public const string UIFriendInviteName = "UIFriendInviteName";
    public const string Name = "UIFriendInvitePanel";

    LGuiRootMgr rootMgr;
    LGuiBase btnClose;
    LGuiBase Content_Group;
    public System.Action OnShowCall;
    public System.Action OnHideCall;
    public Action OnBtnCloseClickCall;
    public Action OnBtnCancelClickCall;
    public Action OnBtnConfirmClickCall;

    LGuiText userName;
    LGuiImage headImage;
    LGuiText contentName;
    LGuiText contentText;
    LGuiText contentGame;
    LGuiBase cancelBtn;
    LGuiBase confirmBtn;
    public FriendChannelData CurFriendChannelData;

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
        base.AddMediator(new UIFriendInviteMediator(UIFriendInviteName, this));
    }

    /// <summary>
    /// Must run before RefreshUI or OnShow, because both of them use widget fields and
    /// Content_Group that are only looked up here.
    /// </summary>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        rootMgr = LGuiGlobal.Mgr.CreateModule(Root, "Haoyou_yaoqinghan", 0, SortingLayerName);
        Content_Group = rootMgr.Get("di_yaoqinghan").SetTweenType(TweenType.PopUp);
        // The click handlers ignore their click parameters and only raise the public Actions, so
        // no argument is passed to AddOnClick.
        confirmBtn = rootMgr.Get("di_2");
        confirmBtn.AddOnClick(OnBtnConfirmClick, null, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        cancelBtn = rootMgr.Get("di_3");
        cancelBtn.AddOnClick(OnBtnCancelClick, null, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        headImage = rootMgr.Get("icon_HeadIcon") as LGuiImage;
        userName = rootMgr.Get("Tx_name") as LGuiText;
        contentText = rootMgr.Get("Tx_canjia") as LGuiText;
        contentGame = rootMgr.Get("Tx_fense2") as LGuiText;
    }

     /// <summary>
     /// Null data returns early and leaves the previous contents on screen. The icon arrives
     /// asynchronously through LoadIcon, so the name and content text can change before the picture
     /// does.
     /// </summary>
     public void RefreshUI(FriendChannelData data)
    {
        if(data == null)
        {
            return;
        }
        //邀请用户信息显示
        userName.Text = GameUtility.FilterChar(data.name);
        Singleton<GameTableMgr>.instance.LoadIcon(data.pic, (texture) =>
        {
            if(texture != null && headImage != null)
            {
                // After the texture is swapped, the parent LGuiImageEx, if there is one, is told
                // the image changed. A failed load or a missing widget only logs a warning and
                // keeps the old picture.
                headImage.Texture = texture;
                var image = (headImage.transform.parent).GetComponent<LGuiImageEx>();
                if (image != null) image.OnImageChange();
            }
            else
            {
                Debug.LogWarning("load pic fail:" + data.pic);
            }
        });
        contentGame.Text = data.content;
    }

    public void OnBtnClose(LGuiBase ReceiveObj, System.Object Arguments, object backArg)
    {
        OnBtnCloseClickCall?.Invoke();
    }

    public void OnBtnCancelClick(LGuiBase ReceiveObj, System.Object Arguments, object backArg)
    {
        OnBtnCancelClickCall?.Invoke();
    }

    public void OnBtnConfirmClick(LGuiBase ReceiveObj, System.Object Arguments, object backArg)
    {
        OnBtnConfirmClickCall?.Invoke();
    }
    public override void OnShow()
    {
        base.OnShow();
        Content_Group.PlayTween();
        OnShowCall?.Invoke();
    }

    public override void OnHide()
    {
        // OnHideCall runs before base.OnHide, the reverse of OnShow, where the callback comes
        // after the base call and the tween.
        OnHideCall?.Invoke();
        base.OnHide();
    }
}
