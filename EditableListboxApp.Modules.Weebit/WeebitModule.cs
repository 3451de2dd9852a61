/*
 * Initialize registers the service as one shared instance per container and the editor view as a
 * new instance per resolve. It then resolves the presentation model, which receives the view and
 * the service through its constructor, and adds that view to the main region. Registration has to
 * come before Resolve, or the interfaces could not be built.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Unity.Lifetime;
using WidgeNet2.Infrastructure;
using EditableListboxApp.Modules.Weebit.Services;
using EditableListboxApp.Modules.Weebit.Views;

namespace EditableListboxApp.Modules.Weebit
{
    public class WeebitModule : IModule
    {
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;

        public WeebitModule(IUnityContainer container, IRegionManager regionManager)
        {
            this.container = container;
            this.regionManager = regionManager;
        }

        public void Initialize()
        {
            container.RegisterType<IWeebitService, WeebitService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IWeebitEditor, WeebitEditor>();

            //now inject main view into the regions so we see it.
            EditorPresentationModel presModel = container.Resolve<EditorPresentationModel>();

            IRegion region = regionManager.Regions[RegionNames.MainRegion];
            region.Add(presModel.View);
        }
    }
}
