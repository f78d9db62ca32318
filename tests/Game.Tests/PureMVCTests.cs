namespace Game.Tests
{
    [Collection("Program")]
    public class PureMVCTests
    {
        [Fact]
        public void NotificationByNameReachesRegisteredCommandAndMediator()
        {
            // The program's facade, with the commands its start registered (ApplicationFacade.RegisterCmd).
            var facade = ApplicationFacade.Instance;
            // ReqQuickStartCommand (registered for "QuickStartCliSend") answers with "ReqQuickStartCliSend";
            // the network command behind that name is taken out so that only the mediator sees it.
            facade.RemoveCommand("ReqQuickStartCliSend");
            var mediator = new Heard("QuickStartCliSend", "ReqQuickStartCliSend");
            try
            {
                facade.SendNotification("QuickStartCliSend");
                // The command was registered first, so it runs first and its notification arrives before the original.
                Assert.Equal(new[] { "ReqQuickStartCliSend", "QuickStartCliSend" }, mediator.Notes.Select(n => n.Name));
                facade.RemoveMediator(mediator.MediatorName);
                facade.SendNotification("QuickStartCliSend");
                Assert.Equal(2, mediator.Notes.Count);
            }
            finally
            {
                facade.RemoveMediator(mediator.MediatorName);
                facade.RegisterCmd();   // puts the network command back
            }
        }
    }
}
