// Stand-in for PureMVC's PureMVC.Patterns.*: the facade singleton, notifications and the notifier, and the command, mediator and proxy base classes.
using System;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns.Facade
{
    public class Facade : IFacade
    {
        protected static IFacade instance;
        protected Model model;
        protected View view;
        protected Controller controller;

        /// <summary>
        /// Unlike PureMVC's Facade, whose constructor throws if a facade already exists and stores
        /// itself as the instance, this one leaves instance untouched, so only GetInstance sets it.
        /// </summary>
        public Facade() { InitializeFacade(); }

        public static IFacade GetInstance(Func<IFacade> factory) => instance ??= factory();

        protected virtual void InitializeFacade()
        {
            InitializeModel();
            InitializeController();
            InitializeView();
        }

        protected virtual void InitializeModel() { model ??= new Model(); }
        protected virtual void InitializeController() { controller ??= new Controller(view ??= new View()); }
        protected virtual void InitializeView() { view ??= new View(); }

        public void RegisterProxy(IProxy proxy) => model.RegisterProxy(proxy);
        public IProxy RetrieveProxy(string proxyName) => model.RetrieveProxy(proxyName);
        public IProxy RemoveProxy(string proxyName) => model.RemoveProxy(proxyName);
        public bool HasProxy(string proxyName) => model.HasProxy(proxyName);

        public void RegisterCommand(string notificationName, Func<ICommand> factory) => controller.RegisterCommand(notificationName, factory);
        public void RemoveCommand(string notificationName) => controller.RemoveCommand(notificationName);
        public bool HasCommand(string notificationName) => controller.HasCommand(notificationName);

        public void RegisterMediator(IMediator mediator) => view.RegisterMediator(mediator);
        public IMediator RetrieveMediator(string mediatorName) => view.RetrieveMediator(mediatorName);
        public IMediator RemoveMediator(string mediatorName) => view.RemoveMediator(mediatorName);
        public bool HasMediator(string mediatorName) => view.HasMediator(mediatorName);

        public void SendNotification(string notificationName, object body = null, string type = null) =>
            view.NotifyObservers(new Observer.Notification(notificationName, body, type));
    }
}

namespace PureMVC.Patterns.Observer
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; }
        public object Body { get; }
        public string Type { get; }

        public override string ToString() => $"Notification Name: {Name} Body: {Body} Type: {Type}";
    }

    public class Notifier : INotifier
    {
        protected IFacade Facade => global::PureMVC.Patterns.Facade.Facade.GetInstance(() => new global::PureMVC.Patterns.Facade.Facade());

        public virtual void SendNotification(string notificationName, object body = null, string type = null) =>
            Facade.SendNotification(notificationName, body, type);
    }
}

namespace PureMVC.Patterns.Command
{
    public class SimpleCommand : Observer.Notifier, ICommand
    {
        public virtual void Execute(INotification notification) { }
    }
}

namespace PureMVC.Patterns.Mediator
{
    public class Mediator : Observer.Notifier, IMediator
    {
        public const string NAME = "Mediator";

        public Mediator(string mediatorName, object viewComponent = null)
        {
            MediatorName = mediatorName ?? NAME;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; protected set; }
        public object ViewComponent { get; set; }

        public virtual string[] ListNotificationInterests() => new string[0];
        public virtual void HandleNotification(INotification notification) { }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }
}

namespace PureMVC.Patterns.Proxy
{
    public class Proxy : Observer.Notifier, IProxy
    {
        public const string NAME = "Proxy";

        public Proxy(string proxyName, object data = null)
        {
            ProxyName = proxyName ?? NAME;
            Data = data;
        }

        public string ProxyName { get; protected set; }
        public object Data { get; set; }

        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }
}
