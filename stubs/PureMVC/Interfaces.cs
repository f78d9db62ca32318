// Stand-in for PureMVC's PureMVC.Interfaces: the contracts of notifications, commands, mediators, proxies and the facade.
using System;

namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        /// <summary>
        /// Read-only here, as is Type; in PureMVC's INotification both Body and Type also have
        /// setters.
        /// </summary>
        object Body { get; }
        string Type { get; }
    }

    public interface INotifier
    {
        void SendNotification(string notificationName, object body = null, string type = null);
    }

    public interface ICommand : INotifier
    {
        void Execute(INotification notification);
    }

    public interface IMediator : INotifier
    {
        string MediatorName { get; }
        object ViewComponent { get; set; }
        string[] ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
        void OnRemove();
    }

    public interface IProxy : INotifier
    {
        string ProxyName { get; }
        object Data { get; set; }
        void OnRegister();
        void OnRemove();
    }

    public interface IFacade : INotifier
    {
        void RegisterProxy(IProxy proxy);
        IProxy RetrieveProxy(string proxyName);
        IProxy RemoveProxy(string proxyName);
        bool HasProxy(string proxyName);
        void RegisterCommand(string notificationName, Func<ICommand> factory);
        void RemoveCommand(string notificationName);
        bool HasCommand(string notificationName);
        void RegisterMediator(IMediator mediator);
        IMediator RetrieveMediator(string mediatorName);
        IMediator RemoveMediator(string mediatorName);
        bool HasMediator(string mediatorName);
    }
}
