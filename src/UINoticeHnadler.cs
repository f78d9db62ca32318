/*
 * Fills one notice entry. InitPanel stores the data, caches the widgets and writes the title and
 * description. Time and button widgets are looked up only for noticeType 1, and Refresh writes the
 * time range only in that same case.
 */
using UnityEngine;
using LGui;
public class UINoticeHnadler : MonoBehaviour
{
    #region INIT

    public NoticeData noticeData;

    private LGuiText noticeTitle;
    private LGuiText noticeDes;
    private LGuiText notcieTime;
    private LGuiBase getBtn;

    public void InitPanel(NoticeData data, LGuiRootMgr mgr)
    {
        noticeData = data;
        InitComponent(mgr);
        Refresh();
    }


    private void InitComponent(LGuiRootMgr mgr)
    {
        noticeTitle = mgr.Get("name_Target") as LGuiText;
        noticeDes = mgr.Get("VContent") as LGuiText;
        if (noticeData.noticeType == 1)
        {
            notcieTime = mgr.Get("Time") as LGuiText;
            // The button is fetched through an LGuiText cast and stored as LGuiBase.
            getBtn = mgr.Get("btn_get") as LGuiText;
        }
        // Gives the viewport a click with no callback.
        mgr.Get("VViewport").AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
    }

    private void Refresh()
    {
        noticeTitle.Text = noticeData.noticeName;
        noticeDes.Text = noticeData.noticeDesc;
        if (noticeData.noticeType == 1)
        {
            // Start and end are joined as given, with no reformatting.
            notcieTime.Text = noticeData.startTime + "-" + noticeData.endTime;
        }
    }


    #endregion INIT
}
