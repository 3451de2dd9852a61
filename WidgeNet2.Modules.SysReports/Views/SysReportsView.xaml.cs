/*
 * WPF user control that receives its presentation model through an interface and binds to it.
 */
using System.Windows;
using System.Windows.Controls;
using WidgeNet2.Modules.SysReports;

namespace WidgeNet2.Modules.SysReports.Views
{
    public partial class SysReportsView : UserControl, ISysReportsView
    {
        public SysReportsView()
        {
            InitializeComponent();
        }

        public void SetModel(SysReportsPresentationModel model)
        {
            // Setting DataContext makes the model the source for this control's data bindings.
            this.DataContext = model;
        }
    }

    public interface ISysReportsView
    {
        void SetModel(SysReportsPresentationModel model);
    }
}
