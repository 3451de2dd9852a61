/*
 * Module setup that registers the solution services and view with Unity, then builds the solution
 * presentation model. It adds that model's view to the main region with its own scoped region
 * manager and stores that manager in the shared service.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Unity.Lifetime;
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Solution.Services;
using WidgeNet2.Modules.Solution.Views;

namespace WidgeNet2.Modules.Solution
{
    public class WidgeNetSolution : IModule
    {
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;

        public WidgeNetSolution(IUnityContainer container, IRegionManager regionManager)
        {
            this.container = container;
            this.regionManager = regionManager;
        }

        public void Initialize()
        {
            // With a container-controlled lifetime, every Resolve returns the same service
            // instance, so other code can find the stored scoped manager.
            container.RegisterType<IRegionManagerService, RegionManagerService>(new ContainerControlledLifetimeManager());
            container.RegisterType<ISolutionView, SolutionView>();

            SolutionPresentationModel solutionPresenter = container.Resolve<SolutionPresentationModel>();

            IRegion region = regionManager.Regions[RegionNames.MainRegion];
            // Passing true makes the region create a new region manager scoped to this view, and
            // that manager is returned here.
            IRegionManager scopedRegionManager = region.Add(solutionPresenter.View, ConsoleWindows.SolutionWnd, true);

            IRegionManagerService regionManagerService = container.Resolve<IRegionManagerService>();
            regionManagerService.AddScopedRegion(ScopedRegionViews.SolutionViews, scopedRegionManager);
        }
  }
}
