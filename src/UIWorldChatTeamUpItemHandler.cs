/*
 * Fills and drives one row of the team-up list. Init looks up the row's widgets and picks a random
 * group icon; RefreshInfo writes the sender, content, age label and head image and binds the join
 * button to the message's group id; RefreshBtnState later sets the player count and which join
 * button shows, from a status reply. A click on the join button passes the group id to the
 * callback set through SetJoinBtnCallback, which the panel forwards to its mediator.
 */
using System;
using System.Collections.Generic;
using LGui;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UIWorldChatTeamUpItemHandler : MonoBehaviour
{
    LGuiRootMgr mgr;

    /// <summary>
    /// 玩家头像
    /// </summary>
    private LGuiImage headIcon;
    /// <summary>
    /// 玩家隐私名字
    /// </summary>
    private LGuiText userNameText;
    /// <summary>
    /// 参加按钮
    /// </summary>
    private LGuiBase joinInBtn;
    /// <summary>
    /// 灰色参加按钮
    /// </summary>
    private LGuiBase joinInBtnGray;
    /// <summary>
    /// 数据信息
    /// </summary>
    private WorldChatData m_data;

    /// <summary>
    /// tips文字
    /// </summary>
    private LGuiText contentText;

    /// <summary>
    /// 组队类型
    /// </summary>
    private LGuiImage icon;
    public string groupId = "";
    /// <summary>
    /// 灰色按钮文字
    /// </summary>
    LGuiText text_jiaru_gray;

    private List<string> iconImage = new List<string>()
        {
        "Xueliu2v2_icon1",
        "Xueliu2v2_icon2",
        "Xueliu2v2_icon3"
        };
    public void Init(LGuiRootMgr rootMgr)
    {
        mgr = rootMgr;

        headIcon = mgr.Get("name_headicon") as LGuiImage;
        userNameText = mgr.Get("Tx_name") as LGuiText;
        joinInBtn = mgr.Get("btn_jiaru");//按钮参加
        joinInBtnGray = mgr.Get("btn_jiaru_gray");//另一个参加按钮（不可点击）
        text_jiaru_gray = mgr.Get("text_jiaru_gray") as LGuiText;
        contentText = mgr.Get("Tx_neirong3") as LGuiText;
        icon = mgr.Get("icon_2v2") as LGuiImage;

        System.Random random = new System.Random();
        int pos = random.Next(0, iconImage.Count);
        // Picks one of the three names at random, so the icon stays fixed for the row's lifetime
        // and is not tied to any message.
        icon.ImageName = iconImage[pos];
    }

    public void RefreshInfo(WorldChatData data)
    {
        // A null message leaves the row showing its previous content.
        if (data == null)
        {
            return;
        }

        LGuiText timeText = mgr.Get("time") as LGuiText;

        // Age buckets in minutes are up to 1, up to 5, up to 15, up to 60, then older; a message
        // 10 minutes old gets the third label.
        double interval_ = DateTime.Now.Subtract(data.receiveTime).TotalMinutes;
        if (interval_ <= 1) {//1分钟内
            timeText.Text = "刚刚发布";
        } else if (interval_ > 1 && interval_ <= 5) {
            timeText.Text= "5分钟内发布";
        }
        else if (interval_ > 5 && interval_ <= 15) {
            timeText.Text = "15分钟内发布";
        }
        else if (interval_ > 15 && interval_ <= 60) {
            timeText.Text = "1小时内发布";
        }
        else {
            timeText.Text = "1小时前发布";
        }

        m_data = data;
        userNameText.Text = data.userName;
        contentText.Text = data.content;
        // The head image loads asynchronously; a failed load only logs a warning and keeps the old
        // texture.
        Singleton<GameTableMgr>.instance.LoadIcon(data.purl, (Texture texture) =>
        {
            if (texture != null)
            {
                if (headIcon != null)
                {
                    headIcon.Texture = texture;
                    LGui.LGuiImageEx pic = headIcon.transform.parent.GetComponent<LGui.LGuiImageEx>();
                    if (pic != null)
                    {
                        pic.OnImageChange();
                    }
                }
            }
            else
            {
                Debug.LogWarning("load pic fail:" + data.purl);
            }
        });

        // Without a group id the method stops here, so groupId and the join binding keep the
        // values from the row's previous message.
        if (string.IsNullOrEmpty(data.groupId))
        {
            return;
        }

        TeamUpWoldChatData authdata = new TeamUpWoldChatData();
        authdata.groupId = data.groupId;
        groupId = data.groupId;
        // The group id is passed as the click argument, and OnJoinBtnClick casts it back to a
        // string.
        joinInBtn.AddOnClick(OnJoinBtnClick, authdata.groupId, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }

    public void RefreshBtnState(int errorCode, bool isFull)
    {
        LGuiText normaltext = mgr.Get("Tx_neirong2") as LGuiText;
        // Shows 2 for a full group and 1 otherwise.
        if (isFull)
        {
            normaltext.Text = "2";
        }
        else
        {
            normaltext.Text = "1";
        }
        // Codes match what the mediator builds: 0 and -1 keep the live join button, while -11 and
        // any other code show the grey button, each with its own label.
        switch (errorCode)
        {
            case 0:
            case -1:
                joinInBtn.gameObject.SetActive(true);
                joinInBtnGray.gameObject.SetActive(false);
                break;
            case -11:
                joinInBtn.gameObject.SetActive(false);
                joinInBtnGray.gameObject.SetActive(true);
                text_jiaru_gray.Text = "已开局";
                break;
            default:
                joinInBtn.gameObject.SetActive(false);
                joinInBtnGray.gameObject.SetActive(true);
                text_jiaru_gray.Text = "已关闭";
                break;
        }
    }

    private TeamUpWoldChatData parseData(JsonData extraJson)
    {
        // Returns null for null input; otherwise it returns a new object whose groupId is filled
        // only when the key holds a non-null value.
        TeamUpWoldChatData data = null;
        if (extraJson != null)
        {
            Debug.LogError(JsonMapper.ToJson(extraJson));
            data = new TeamUpWoldChatData();
            if (extraJson["groupId"] != null)
            {
                Debug.LogError(data.groupId);
                data.groupId = extraJson["groupId"].ToString();
            }
            else
            {
                Debug.LogError("extraJson[groupId] isnull");
            }
        }

        return data;
    }

    public Action<string> OnReqJoinInCallback;

    public void SetJoinBtnCallback(Action<string> callback)
    {
        // A null callback is ignored, leaving any earlier one in place.
        if (callback != null)
        {
            OnReqJoinInCallback = callback;
        }
    }

    private void OnJoinBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        string groupid = (string)Arguments;
        if (OnReqJoinInCallback != null)
        {
            OnReqJoinInCallback.Invoke(groupid);
        }
    }
}
