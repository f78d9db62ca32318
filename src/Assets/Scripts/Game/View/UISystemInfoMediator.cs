/*
 * Forwards the RoundResult notification to the system info panel so that it resets after each
 * round. The panel registers this mediator itself and passes itself as the view component.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
namespace Assets.Scripts.Game.View
{
    /// <summary>
    /// 系统状态操作
    /// </summary>

    public class UISystemInfoMediator : Mediator
    {
        //名称常量
        public new static string NAME = "UISystemInfoMediator";

        public UISystemInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
        {

        }

        /// <summary>
        /// This casts with as, so a view component that is not a UISystemInfoPanel yields null, and
        /// the RoundResult handler then throws when it calls OnReset.
        /// </summary>
        protected UISystemInfoPanel GetUISystemInfoPanel
        {
            get { return ViewComponent as UISystemInfoPanel; }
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

            ret.Add("null");
            ret.Add("RoundResult");
            return ret.ToArray();
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "RoundResult":
                    GetUISystemInfoPanel.OnReset();
                    break;

            }
        }

        #endregion

    }
}
