/*
 * Builds the application: it creates and shows the main window and returns it to the base
 * bootstrapper, which attaches the region manager to that window. It also lists the six modules in
 * the order they are initialized.
 */
using System.Windows;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Unity;
using WidgeNet2.Modules.Console;
using WidgeNet2.Modules.Solution;
using WidgeNet2.Modules.SysReports;
using WidgeNet2.Modules.SysStatus;
using WidgeNet2.Modules.Weeble;

namespace WidgeNet2
{
    public class Bootstrapper : UnityBootstrapper
    {
        protected override DependencyObject CreateShell()
        {
            Shell shell = new Shell();
            shell.Show();
            return shell;
        }

        /// <summary>
        /// Weebit and Weeble need ISysStatusService and IRegionManagerService, which SysStatus and
        /// Solution register, so they load last.
        /// </summary>
        protected override ModuleCatalog GetModuleCatalog()
        {
            // AddModule returns the catalog, so the chain builds one list. A module placed ahead
            // of the module that registers a service it needs would find that service missing when
            // it is resolved.
            return new ModuleCatalog()
                .AddModule(typeof(WidgeNetConsole))
                .AddModule(typeof(WidgeNetSysStatus))
                .AddModule(typeof(WidgeNetSysReports))
                .AddModule(typeof(WidgeNetSolution))
                .AddModule(typeof(WidgeNet2.Modules.Weebit.WeebitModule))
                .AddModule(typeof(WeebleModule));
        }
    }
}
