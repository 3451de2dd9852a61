// Stand-in for the composite-application library: only the members WidgeNet2 calls.
using System;
using System.Windows;
using Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Unity
{
    /// <summary>
    /// Creates the container and the shell, attaches the region manager to the shell, then
    /// resolves and initializes each module of the catalog in order.
    /// </summary>
    public abstract class UnityBootstrapper
    {
        protected IUnityContainer Container { get; private set; }

        public void Run()
        {
            Container = new UnityContainer();
            RegionManager regionManager = new RegionManager();
            Container.RegisterInstance<IRegionManager>(regionManager);
            Container.RegisterInstance<IEventAggregator>(new EventAggregator());

            DependencyObject shell = CreateShell();
            RegionManager.SetRegionManager(shell, regionManager);

            foreach (Type moduleType in GetModuleCatalog().Modules)
                ((IModule)Container.Resolve(moduleType)).Initialize();
        }

        protected abstract DependencyObject CreateShell();

        protected abstract ModuleCatalog GetModuleCatalog();
    }
}
