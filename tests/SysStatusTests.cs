/*
 * Wires a real event aggregator, status service, status presentation model and WeebitService
 * together, then adds a duplicate weebit name. The window must then show exactly one line, an
 * error from the sender "WeebitSvc".
 */
using Microsoft.Practices.Composite.Events;
using WidgeNet2.Modules.SysStatus.Services;
using WidgeNet2.Modules.SysStatus.Views;
using WidgeNet2.Modules.Weebit.Services;
using Xunit;

namespace WidgeNet2.Tests
{
    public class SysStatusTests : DataFileTest
    {
        private class TestSysStatusView : ISysStatusView
        {
            public void SetModel(SysStatusPresentationModel model)
            {
            }
        }

        [Fact]
        public void FailingServiceCallIsListedInStatusWindow()
        {
            EventAggregator events = new EventAggregator();
            SysStatusService statusService = new SysStatusService(events);
            SysStatusPresentationModel statusModel = new SysStatusPresentationModel(new TestSysStatusView(), statusService, events);
            WeebitService weebits = new WeebitService(events, statusService);
            // The first add must succeed without a status line, since Assert.Single counts every
            // line; DataFileTest's file deletion keeps it from being a duplicate of an earlier
            // test's data.
            weebits.NewWeebit(Weebit("bolt", "hex bolt"));

            weebits.NewWeebit(Weebit("bolt", "other bolt"));

            string line = Assert.Single(statusModel.StatusLines);
            Assert.StartsWith("Error  WeebitSvc: ", line);
        }
    }
}
