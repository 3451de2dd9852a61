/*
 * Republishes each incoming StatusMsg as a StatusMsgReceivedEvent on the shared event aggregator,
 * so subscribers get status updates without referencing this service.
 */
using Microsoft.Practices.Composite.Events;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.SysStatus.Services
{
    public class SysStatusService : ISysStatusService
    {
        private readonly IEventAggregator eventAggregator;

        public SysStatusService(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public void ProcessMessage(StatusMsg msg)
        {
            eventAggregator.GetEvent<StatusMsgReceivedEvent>().Publish(msg);
        }
    }
}
