/*
 * Tears down the local table when a player leaves a game. Transactions and timers are stopped
 * first, so queued animations and pending deal callbacks cannot fire against data that is being
 * reset. Then LeaveTable is broadcast, the table-related proxies and panels are reset, and picture
 * loading is reset last.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using PureMVC.Patterns.Observer;
using UnityEngine;

//------------------------ 退出桌子 回到牌局 -----------------
// GameEntry场景的ExitTable
public class EndTableGameCommand : SimpleCommand 
{
    public override void Execute(INotification notification)
    {

        TransMgr.Instance.Dispose();
        Timer.CancelAllRegisteredTimers();

        SendNotification("LeaveTable");

        RoundResultProxy resultProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoundResultProxy>();
        if(resultProxy != null){
            resultProxy.OnReset();
        }
        ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().OnReset();
        ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData.ClearLoc();

        HuanSanZhangProxy hsz = ApplicationFacade.Instance.RetrieveProxyAndRegister<HuanSanZhangProxy>();
        if(hsz != null){
            hsz.Reset();
        }
        JuBaoPenProxy juBaoPen = ApplicationFacade.Instance.RetrieveProxyAndRegister<JuBaoPenProxy>();
        if(juBaoPen != null)
            juBaoPen.OnReset();

        SendNotification("ResetOwnCamera");

        // Panels stay registered after a reset, so the same panel objects serve the next game;
        // only DisposeAllPanel removes them.
        GameTableMgr.ResetAllPanel();

        UIManager.ResetModuleComponet("GameUIPanel");
        
        Singleton<PicLoadManager>.instance.OnGameReset();
    }
}
