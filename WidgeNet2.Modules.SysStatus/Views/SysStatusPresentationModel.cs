/*
 * Backs the status view. On construction it hands itself to the view and subscribes to
 * StatusMsgReceivedEvent, then appends each published message to StatusLines as one formatted text
 * line. ThreadOption.UIThread delivers each message on the UI thread, so the view-bound collection
 * changes only there.
 */
using System.Collections.ObjectModel;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Unity;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.SysStatus.Views
{
    public class SysStatusPresentationModel
    {
        private readonly ISysStatusService sysstatusService; 
        private readonly IEventAggregator eventAggregator;
        private readonly ObservableCollection<string> statusLines = new ObservableCollection<string>();

        public SysStatusPresentationModel( ISysStatusView view,
            ISysStatusService sysstatusService, IEventAggregator eventAggregator )
        {
            View = view;
            // The view takes this model as its DataContext here, and statusLines is already
            // initialized, so bindings find StatusLines at once.
            View.SetModel(this);
            this.sysstatusService = sysstatusService;

            this.eventAggregator = eventAggregator;
            this.eventAggregator.GetEvent<StatusMsgReceivedEvent>().Subscribe(NewStatusReceived, ThreadOption.UIThread);
        }

        public ISysStatusView View { get; set; }

        /// <summary>
        /// One line per message, newest last; StatusMsg has public fields, which WPF cannot bind.
        /// </summary>
        public ObservableCollection<string> StatusLines
        {
            get { return statusLines; }
        }

        public void NewStatusReceived( StatusMsg  msg)
        {
            // Example: state Ok, sender Db and msg Up give "Ok  Db: Up", with two spaces after the
            // state.
            statusLines.Add(string.Format("{0}  {1}: {2}", msg.state, msg.sender, msg.msg));
        }
    }
}
