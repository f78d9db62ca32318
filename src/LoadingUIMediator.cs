/*
 * Mediates LoadingUI. On LoadingShow it shows the panel and uses JxwAvatarManager to create an
 * avatar and a hat under the panel's Pet node, and on LoadingHide it hides the panel. The
 * "LoadingUI" key ties creation to the cleanup that removes the hat and avatar when the panel
 * fires OnDestroyCallBack.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class LoadingUIMediator : Mediator
{
    public static string NAME = typeof(LoadingUIMediator).ToString();

    public LoadingUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // GetPanel is null without a view component, so the cleanup hook is only attached when a
        // panel is passed in.
        if (viewComponent != null)
        {
            GetPanel.OnDestroyCallBack += () =>
            {
                MonoSingleton<JxwAvatarManager>.Instance.RemoveHat("LoadingUI");
                MonoSingleton<JxwAvatarManager>.Instance.RemoveAvatar("LoadingUI");
            };
        }
    }

    public LoadingUI GetPanel
    {
        get { return ViewComponent as LoadingUI; }
    }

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
        List<string> notiList = new List<string>();
        // LoadingHide's value is "LoadingDestroy", the same string LoginFailCmd sends, so that
        // notification also hides this panel.
        notiList.Add(LoadingNotification.LoadingHide);
        notiList.Add(LoadingNotification.LoadingShow);
        return notiList.ToArray();
    }
    public override void HandleNotification(INotification notification)
    {
        string nName = notification.Name;
        switch (nName)
        {
            case LoadingNotification.LoadingShow:
                UIManager.ShowUI(LoadingUI.Name);
                // Pet must already be set, which LoadingUI.OnCreate does; the avatar is scaled to
                // 300 on each axis and turned 180 degrees about y.
                MonoSingleton<JxwAvatarManager>.Instance.CreateAvatar("LoadingUI", "Avatar/Effects/Fx_Role_Shadow_Main", GetPanel.Pet.transform, new UnityEngine.Vector3(300, 300, 300), UnityEngine.Vector3.zero, new UnityEngine.Vector3(0, 180, 0));
                MonoSingleton<JxwAvatarManager>.Instance.ShowAvatar("LoadingUI", JxwAnimType.NULL, "Load");
                MonoSingleton<JxwAvatarManager>.Instance.CretaeHat("LoadingUI", "Hat004", UnityEngine.Vector3.one, UnityEngine.Vector3.zero, UnityEngine.Vector3.zero);
                break;
            case LoadingNotification.LoadingHide:
                UIManager.HideUI(LoadingUI.Name);
                break;
        }
    }

}
