/*
 * Registers the weeble service and editor with the Unity container, builds the presentation model
 * and places its view in the solution region of a scoped region manager. Registration comes first
 * because resolving the model needs both types.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Unity.Lifetime;
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Weeble.Services;
using WidgeNet2.Modules.Weeble.Views;

namespace WidgeNet2.Modules.Weeble
{
    public class WeebleModule : IModule
    {
        private readonly IUnityContainer container;
        private readonly IRegionManagerService scopedRegionService;

        public WeebleModule(IUnityContainer container, IRegionManagerService scopedRegionService)
        {
            this.container = container;
            this.scopedRegionService = scopedRegionService;
        }

        public void Initialize()
        {
            // One WeebleService per container, so every resolve shares the same in-memory data.
            container.RegisterType<IWeebleService, WeebleService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IWeebleEditor, WeebleEditor>();

            WeeblePresentationModel model = container.Resolve<WeeblePresentationModel>();

            IRegionManager scopedRegionManager = scopedRegionService.GetScopedRegionManager(ScopedRegionViews.SolutionViews);
            // Without a scoped region manager the model is still built, but its view is placed
            // nowhere.
            if (scopedRegionManager != null)
            {
                IRegion parentRegion = scopedRegionManager.Regions[RegionNames.SolutionRegion];
                parentRegion.Add(model.View);
            }
        }
    }
}
