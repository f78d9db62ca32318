/*
 * Ends the que-colour choice in 2v2. It rotates the server's per-seat colour list so the given
 * seat's colour comes first, stores the list in the HuanSanZhang proxy and announces completion.
 * It then rearranges the hands and greys the chosen-colour tiles. ShowDingQueGrayCard relies on
 * that rotation to read the colour from colorList[0].
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;

public class xueliu2v2_absence_endSvrCmd : absence_endSvrCmd {
    protected override void NotifyDingQueComplete()
    {
        JsonData jsColorList = mResult["color"];

        DingQueData dingQueData = new DingQueData();
        List<int> colorList = new List<int>();

        int seatId = mResult["seatId"].ToInt32();
        // Example: colours [a,b,c,d] with seatId 2 give [c,d] here and [a,b] from the loop below,
        // so the result is [c,d,a,b]. A seatId past the end leaves the original order.
        for (int i = seatId; i < jsColorList.Count; ++i)
        {
            colorList.Add(jsColorList[i].ToInt32());
        }
        int index = 0;
        while (colorList.Count < jsColorList.Count)
        {
            colorList.Add(jsColorList[index].ToInt32());
            index++;
        }

        huanSanZhangProxy.GetData.queColor = colorList;

        dingQueData.color = colorList;
        // This is true when the message carries either gang_action or win_degree.
        dingQueData.isHuAndGang = mResult["gang_action"] != null || mResult["win_degree"] != null;
        AddImmediateNotify(NamesDefine.DingQueComplete, dingQueData);

        ShowDingQueGrayCard(colorList);
    }

    protected override void ShowDingQueGrayCard(List<int> colorList)
    {
        //1.更新数据
        huanSanZhangProxy.GetData.Color = colorList[0];

        //2.整牌
        DisCardsOwnData zhenglifengShua = new DisCardsOwnData();
        zhenglifengShua.localSeatId = 1;
        zhenglifengShua.mjIndexList = null;
        // Only in this case does the own hand get clicking back and a recommended sort; otherwise
        // it is rearranged without sorting.
        if (mGameTableProxy.GetGameTableData.currentPlayerSeatId == mGameTableProxy.GetGameTableData.selfSeatId &&
            selfPlayer != null && selfPlayer.state != "win" && selfPlayer.last_send_tile == -1)
        {
            AddImmediateNotify(NamesDefine.SetCanClickMJ, true);
            zhenglifengShua.isRecommendSort = true;
        }
        AddImmediateNotify(NamesDefine.ArrangeMJ, zhenglifengShua);
        DisCardsOwnData zhenglifengdui = new DisCardsOwnData();
        // Local seat 3 is rearranged as well, with default settings, before the grey cards are
        // shown.
        zhenglifengdui.localSeatId = 3;
        AddImmediateNotify(NamesDefine.ArrangeMJ, zhenglifengdui);

        //3.显示灰牌
        AddImmediateNotify(NamesDefine.DingQueGrayCard);
    }
}
