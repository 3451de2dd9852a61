using System.ComponentModel;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.Weeble.Views
{
    /// <summary>
    /// Sets itself as the view's data context and listens for WeebitCreatedEvent.
    /// </summary>
    public class WeeblePresentationModel : INotifyPropertyChanged
    {
        private readonly IEventAggregator eventAggregator;

        public WeeblePresentationModel(IWeebleEditor view, IEventAggregator eventAggregator)
        {
            View = view;
            View.SetModel(this);
            this.eventAggregator = eventAggregator;
            // UIThread delivery lets the handler touch the view even when the event is published
            // from another thread.
            this.eventAggregator.GetEvent<WeebitCreatedEvent>().Subscribe(WeebitCreated, ThreadOption.UIThread);
        }

        private IWeebleEditor _view;

        public IWeebleEditor View
        {
            get { return _view; }
            set { _view = value; }
        }

        public void WeebitCreated(WeebitData weebit)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
