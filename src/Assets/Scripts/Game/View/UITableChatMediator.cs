/*
 * Routes table chat notifications to UITableChatPanel: ShowTableChat rebuilds and opens the panel,
 * while HideTableChat and ShowBuyHorseResult both close it. The panel sends HideTableChat itself
 * after a chat choice, so every click comes back through this mediator to hide the panel.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
namespace Assets.Scripts.Game.View
{
    /// <summary>
    /// 牌桌聊天操作
    /// </summary>

    public class UITableChatMediator : Mediator
    {
        //名称常量
        public new static string UITableChatMediatorName = "UITableChatMediatorName";

        public UITableChatMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
        {


        }

        protected UITableChatPanel GetUITableChatPanel
        {
            get { return ViewComponent as UITableChatPanel; }
        }

        #region 重写

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public override string[] ListNotificationInterests()
        {
            List<string> ret = new List<string>();

            ret.Add("ShowTableChat");
            ret.Add("HideTableChat");
            ret.Add("ShowBuyHorseResult");
            return ret.ToArray();
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "ShowTableChat":
                    // InitTableChat calls Show(true) before rebuilding its lists, so no separate
                    // show call is needed here.
                    GetUITableChatPanel.InitTableChat();
                    break;
                case "HideTableChat":
                // This case falls through, so a buy-horse result closes the chat exactly as a hide
                // request does.
                case "ShowBuyHorseResult":
                    GetUITableChatPanel.Show(false);
                    break;
            }
        }

        #endregion

    }
}
