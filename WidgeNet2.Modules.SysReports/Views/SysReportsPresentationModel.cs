/*
 * Holds a view and, on construction, passes itself to that view so the view can bind to it.
 */
using WidgeNet2.Modules.SysReports.Views;

namespace WidgeNet2.Modules.SysReports.Views
{
    public class SysReportsPresentationModel
    {
        public SysReportsPresentationModel(ISysReportsView view)
        {
            View = view;
            View.SetModel(this);
        }

        public ISysReportsView View { get; set; }
    }
}
