using Microsoft.Practices.Composite.Regions;

namespace WidgeNet2.Infrastructure
{
	/// <summary>
	/// Provides scoped region manager capabilities
	/// </summary>
	public interface IRegionManagerService
	{
		//creates a scoped region manager that will be used to host a view to that scope
		void AddScopedRegion(string scopeTag, IRegionManager scopedRegionManager);

		//gets a scoped region for view registration
		IRegionManager GetScopedRegionManager(string scopeTag);
	}
}
