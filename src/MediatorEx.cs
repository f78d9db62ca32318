/*
 * A PureMVC mediator base with a settable name and view component, no notification interests and
 * empty handlers, for subclasses to override as needed.
 */
using PureMVC.Patterns.Observer;
using PureMVC.Interfaces;

 
public class MediatorEx : Notifier, IMediator
    {
        #region IMediator Members

        public string MediatorName { get;  set; }
        public object ViewComponent { get;  set; }
  
        public virtual string[] ListNotificationInterests() { 
          
            return new string[0]; 
        }

        public virtual void HandleNotification( INotification notification ){}

        public virtual void OnRegister(){}
        public virtual void OnRemove(){}
        #endregion
    }
