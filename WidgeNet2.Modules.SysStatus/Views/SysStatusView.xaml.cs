/*
 * Defines the contract the presentation model uses to attach itself to a view. It also provides a
 * WPF UserControl that implements this contract by making the model its DataContext, so XAML
 * bindings resolve against the model.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;

namespace WidgeNet2.Modules.SysStatus.Views
{
    public interface ISysStatusView
    {
        void SetModel(SysStatusPresentationModel model);
    }

    /// <summary>
    /// Interaction logic for SysStatusView.xaml
    /// </summary>
    public partial class SysStatusView : UserControl, ISysStatusView
    {
        public SysStatusView()
        {
            this.InitializeComponent();
        }

        public void SetModel(SysStatusPresentationModel model)
        {
            this.DataContext = model;
        }
    }
}
