/*
 * Contract exposing a region manager through the RegMgr property.
 */
using Microsoft.Practices.Composite.Regions;

namespace WidgeNet2.Modules.Solution.Views
{
    public interface ISolutionPresentationModel
    {
        IRegionManager RegMgr { get; }
    }
}
