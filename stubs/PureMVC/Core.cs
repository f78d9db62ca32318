// Stand-in for PureMVC's PureMVC.Core: the model (proxies), the view (mediators and the observers of each notification name) and the controller (commands).
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class Model
    {
        readonly Dictionary<string, IProxy> proxies = new Dictionary<string, IProxy>();

        public void RegisterProxy(IProxy proxy)
        {
            proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName) => proxyName != null && proxies.TryGetValue(proxyName, out var p) ? p : null;

        public bool HasProxy(string proxyName) => proxyName != null && proxies.ContainsKey(proxyName);

        public IProxy RemoveProxy(string proxyName)
        {
            if (proxyName == null || !proxies.Remove(proxyName, out var proxy)) return null;
            proxy.OnRemove();
            return proxy;
        }
    }

    public class View
    {
        readonly Dictionary<string, IMediator> mediators = new Dictionary<string, IMediator>();
        readonly Dictionary<string, List<(object context, Action<INotification> callback)>> observers = new Dictionary<string, List<(object, Action<INotification>)>>();

        public void RegisterObserver(string notificationName, object context, Action<INotification> callback)
        {
            if (!observers.TryGetValue(notificationName, out var list)) observers[notificationName] = list = new List<(object, Action<INotification>)>();
            list.Add((context, callback));
        }

        public void RemoveObserver(string notificationName, object context)
        {
            if (!observers.TryGetValue(notificationName, out var list)) return;
            list.RemoveAll(o => o.context == context);
            if (list.Count == 0) observers.Remove(notificationName);
        }

        // Delivers over a copy, so observers added or removed while delivering do not disturb it.
        public void NotifyObservers(INotification notification)
        {
            if (notification.Name == null || !observers.TryGetValue(notification.Name, out var list)) return;
            foreach (var o in list.ToArray()) o.callback(notification);
        }

        // A mediator registered under a name already in use replaces the earlier one.
        public void RegisterMediator(IMediator mediator)
        {
            // PureMVC itself ignores a mediator whose name is already registered and keeps the
            // earlier one; here the earlier one is removed first, with its observers and OnRemove.
            RemoveMediator(mediator.MediatorName);
            mediators[mediator.MediatorName] = mediator;
            foreach (var name in mediator.ListNotificationInterests() ?? new string[0]) RegisterObserver(name, mediator, mediator.HandleNotification);
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(string mediatorName) => mediatorName != null && mediators.TryGetValue(mediatorName, out var m) ? m : null;

        public bool HasMediator(string mediatorName) => mediatorName != null && mediators.ContainsKey(mediatorName);

        public IMediator RemoveMediator(string mediatorName)
        {
            if (mediatorName == null || !mediators.Remove(mediatorName, out var mediator)) return null;
            foreach (var name in mediator.ListNotificationInterests() ?? new string[0]) RemoveObserver(name, mediator);
            mediator.OnRemove();
            return mediator;
        }
    }

    public class Controller
    {
        readonly View view;
        readonly Dictionary<string, Func<ICommand>> commands = new Dictionary<string, Func<ICommand>>();

        public Controller(View view) { this.view = view; }

        // Each notification gets a new command from the factory registered for its name.
        public void ExecuteCommand(INotification notification)
        {
            if (commands.TryGetValue(notification.Name, out var factory)) factory().Execute(notification);
        }

        public void RegisterCommand(string notificationName, Func<ICommand> factory)
        {
            if (!commands.ContainsKey(notificationName)) view.RegisterObserver(notificationName, this, ExecuteCommand);
            commands[notificationName] = factory;
        }

        public bool HasCommand(string notificationName) => notificationName != null && commands.ContainsKey(notificationName);

        public void RemoveCommand(string notificationName)
        {
            if (notificationName != null && commands.Remove(notificationName)) view.RemoveObserver(notificationName, this);
        }
    }
}
