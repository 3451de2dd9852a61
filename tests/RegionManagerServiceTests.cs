/*
 * Checks that RegionManagerService keeps the region manager first registered under a scope tag and
 * returns null for a tag never registered. TestRegionManager's Regions gives null, so it serves
 * only as an identity marker for Assert.Same.
 */
using Microsoft.Practices.Composite.Regions;
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Solution.Services;
using Xunit;

namespace WidgeNet2.Tests
{
    public class RegionManagerServiceTests
    {
        private class TestRegionManager : IRegionManager
        {
            public IRegionCollection Regions
            {
                get { return null; }
            }
        }

        [Fact]
        public void FirstRegionManagerPerScopeTagIsKept()
        {
            RegionManagerService service = new RegionManagerService();
            TestRegionManager first = new TestRegionManager();

            service.AddScopedRegion(ScopedRegionViews.SolutionViews, first);
            // A second registration under the same tag neither throws nor replaces the first.
            service.AddScopedRegion(ScopedRegionViews.SolutionViews, new TestRegionManager());

            Assert.Same(first, service.GetScopedRegionManager(ScopedRegionViews.SolutionViews));
            Assert.Null(service.GetScopedRegionManager("OtherViews"));
        }
    }
}
