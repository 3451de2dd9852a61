/*
 * Module entry point for the system status feature. Initialize registers the view and service with
 * Unity, then resolves the presentation model, which subscribes to status events. Finally it adds
 * the model's view to the main region under the StatusWnd name.
 */
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Events;
using WidgeNet2.Modules.SysStatus.Views;
using WidgeNet2.Modules.SysStatus.Services;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.SysStatus
{
    public class WidgeNetSysStatus : IModule
    {
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;
        

        public WidgeNetSysStatus( IUnityContainer container
                        , IRegionManager regionManager)
        {
            this.container = container;
            this.regionManager = regionManager;
        }

        public void Initialize()
        {
            container.RegisterType<ISysStatusView, SysStatusView>();
            // Container-controlled lifetime makes every resolve return one shared service
            // instance.
            container.RegisterType<ISysStatusService, SysStatusService>( new ContainerControlledLifetimeManager() );

            // This must follow the registrations, or Unity cannot build the interface-typed
            // constructor arguments.
            SysStatusPresentationModel model = container.Resolve<SysStatusPresentationModel>();
            IRegion region = regionManager.Regions[RegionNames.MainRegion];
            region.Add(model.View, ConsoleWindows.StatusWnd);
        }

    }
}
