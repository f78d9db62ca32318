/*
 * Handles the lose message for this mode. SetData runs the base first; for the local player it
 * then stores winMode and a zero winNum on a draw (isLiuJu), and builds the detail lists shown in
 * results. ExecuteStep then plays the draw animation for the local player. Detail parsing reads
 * huSimpleDesc and gangPatterns pairs as plain strings. It then reads the zhaniao block, whose hu
 * and bird pairs get their second item formatted as a signed multiplier.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using LitJson;

public class dazhong_loseSvrCmd : loseSvrCmd
{
    protected override void ExecuteStep()
    {
        base.ExecuteStep();
        ShowLiuJuAnim();
    }

    protected void ShowLiuJuAnim()
    {
        // The draw animation needs both the local player and a draw; ExecuteStep calls it only
        // after the base steps have run.
        if (isSelf && isLiuJu)
        {
            AddTransNotify("ShowLiuJuAnim");
        }
    }

    protected override void SetData()
    {
        base.SetData();
        // Everything below applies only to the local player; other seats keep just the base data.
        if (isSelf)
        {
            if (isLiuJu)
            {
                // On a draw, the table win data keeps the server's winMode, but winNum is forced
                // to 0.
                mGameTableProxy.GetGameTableData.tableWinData.winMode = mResult["winMode"].ToInt32();
                mGameTableProxy.GetGameTableData.tableWinData.winNum = 0;
            }
            mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials = ParseDetailData();
        }
    }

    private MoreUserDetailInfo ParseDetailData()
    {
        MoreUserDetailInfo moreUserDetailInfo = new MoreUserDetailInfo();
        // Each entry is read as a pair: index 0 becomes desc and index 1 becomes scoreDesc. Extra
        // items are ignored, and a one-item entry leaves scoreDesc unset.
        JsonData hurResult = mResult["huSimpleDesc"];
        if (hurResult != null)
        {
            //胡分析
            moreUserDetailInfo.huInfos = new List<MorePatterns>();
            for (int i = 0; i < hurResult.Count; i++)
            {
                MorePatterns morePatterns = new MorePatterns();
                for (int j = 0; j < hurResult[i].Count; j++)
                {
                    if (j == 0)
                    {
                        morePatterns.desc = hurResult[i][j].ToString();
                    }
                    if (j == 1)
                    {
                        morePatterns.scoreDesc = hurResult[i][j].ToString();
                    }
                }
                moreUserDetailInfo.huInfos.Add(morePatterns);
            }
        }

        // When huSimpleDesc or gangPatterns is absent, that list stays null rather than empty.
        JsonData gangResult = mResult["gangPatterns"];
        if (gangResult != null)
        {
            //杠分析
            moreUserDetailInfo.gangInfos = new List<MorePatterns>();
            for (int i = 0; i < gangResult.Count; i++)
            {
                MorePatterns morePatterns = new MorePatterns();
                for (int j = 0; j < gangResult[i].Count; j++)
                {
                    if (j == 0)
                    {
                        morePatterns.desc = gangResult[i][j].ToString();
                    }
                    if (j == 1)
                    {
                        morePatterns.scoreDesc = gangResult[i][j].ToString();
                    }
                }
                moreUserDetailInfo.gangInfos.Add(morePatterns);
            }
        }

        //扎鸟分析
        ParseDetail(moreUserDetailInfo);

        return moreUserDetailInfo;
    }

    public void ParseDetail(MoreUserDetailInfo moreUserDetailInfo)
    {
        // When zhaniao is present, its huDesc list replaces any huInfos built from huSimpleDesc,
        // and zhaniaoDesc fills birdResultInfos; null entries in either list are skipped.
        JsonData birdResult = mResult["zhaniao"];
        if (birdResult != null)
        {
            JsonData huResult = birdResult["huDesc"];
            moreUserDetailInfo.huInfos = new List<MorePatterns>();
            for (int i = 0; i < huResult.Count; i++)
            {
                if (huResult[i] != null)
                {
                    MorePatterns morePatterns = new MorePatterns();
                    for (int j = 0; j < huResult[i].Count; j++)
                    {
                        if (j == 0)
                        {
                            morePatterns.desc = huResult[i][j].ToString();
                        }
                        if (j == 1)
                        {
                            // The second item is parsed as an integer. For example, 2 becomes
                            // "+2倍", while 0 and -1 become "0倍" and "-1倍", since only positive
                            // values get a plus sign.
                            if(huResult[i][j].ToInt32() > 0)
                            {
                                morePatterns.scoreDesc = "+" + huResult[i][j].ToInt32() + "倍";
                            }
                            else
                            {
                                morePatterns.scoreDesc = huResult[i][j].ToInt32() + "倍";
                            }
                        }
                    }
                    moreUserDetailInfo.huInfos.Add(morePatterns);
                }
            }

            JsonData birdResults = birdResult["zhaniaoDesc"];
            //鸟牌分析
            moreUserDetailInfo.birdResultInfos = new List<MorePatterns>();
            for (int i = 0; i < birdResults.Count; i++)
            {
                if (birdResults[i] != null)
                {
                    MorePatterns birdPatterns = new MorePatterns();
                    for (int j = 0; j < birdResults[i].Count; j++)
                    {
                        if (j == 0)
                        {
                            birdPatterns.desc = birdResults[i][j].ToString();
                        }
                        if (j == 1)
                        {
                            // Bird entries use the same signed multiplier format as the hu entries
                            // above.
                            if (birdResults[i][j].ToInt32() > 0)
                            {
                                birdPatterns.scoreDesc = "+" + birdResults[i][j].ToInt32() + "倍";
                            }
                            else
                            {
                                birdPatterns.scoreDesc = birdResults[i][j].ToInt32() + "倍";
                            }
                        }
                    }
                    moreUserDetailInfo.birdResultInfos.Add(birdPatterns);
                }
            }
        }
    }
}
