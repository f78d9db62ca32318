/*
 * After base parsing, each infos[i].roundResultUI is turned into a settlement detail and attached
 * to the m_data.infos entry at the same index.
 */
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class huaibei_round_resultSvrCmd : round_resultSvrCmd
{
    protected override void SetData()
    {
        base.SetData();

        JsonData infos = mResult["infos"];
        if (infos != null)
        {
            for (int i = 0; i < infos.Count; ++i)
            {
                // An entry is skipped when its roundResultUI is missing, when its index is beyond
                // m_data.infos or when that slot is null. The two arrays may therefore differ in
                // length.
                if (infos[i]["roundResultUI"] != null && i < m_data.infos.Count && m_data.infos[i] != null)
                {
                    SettlementDetailData detailData = SvrFieldUtility.GetCommonSettlementDetail(infos[i]["roundResultUI"]);
                    m_data.infos[i].settlementDetailData = detailData;
                }
            }
        }
    }

}
