using Microsoft.Practices.Composite.Events;
using Unity;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.SysStatus.Views
{
    public class SysStatusPresentationModel
    {
        private readonly ISysStatusService sysstatusService; 
        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// The view is handed its model here, so resolving this class yields a fully wired view.
        /// </summary>
        public SysStatusPresentationModel( ISysStatusView view,
            ISysStatusService sysstatusService, IEventAggregator eventAggregator )
        {
            View = view;
            // Must run before the view is shown, otherwise its bindings have no DataContext.
            View.SetModel(this);
            this.sysstatusService = sysstatusService;

            this.eventAggregator = eventAggregator;
        }

        public ISysStatusView View { get; set; }

        public void NewStatusReceived( StatusMsg  msg)
        {
        }
    }
}
