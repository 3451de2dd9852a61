using WidgeNet2.Modules.SysReports.Views;

namespace WidgeNet2.Modules.SysReports.Views
{
    /// <summary>
    /// Presentation model for the reports screen; it hands itself to its view as the data context.
    /// </summary>
    public class SysReportsPresentationModel
    {
        public SysReportsPresentationModel(ISysReporstView view)
        {
            View = view;
            View.SetModel(this);
        }

        public ISysReporstView View { get; set; }
    }
}
