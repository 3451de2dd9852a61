/*
 * WPF user control that meets the view contract by making the given model its data context, so its
 * bindings resolve against that model.
 */
using System.Windows.Controls;

namespace WidgeNet2.Modules.Solution.Views
{
    public partial class SolutionView : UserControl, ISolutionView
    {
        public SolutionView()
        {
            InitializeComponent();
        }

        public void SetModel(SolutionPresentationModel model)
        {
            DataContext = model;
        }
    }
}
