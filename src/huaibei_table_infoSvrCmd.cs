/*
 * After the base player data is created, this rebuilds each seat's la/zuo/pao counts and the
 * la/pao/zuo configuration from the table info result, then stores both on the table data. The
 * parsing has the same shape as the score and config handling in the table call command, but it
 * reads the keys zuo, la, pao and zuo_la_pao_cfg, and it writes directly rather than through a
 * notification callback.
 */
using System.Collections.Generic;
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class huaibei_table_infoSvrCmd : table_infoSvrCmd
{
    protected override void CreatePlayersData()
    {
        // Base player creation runs before the la/zuo/pao parsing.
        base.CreatePlayersData();
        
        ParseLaZuoPaoData();
    }
    
    private void ParseLaZuoPaoData()
    {
        LaPaoZuoData laZuoPaoData = new LaPaoZuoData();
        laZuoPaoData.dataDict = new Dictionary<int, LaPaoZuoItemData>();
        
        // Each array is optional and indexed by server seat. For example, zuo [0,2,1] stores
        // zuoCount 0, 2 and 1 under the view positions of seats 0, 1 and 2. A seat missing from
        // one array keeps that count at its default.
        if(mResult["zuo"]!=null)
        {
            for(int i=0;i<mResult["zuo"].Count;i++)
            {
                int viewPos = mGameTableProxy.GetViewPos(i);
                if(!laZuoPaoData.dataDict.ContainsKey(viewPos)) 
                {
                    LaPaoZuoItemData itemData = new LaPaoZuoItemData();
                    laZuoPaoData.dataDict.Add(viewPos,itemData);
                }
                laZuoPaoData.dataDict[viewPos].zuoCount = mResult["zuo"][i].ToInt32();
            }
        }
        
        if(mResult["la"]!=null)
        {
            for(int i=0;i<mResult["la"].Count;i++)
            {
                int viewPos = mGameTableProxy.GetViewPos(i);
                if(!laZuoPaoData.dataDict.ContainsKey(viewPos)) 
                {
                    LaPaoZuoItemData itemData = new LaPaoZuoItemData();
                    laZuoPaoData.dataDict.Add(viewPos,itemData);
                }
                laZuoPaoData.dataDict[viewPos].laCount = mResult["la"][i].ToInt32();
            }
        }
        
        if(mResult["pao"]!=null)
        {
            for(int i=0;i<mResult["pao"].Count;i++)
            {
                int viewPos = mGameTableProxy.GetViewPos(i);
                if(!laZuoPaoData.dataDict.ContainsKey(viewPos)) 
                {
                    LaPaoZuoItemData itemData = new LaPaoZuoItemData();
                    laZuoPaoData.dataDict.Add(viewPos,itemData);
                }
                laZuoPaoData.dataDict[viewPos].paoCount = mResult["pao"][i].ToInt32();
            }
        }
        
        // configData is always created, so laZuoPaoConfigData is non-null after this even without
        // a cfg. In that case its defaults and lists stay unset.
        LaPaoZuoConfigData configData = new LaPaoZuoConfigData();
        if(mResult["zuo_la_pao_cfg"]!=null)
        {
            JsonData cfg = mResult["zuo_la_pao_cfg"];
            if(cfg["def_la"]!=null)
                configData.defLa = cfg["def_la"].ToInt32();
            if(cfg["def_pao"]!=null)
                configData.defPao = cfg["def_pao"].ToInt32();
            if(cfg["def_zuo"]!=null)
                configData.defZuo = cfg["def_zuo"].ToInt32();
            
            if(cfg["las"]!=null)
            {
                configData.laList = new List<int>();
                for(int i=0;i<cfg["las"].Count;i++)
                {
                    configData.laList.Add(cfg["las"][i].ToInt32());
                }
            }
            
            if(cfg["paos"]!=null)
            {
                configData.paoList = new List<int>();
                for(int i=0;i<cfg["paos"].Count;i++)
                {
                    configData.paoList.Add(cfg["paos"][i].ToInt32());
                }
            }
            
            if(cfg["zuos"]!=null)
            {
                configData.zuoList = new List<int>();
                for(int i=0;i<cfg["zuos"].Count;i++)
                {
                    configData.zuoList.Add(cfg["zuos"][i].ToInt32());
                }
            }
        }
        
        // Both assignments replace any earlier values on the table data.
        mGameTableProxy.GetGameTableData.laZuoPaoData = laZuoPaoData;
        mGameTableProxy.GetGameTableData.laZuoPaoConfigData = configData;
    }
}
