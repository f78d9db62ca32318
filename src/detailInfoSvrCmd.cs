/*
 * Builds the score detail list from a server message and publishes it. SetData creates LiuShuiData
 * with the total score and an empty list. GetLiuShuiData appends one DetailDes per row of
 * detailDescList and stores the object on the shared table data. HandleLiushuiData then notifies
 * with that stored object, so SetData must run before the other two.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
public class detailInfoSvrCmd : BaseGameSvrCmd
{
    protected LiuShuiData liuShuiData;

    protected override void ClearData()
    {
        base.ClearData();
        liuShuiData = null;
    }
    protected override void ExecuteStep()
    {
        SetData();
        GetLiuShuiData();
        HandleLiushuiData();
    }
    protected virtual void SetData()
    {
        liuShuiData = new LiuShuiData()
        {
            nowNum = mResult["totalScore"].ToInt32(),
            detailDes = new List<DetailDes>()
        };
    }

    protected virtual void GetLiuShuiData()
    {
        JsonData detailDescList = mResult["detailDescList"];
        for (int i = 0; i < detailDescList.Count; i++)
        {
            DetailDes info = new DetailDes();
            JsonData data = detailDescList[i];
            // Each row is a positional array: [0] description, [1] times, [2] score, [3]
            // direction.
            info.des = data[0].ToString();
            // A leading minus is dropped from times, so "-3" becomes "3" while "2" and an empty
            // string stay as they are.
            if (data[1].ToString().Length > 0 && data[1].ToString()[0] == '-')
            {
                info.times = data[1].ToString().Substring(1);
            }
            else
            {
                info.times = data[1].ToString();
            }
            info.score = data[2].ToInt32();
            info.direction = data[3].ToString();
            liuShuiData.detailDes.Add(info);
        }
        // HandleLiushuiData reads the list back from the table data, not from this field.
        mGameTableProxy.GetGameTableData.liuShuiData = this.liuShuiData;

    }

    protected void HandleLiushuiData()
    {
        AddImmediateNotify("RefreshLiuShui", mGameTableProxy.GetGameTableData.liuShuiData);
    }
}
