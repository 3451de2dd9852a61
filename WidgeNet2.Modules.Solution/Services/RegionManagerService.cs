/*
 * Keeps a lookup from scope tag to region manager, so a scoped region manager created in one place
 * can be fetched elsewhere by its tag. Entries are only added, never replaced or removed.
 */
using System.Collections.Generic;
using Microsoft.Practices.Composite.Regions;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.Solution.Services
{
    public class RegionManagerService : IRegionManagerService
    {
        #region Fields

        private Dictionary<string, IRegionManager> scopedItems = new Dictionary<string, IRegionManager>();

        #endregion Fields

        #region IRegionManagerService

        #region AddItem and GetItem

        public void AddScopedRegion(string scopeTag, IRegionManager scopedRegionManager)
        {
            // A duplicate tag is ignored, so the first manager stored under a tag stays.
            if (!scopedItems.ContainsKey(scopeTag))
                scopedItems.Add(scopeTag, scopedRegionManager);
        }

        public IRegionManager GetScopedRegionManager(string scopeTag)
        {
            // An unknown tag yields null rather than an exception.
            IRegionManager regionMgr = null;
            if (scopedItems.ContainsKey(scopeTag))
                regionMgr = scopedItems[scopeTag];

            return regionMgr;
        }

        #endregion AddItem and GetItem

        #endregion IRegionManagerService
    }
}
