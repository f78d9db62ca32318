/*
 * Reads useMagicItem, a list of booleans indexed by server seat. When the entry for the local
 * player's selfSeatId is true, it shows a tip and requests the bag item list. ClearData clears the
 * list, and so does the start of each SetData.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class useMagicDetailSvrCmd : BaseGameSvrCmd
{
    protected List<bool> useMagicItems = new List<bool>();

    protected override void ClearData()
    {
        base.ClearData();
        useMagicItems.Clear();
    }

    protected override void ExecuteStep()
    {        
        SetData();
        ShowMagicAnim();
    }

    protected virtual void SetData()
    {
        useMagicItems.Clear();
        if (mResult["useMagicItem"] != null)
        {
            if(mResult["useMagicItem"].Count > 0)
            {
                for(int i = 0; i < mResult["useMagicItem"].Count; i++)
                {
                    useMagicItems.Add(mResult["useMagicItem"][i].ToBool());
                }
            }
        }
    }

    protected virtual void ShowMagicAnim()
    {
        int selfSeatId = mGameTableProxy.GetGameTableData.selfSeatId;
        // The count check keeps the index in range. With 4 entries, selfSeatId 3 is read, while
        // selfSeatId 4 shows nothing.
        if(useMagicItems.Count > selfSeatId)
        {
            if(useMagicItems[selfSeatId] == true)
            {
                var tipsData = new GameTipsData();
                tipsData.tips = "选了赖子符开局，手牌必有红中赖子";
                SendNotification("ShowTips", tipsData);

                // The bag request uses the list action with itemId -1 and is sent as item5List.
                var bagReqData = new BagRequestData();
                bagReqData.action = "list";
                bagReqData.itemId = -1;
                SendNotification("item5List", bagReqData);
            }
        }
    }
}
