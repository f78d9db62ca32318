/*
 * Guangdong loss handling. For the local player's result only, SetData writes into the table win
 * data: a forced win mode and a zero win count when isLiuJu, the parsed hu, kong and horse detail
 * lists, and the horse result. ExecuteStep then queues "ShowLiuJuAnim" when the result is both the
 * local player's and isLiuJu. FanHorseMJs builds the same view-position-to-horse-tiles map as the
 * game-over command.
 */
using LitJson;
using System.Collections.Generic;

public class guangdong_loseSvrCmd : loseSvrCmd
{
    protected override void ExecuteStep()
    {
        base.ExecuteStep();
        ShowLiuJuAnim();
    }

    protected override void SetData()
    {
        base.SetData();
   
        if (isSelf)
        {
            if (isLiuJu)
            {
                // For an isLiuJu result, winMode is read from the result and winNum is forced to
                // 0.
                mGameTableProxy.GetGameTableData.tableWinData.winMode = mResult["winMode"].ToInt32();
                mGameTableProxy.GetGameTableData.tableWinData.winNum = 0;
            }
            MoreUserDetailInfo moreUserDetailInfo = ParseWinData();
            MaiMaResultData horseInfo = ParseHorseResultData();
            mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials = moreUserDetailInfo;
            mGameTableProxy.GetGameTableData.tableWinData.maResultData = horseInfo;
        }
    }
    protected void ShowLiuJuAnim()
    {
        if (isSelf && isLiuJu)
        {
            this.AddTransNotify("ShowLiuJuAnim");
        }
    }

    /// <summary>
    /// This acts only for the local player's result. Seats with a null horse list are skipped, and
    /// seat ids become view positions.
    /// </summary>
    protected void FanHorseMJs()
    {
        if (isSelf)
        {
            MaiMaResultData horseResultData = mGameTableProxy.GetGameTableData.tableWinData.maResultData;
            if (horseResultData != null)
            {
                Dictionary<int, List<int>> fanResultDic = new Dictionary<int, List<int>>();
                foreach (KeyValuePair<int, List<int>> kv in horseResultData.userMaiMaResultDic)
                {
                    int viewPos = mGameTableProxy.GetViewPos(kv.Key);
                    List<int> horseList = kv.Value;
                    if(horseList != null)
                    {
                        fanResultDic.Add(viewPos, horseList);
                    }
                }
                AddTransNotify("FanHorseMJs", fanResultDic);

            }
        }
    }
    private MoreUserDetailInfo ParseWinData()
    {
        MoreUserDetailInfo moreUserDetailInfo = new MoreUserDetailInfo();

        // Each huSimpleDesc entry is an array: index 0 becomes desc and index 1 becomes scoreDesc,
        // and other indexes are ignored. A shorter array leaves the missing fields unset, and a
        // missing list leaves huInfos null.
        JsonData huPattensData = mResult["huSimpleDesc"];
        if (huPattensData != null)
        {
            moreUserDetailInfo.huInfos = new List<MorePatterns>();
            for (int i = 0; i < huPattensData.Count; ++i)
            {
                MorePatterns huPatterns = new MorePatterns();
                for (int j = 0; j < huPattensData[i].Count; ++j)
                {
                    if (j == 0)
                    {
                        huPatterns.desc = huPattensData[i][j].ToString();
                    }
                    if (j == 1)
                    {
                        huPatterns.scoreDesc = huPattensData[i][j].ToString();
                    }
                }

                moreUserDetailInfo.huInfos.Add(huPatterns);
            }
        }

        // gangPatterns entries use the same layout: index 0 is desc and index 1 is scoreDesc.
        JsonData gangPatternsData = mResult["gangPatterns"];
        if (gangPatternsData != null)
        {
            moreUserDetailInfo.gangInfos = new List<MorePatterns>();
            for (int i = 0; i < gangPatternsData.Count; ++i)
            {
                MorePatterns gangPatterns = new MorePatterns();
                for (int j = 0; j < gangPatternsData[i].Count; ++j)
                {
                    if (j == 0)
                    {
                        gangPatterns.desc = gangPatternsData[i][j].ToString();
                    }
                    if (j == 1)
                    {
                        gangPatterns.scoreDesc = gangPatternsData[i][j].ToString();
                    }
                }
                moreUserDetailInfo.gangInfos.Add(gangPatterns);
            }
        }

        // Horse entries use index 0 for desc, 1 for scoreDesc, 4 for horseScore, 5 for an array of
        // seat ids and 6 for mjValue; indexes 2 and 3 are skipped. For example, [d, s, x, y, 2,
        // [0, 3], 17] gives horseScore 2, seats [0, 3] and mjValue 17.
        JsonData horseInfoData = mResult["horseDetailDescList"];
        if (horseInfoData != null)
        {
            moreUserDetailInfo.horseResultInfos = new List<MorePatterns>();
            for (int i = 0; i < horseInfoData.Count; ++i)
            {
                MorePatterns patterns = new MorePatterns();
                for (int j = 0; j < horseInfoData[i].Count; ++j)
                {
                    if (j == 0)
                    {
                        patterns.desc = horseInfoData[i][j].ToString();
                    }
                    if (j == 1)
                    {
                        patterns.scoreDesc = horseInfoData[i][j].ToString();
                    }
                    if(j == 4)
                    {
                        patterns.horseScore = horseInfoData[i][j].ToInt32();
                    }
                    if( j == 5)
                    {
                        patterns.seats = new List<int>();
                        for (int k = 0; k < horseInfoData[i][j].Count; ++k)
                        {
                            patterns.seats.Add(horseInfoData[i][j][k].ToInt32());
                        }
                    }
                    if (j == 6)
                    {
                        patterns.mjValue = horseInfoData[i][j].ToInt32();
                    }
                }
                moreUserDetailInfo.horseResultInfos.Add(patterns);
            }
        }

        return moreUserDetailInfo;
    }

    /// <summary>
    /// Because this is virtual, a subclass can override it. Here SvrFieldUtility.GetMaiMaResultData
    /// reads the horse result from the whole result object.
    /// </summary>
    protected virtual MaiMaResultData ParseHorseResultData()
    {
        return SvrFieldUtility.GetMaiMaResultData(mResult);
    }

}
