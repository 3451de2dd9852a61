/*
 * User control for the weeble editor; its XAML bindings take their values from the presentation
 * model handed to SetModel.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace WidgeNet2.Modules.Weeble.Views
{
    /// <summary>
    /// Interaction logic for WeebleEditor.xaml
    /// </summary>
    public partial class WeebleEditor : UserControl, IWeebleEditor
    {
        public WeebleEditor()
        {
            InitializeComponent();
        }

        public string ViewName
        {
            get { return "Weeble Editor"; }
        }

        public void SetModel(WeeblePresentationModel model)
        {
            // From here on the XAML bindings resolve against this model.
            this.DataContext = model;
        }
    }
}
