/*
 * Code-behind for the toolbar. Controller has no field of its own but reads and writes
 * DataContext, so it returns null whenever DataContext holds anything other than a
 * WidgeNetViewController.
 */
using System.Windows.Controls;
using WidgeNet2.Modules.Console.Controllers;
namespace WidgeNet2.Modules.Console
{
    /// <summary>
    /// Interaction logic for WidgeNetConsoleToolbar.xaml
    /// </summary>
    public partial class WidgeNetConsoleToolbar : UserControl
    {
        public WidgeNetViewController Controller
        {
            get { return this.DataContext as WidgeNetViewController; }
            set { this.DataContext = value; }
        }

        public WidgeNetConsoleToolbar()
        {
            InitializeComponent();
        }
    }
}
