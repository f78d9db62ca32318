/*
 * Extends the lose command for the local player. After base setup, a draw result (isLiuJu) copies
 * winMode onto tableWinData and sets winNum to 0, and then the hu and gang pattern display strings
 * are attached to tableWinData. After the base step, a draw for the local player also queues the
 * draw animation. Results for other players pass through to the base command unchanged.
 */
using System.Collections.Generic;
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class huaibei_loseSvrCmd : loseSvrCmd
{
    protected override void ExecuteStep()
    {
        // The base step runs first, so the draw animation notification is queued after everything
        // the base step queues.
        base.ExecuteStep();   
        ShowLiuJuAnim();
    }

    protected override void SetData()
    {
        base.SetData();
        if(isSelf)
        {
            if(isLiuJu)
            {
                // tableWinData is dereferenced here without a check, so it must already exist
                // whenever isSelf holds.
                mGameTableProxy.GetGameTableData.tableWinData.winMode = mResult["winMode"].ToInt32();
                mGameTableProxy.GetGameTableData.tableWinData.winNum = 0;
            }
            // The parsed info replaces any earlier moreUserDetials on the current win record,
            // whether or not the round was a draw.
            MoreUserDetailInfo info = ParseWinData();
            mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials = info;
        }
        
    }


    protected void ShowLiuJuAnim()
    {
        if(isSelf)
        {
            if(isLiuJu)
            {
                AddTransNotify(NotifyName.Huaibei.ShowLiuJuAnim);
            }
        }
    }

    /// <summary>
    /// Builds display strings from mResult. huInfos is set only when detail.patterns exists, and
    /// gangInfos only when gangPatterns exists, so either may stay unset. In every entry, element 0
    /// is the description and element 1 the score. Hu scores are normalised through ToInt32, while
    /// gang scores keep the JSON value's text.
    /// </summary>
    private MoreUserDetailInfo ParseWinData()
    {
        MoreUserDetailInfo info = new MoreUserDetailInfo();

        JsonData detailData = mResult["detail"];
        if (detailData != null)
        {
            
            JsonData patterns = detailData["patterns"];
            if (patterns != null)
            {
                info.huInfos = new List<MorePatterns>();
                for (int i = 0; i < patterns.Count; ++i)
                {
                    JsonData pattern = patterns[i];
                    MorePatterns fanPatterns = new MorePatterns();
                    for (int j = 0; j < pattern.Count; ++j)
                    {
                        if (j == 0)
                        {
                            fanPatterns.desc = pattern[j].ToString();
                        }
                        else if (j == 1)
                        {
                            fanPatterns.scoreDesc = pattern[j].ToInt32().ToString();
                        }
                    }

                    info.huInfos.Add(fanPatterns);
                }
            }
        }

        JsonData gangPatterns = mResult["gangPatterns"];
        if (gangPatterns != null)
        {
            info.gangInfos = new List<MorePatterns>();
            for (int i = 0; i < gangPatterns.Count; ++i)
            {
                MorePatterns fanPatterns = new MorePatterns();
                for (int j = 0; j < gangPatterns[i].Count; ++j)
                {
                    if (j == 0)
                    {
                        fanPatterns.desc = gangPatterns[i][j].ToString();
                    }
                    if (j == 1)
                    {
                        fanPatterns.scoreDesc = gangPatterns[i][j].ToString();
                    }
                }
                info.gangInfos.Add(fanPatterns);
            }
        }

        return info;
    }



}
