/*
 * A panel that starts hidden, shows or hides by toggling its GameObject, and registers a
 * UISystemInfoMediator with itself as the view.
 */
using UnityEngine;
using PureMVC.Interfaces;
using UnityEngine.UI;
using PureMVC.Patterns;

namespace Assets.Scripts.Game.View
{
    public class UISystemInfoPanel : Panel
    {
        public const string UISystemInfoMediatorName = "UISystemInfoMediatorName";

        protected override void InitPanel()
        {
            this.Show(false);
        }

        protected override void InitDataAndSetComponentState()
        {
        }

        public void Show(bool isShow)
        {
            gameObject.SetActive(isShow);
        }

        protected override void RegisterComponent()
        {
        }

        protected override void RegisterMediator()
        {
            // The mediator is registered under this class's own name constant, not under
            // UISystemInfoMediator.NAME.
            this.AddMediator(new UISystemInfoMediator(UISystemInfoMediatorName, this));
        }
    }
}
