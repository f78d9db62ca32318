/*
 * Handles entering the hall: registers LotteryProxy and TeachGuideProxy, then opens or closes the
 * teach guide according to GameSetting.isCloseTeach. It then hides the tips loader, shows the
 * loading screen and transfers to the Hall scene with MainUI.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class EnterHallCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        ApplicationFacade.Instance.RetrieveProxyAndRegister<LotteryProxy>();
        ApplicationFacade.Instance.CreateUIHandle("TeachGuideUI", null, UIManager.UIOpenAction.DestorySameLayer);
        TeachGuideProxy teachGuideProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>();
        if(GameSetting.isCloseTeach)
        {
            teachGuideProxy.CloseTeachGuide();
        }
        else
        {
            UIManager.ShowUI("TeachGuideUI");
            teachGuideProxy.OpenTeachGuide();
        }
        SendNotification("HideTipsLoading");
        
        // 显示常驻界面
        SendNotification(LoadingNotification.LoadingShow);
        // LoadingShow is handled by LoadingUIMediator, which shows LoadingUI and its avatar before
        // this scene transfer starts.
        SceneMgr.Instance.TransferToScene(SceneName.Hall, "MainUI", null);
    }
}
