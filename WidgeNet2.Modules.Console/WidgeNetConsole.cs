/*
 * Module startup: Initialize resolves the view controller from the Unity container, which also
 * builds the toolbar it takes in its constructor, then places that toolbar in the toolbar region.
 */
using System.Windows;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Console.Controllers;

namespace WidgeNet2.Modules.Console
{
    public class WidgeNetConsole : IModule
    {
        private readonly IRegionManager regionManager;
        private readonly IUnityContainer container;

        /// <summary>
        /// The container supplies both dependencies when it creates the module, and they are kept
        /// for Initialize.
        /// </summary>
        public WidgeNetConsole(IUnityContainer container, IRegionManager regionManager)
        {
            this.container = container;
            this.regionManager = regionManager;
        }

        public void Initialize()
        {
            WidgeNetViewController viewController = container.Resolve<WidgeNetViewController>();
            IRegion toolbarRegion = regionManager.Regions[RegionNames.ToolBarRegion];
            toolbarRegion.Add(viewController.View);
        }
    }
}
