using System.Collections.Generic;
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class huaibei_table_callSvrCmd : table_callSvrCmd
{

    /// <summary>
    /// Base parsing runs first, then the action string is compared against the two la/pao/zuo
    /// actions. Any other action is left entirely to the base command.
    /// </summary>
    protected override void ParseJsonAction()
    {
        base.ParseJsonAction();

        if(result["action"].ToString() == "zuo_la_pao_cfg")
        {
            startZuoLaPaoCfgAction();
        }
        else if(result["action"].ToString() == "zuo_la_pao_scores")
        {
            zuoLaPaoScoreAction();
        }

    }

    protected override void CrapshootAction()
    {
        DirectionInfo info = new DirectionInfo();
        /**
        * 加上这个笨方法，应为数据需要在viewcmd上提前创建
        *  */
        mGameTableProxy.GetGameTableData.zuanViewPos = mGameTableProxy.GetViewPos(result["seatId"].ToInt32());
        
        // SetDiretion receives the view position, while SetCurDiretion below receives the raw
        // server seatId, so the two notifications carry different seat numbering.
        info.currDirect = mGameTableProxy.GetGameTableData.zuanViewPos;
        AddTransNotify("SetDiretion", info);

            
        DirectionInfo info_1 = new DirectionInfo();
        info_1.currDirect = result["seatId"].ToInt32();
        AddTransNotify("SetCurDiretion", info_1);
    }
    
    /// <summary>
    /// Builds the data for the la/pao/zuo selection panel from the timeout and the cfg object. The
    /// config is stored on the table data, and the panel and the user choice indicator are then
    /// shown.
    /// </summary>
    protected virtual void startZuoLaPaoCfgAction()
    {
        ShowLaZuoPaoData data = new ShowLaZuoPaoData();
        // timeout is optional. When it is missing, data.time keeps its default.
        if (result["timeout"] != null)
        {
            data.time = result["timeout"].ToInt32();
        }
        
        LaPaoZuoConfigData configData = new LaPaoZuoConfigData();
        
        // Each default and each option list in cfg is optional. A missing default keeps the
        // field's default value, and a missing list leaves its field unset. When cfg itself is
        // missing, configData stays in its default state.
        if(mResult["cfg"]!=null)
        {
            JsonData cfg = mResult["cfg"];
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

        // The table-data write happens inside the callback passed to AddImmediateNotify, not
        // during parsing.
        AddImmediateNotify(()=> {
            mGameTableProxy.GetGameTableData.laZuoPaoConfigData = configData;
        });

        data.config = configData;
        
        AddTransNotify("ShowLaPaoPanel", data);
        AddTransNotify("ShowUserChoiceBei", null);
    }
    
    /// <summary>
    /// Hides the selection panel, merges the three score arrays into one item per seat, shows the
    /// seat icons and then signals LaPaoZuoDone. Each array is indexed by server seat and converted
    /// to a view position. For example, zuo_scores [1,0] and la_scores [0,2] give seat 0 zuoCount 1
    /// and laCount 0, and seat 1 zuoCount 0 and laCount 2, each keyed by its view position.
    /// </summary>
    protected virtual void zuoLaPaoScoreAction()
    {
        AddTransNotify("HideLaPaoPanel", null);
        AddTransNotify("HideUserChoiceBei", null);

        LaPaoZuoData data = new LaPaoZuoData();
        data.dataDict = new Dictionary<int, LaPaoZuoItemData>();
        if(result["zuo_scores"]!=null)
        {
            for(int i=0;i<result["zuo_scores"].Count;i++)
            {
                int viewPos = mGameTableProxy.GetViewPos(i);
                // An item is created the first time a seat appears in any array, so later arrays
                // fill in the same item. A missing array leaves its count at the default.
                if(!data.dataDict.ContainsKey(viewPos)) 
                {
                    LaPaoZuoItemData itemData = new LaPaoZuoItemData();
                    data.dataDict.Add(viewPos,itemData);
                }
                data.dataDict[viewPos].zuoCount = result["zuo_scores"][i].ToInt32();
                
            }
        }
        
        if(result["la_scores"]!=null)
        {
            for(int i=0;i<result["la_scores"].Count;i++)
            {
                int viewPos = mGameTableProxy.GetViewPos(i);
                if(!data.dataDict.ContainsKey(viewPos)) 
                {
                    LaPaoZuoItemData itemData = new LaPaoZuoItemData();
                    data.dataDict.Add(viewPos,itemData);
                }
                data.dataDict[viewPos].laCount = result["la_scores"][i].ToInt32();
            }
        }
        
        if(result["pao_scores"]!=null)
        {
            for(int i=0;i<result["pao_scores"].Count;i++)
            {
                int viewPos = mGameTableProxy.GetViewPos(i);
                if(!data.dataDict.ContainsKey(viewPos)) 
                {
                    LaPaoZuoItemData itemData = new LaPaoZuoItemData();
                    data.dataDict.Add(viewPos,itemData);
                }
                data.dataDict[viewPos].paoCount = result["pao_scores"][i].ToInt32();
            }
        }
        
        AddTransNotify("ShowUserLaPaoZuoIcon", data);

        // LaPaoZuoDone is queued as an immediate notification after the icon notification is
        // queued.
        AddImmediateNotify("LaPaoZuoDone", null);
    }
}
