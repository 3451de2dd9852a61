using System.Windows;

namespace WidgeNet2
{
    public partial class App : Application
    {
        /// <summary>
        /// The bootstrapper creates and shows the shell, then loads the modules.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new Bootstrapper().Run();
        }
    }
}
