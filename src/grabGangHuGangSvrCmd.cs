/*
 * Handles a gang in the grab flow. It records the action id when present and builds gang and
 * removal data in which only server style 1 is accepted; that style becomes type 2 with one own
 * tile removed. It then sends the removal, the meld with a re-sort, the option animation for other
 * seats, and a click lock for the local seat. Unlike gangSvrCmd, there is no reconnect check,
 * isGrab is set, and SetTableState runs before SetData.
 */
using LitJson;
using System.Collections.Generic;

public class grabGangHuGangSvrCmd : BaseGameSvrCmd
{
    protected bool m_isSelf;
    protected GangMJData m_gangMJData;
    protected DisCardsOwnData m_disCardsOwnData;

    protected override void ClearData()
    {
        base.ClearData();
        m_isSelf = false;
        m_gangMJData = null;
        m_disCardsOwnData = null;
    }

    protected override void ExecuteStep()
    {
        SetTableState();
        SetData();
        DeleteOwnOneCard();
        PlayGangMJ();
        PlayGangOptionAnim();
        SetSelfClickState();
    }
    protected virtual void SetData()
    {
        // m_isSelf compares raw seat ids with selfSeatId, not view positions.
        m_isSelf = mGameTableProxy.GetGameTableData.selfSeatId == mResult["seatId"].ToInt32();
        m_disCardsOwnData = new DisCardsOwnData();
        m_disCardsOwnData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        m_disCardsOwnData.mjIndexList = new List<int>();

        m_gangMJData = new GangMJData();
        m_gangMJData.mjList = new List<int>();
        JsonData gang = mResult["gang"];
        for (int i = 0; i < gang["pattern"].Count; i++)
        {
            m_gangMJData.mjList.Add(gang["pattern"][i].ToInt32());
        }

        m_gangMJData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        m_gangMJData.type = gang["style"].ToInt32();
        m_gangMJData.isGrab = true;
        // Style 1 with tile 12 removes [12] from the hand, with flipIndex -1 and type 2. Any other
        // style logs an error and keeps the server style, and its removal list stays empty.
        switch (m_gangMJData.type)
        {
            case 1:
                m_disCardsOwnData.mjIndexList.Add(gang["tile"].ToInt32());
                m_gangMJData.flipIndex = -1;
                m_gangMJData.type = 2;
                break;
            default:
                UnityEngine.Debug.LogError("gang error!!! gangMJData.type:" + m_gangMJData.type);
                break;
        }
    }

    protected virtual void SetTableState()
    {
        if (mResult["action_id"] != null)
        {
            mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
        }
    }
    protected virtual void DeleteOwnOneCard()
    {
        if (m_disCardsOwnData != null)
        {
            // SetData always creates this object, so the removal is sent even when its list is
            // empty.
            AddTransNotify("DeleteOwnOneCard", m_disCardsOwnData);
        }
    }
    protected virtual void PlayGangMJ()
    {
        if (m_gangMJData != null)
        {
            AddTransNotify("GangMJ", m_gangMJData);
            PlayGangFx();
            DisCardsOwnData data = new DisCardsOwnData();
            data.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            data.mjIndexList = null;
            // The re-sort is sent only together with the meld, inside the null check.
            AddTransNotify("ArrangeMJ", data);
        }
    }
    protected virtual void PlayGangFx()
    {

    }
    protected virtual void PlayGangOptionAnim()
    {
        // The option animation is shown only for seats other than the local one.
        if (!m_isSelf)
        {
            OptionAnimateData oData = new OptionAnimateData();
            oData.optionType = "gang";
            oData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            AddTransNotify("OptionComplete", oData);
        }
    }

    protected virtual void SetSelfClickState()
    {
        // When the local seat did the gang, clicking is disabled immediately.
        if (m_isSelf)
        {
            AddImmediateNotify("SetCanClickMJ", false);
        }
    }
}
