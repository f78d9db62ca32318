using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using Xunit;

namespace Game.Tests
{
    [Collection("Program")]
    public class PureMVCTests
    {
        class RecordingMediator : Mediator
        {
            public readonly List<string> Seen = new List<string>();
            public RecordingMediator() : base("PureMVCTests.RecordingMediator") { }
            public override string[] ListNotificationInterests() => new[] { "QuickStartCliSend", "ReqQuickStartCliSend" };
            public override void HandleNotification(INotification notification) => Seen.Add(notification.Name);
        }

        [Fact]
        public void NotificationByNameReachesRegisteredCommandAndMediator()
        {
            // The program's facade, with the commands its start registered (ApplicationFacade.RegisterCmd).
            var facade = ApplicationFacade.Instance;
            // ReqQuickStartCommand (registered for "QuickStartCliSend") answers with "ReqQuickStartCliSend";
            // the network command behind that name is taken out so that only the mediator sees it.
            facade.RemoveCommand("ReqQuickStartCliSend");
            var mediator = new RecordingMediator();
            facade.RegisterMediator(mediator);
            try
            {
                facade.SendNotification("QuickStartCliSend");
                // The command was registered first, so it runs first and its notification arrives before the original.
                Assert.Equal(new[] { "ReqQuickStartCliSend", "QuickStartCliSend" }, mediator.Seen);
                facade.RemoveMediator(mediator.MediatorName);
                facade.SendNotification("QuickStartCliSend");
                Assert.Equal(2, mediator.Seen.Count);
            }
            finally
            {
                facade.RemoveMediator(mediator.MediatorName);
                facade.RegisterCmd();   // puts the network command back
            }
        }
    }
}
