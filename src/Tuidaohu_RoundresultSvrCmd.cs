/*
 * Attaches a settlement detail to round-result entries, read from the raw JSON. For each infos
 * element that has a roundResultUI node and a matching m_data entry, it reads huTitle and turns
 * each huPattern array into a SettlementPatterns. It turns each huSimpleDesc group into a
 * SettlementMoreDetail of MorePatterns, then stores the built detail on that entry, replacing any
 * earlier one.
 */
using System.Collections.Generic;
using LitJson;

public class Tuidaohu_RoundresultSvrCmd : round_resultSvrCmd
{
    protected override void SetData()
    {
        base.SetData();
        JsonData infos = mResult["infos"];
        if (infos != null)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                if (infos[i]["roundResultUI"] != null)
                {
                    // JSON entries whose index is past the end of m_data.infos, or whose m_data
                    // entry is null, are skipped.
                    if (i < m_data.infos.Count && m_data.infos[i] != null)
                    {
                        JsonData roundResultUI = infos[i]["roundResultUI"];
                        SettlementDetailData settlementDetailData = new SettlementDetailData();
                        // Once roundResultUI exists, huTitle, huPattern and huSimpleDesc are read
                        // without null checks.
                        settlementDetailData.titleDesc = roundResultUI["huTitle"].ToString();
                        settlementDetailData.patternDatas = new List<SettlementPatterns>();
                        for (int j = 0; j < roundResultUI["huPattern"].Count; j++)
                        {
                            JsonData pattenInfo = roundResultUI["huPattern"][j];
                            SettlementPatterns pattern = new SettlementPatterns();
                            // Each huPattern element is a positional array [name, score, flag].
                            // For example, ["X", 8, 1] gives fanName X, score 8 and isMultip true.
                            // A flag other than 1, or a missing third item, leaves isMultip false.
                            // Items after index 2 are ignored.
                            for (int k = 0; k < pattenInfo.Count; k++)
                            {
                                if (k == 0)
                                {
                                    pattern.fanName = pattenInfo[k].ToString();
                                }
                                else if (k == 1)
                                {
                                    pattern.score = pattenInfo[k].ToInt32();
                                }
                                else if (k == 2)
                                {
                                    int multip = pattenInfo[k].ToInt32();
                                    if (multip == 1)
                                    {
                                        pattern.isMultip = true;
                                    }
                                }
                            }

                            settlementDetailData.patternDatas.Add(pattern);
                        }

                        settlementDetailData.moreDetailDatas = new List<SettlementMoreDetail>();
                        // huSimpleDesc is an array of groups, each an array of items, and each
                        // group yields one SettlementMoreDetail.
                        for (int j = 0; j < roundResultUI["huSimpleDesc"].Count; j++)
                        {
                            SettlementMoreDetail moredetail = new SettlementMoreDetail();
                            moredetail.detailItemList = new List<MorePatterns>();
                            JsonData pattenData = roundResultUI["huSimpleDesc"][j];
                            for (int k = 0; k < pattenData.Count; k++)
                            {
                                MorePatterns pattern = new MorePatterns();
                                // Each item is [desc, count]. A count of 3 becomes the scoreDesc
                                // "3倍", and any further items are ignored.
                                for (int l = 0; l < pattenData[k].Count; l++)
                                {
                                    if (l == 0)
                                    {
                                        pattern.desc = pattenData[k][l].ToString();
                                    }

                                    if (l == 1)
                                    {
                                        int tempCount = pattenData[k][l].ToInt32();
                                        pattern.scoreDesc = tempCount + "倍";
                                    }
                                }

                                moredetail.detailItemList.Add(pattern);
                            }

                            settlementDetailData.moreDetailDatas.Add(moredetail);
                        }

                        m_data.infos[i].settlementDetailData = settlementDetailData;
                    }
                }

            }
        }
    }
}
