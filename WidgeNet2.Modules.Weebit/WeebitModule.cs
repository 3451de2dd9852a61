/*
 * Registers the weebit service as one shared instance, registers the editor view, resolves the
 * presentation model and adds its view to the solution region. Registration must come first,
 * because the model's constructor gets the service and a new editor from the container.
 */
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;

using WidgeNet2.Modules.Weebit.Views;
using WidgeNet2.Modules.Weebit.Services;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.Weebit
{
	public class WeebitModule : IModule
	{
		// members
		private readonly IUnityContainer container;
		private readonly IRegionManagerService scopedRegionService;


		
		public WeebitModule(IUnityContainer container, IRegionManagerService	scopedRegionService)
		{
			this.container					= container;
			this.scopedRegionService		= scopedRegionService;
		}

		public void Initialize()
		{
			// register all interfaces and classes to us
			container.RegisterType<IWeebitService, WeebitService>(new ContainerControlledLifetimeManager());
			// With no lifetime manager, each resolve creates a new editor.
			container.RegisterType<IWeebitEditor, WeebitEditor>();
			
			// when creating the presentationmodel, it itself creates the view
			WeebitPresentationModel model	= container.Resolve<WeebitPresentationModel>();

			IRegionManager mgr	= scopedRegionService.GetScopedRegionManager(ScopedRegionViews.SolutionViews);

			// With no scoped region manager, the model is still built but its view is never shown.
			if (mgr != null)
			{
				IRegion filesRegion			= mgr.Regions[RegionNames.SolutionRegion];
				filesRegion.Add(model.View);
			}
		}
	}
}
