/*
 * Main window, built from its XAML; the bootstrapper shows it.
 */
using System.Windows;

namespace WidgeNet2
{
    public partial class Shell : Window
    {
        public Shell()
        {
            InitializeComponent();
        }
    }
}
