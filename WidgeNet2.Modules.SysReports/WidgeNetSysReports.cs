/*
 * Registers the view type with the Unity container, resolves the presentation model (whose
 * constructor wires up its view), and adds that view to the main region. The container and region
 * manager come in through the constructor and are kept for Initialize.
 */
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Microsoft.Practices.Composite.Regions;
using WidgeNet2.Modules.SysReports.Views;
using WidgeNet2.Modules.SysReports;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.SysReports
{
    public class WidgeNetSysReports : IModule
    {
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;

        public WidgeNetSysReports(IUnityContainer container, IRegionManager regionManager)
        {
            this.container = container;
            this.regionManager = regionManager;
        }

        /// <summary>
        /// Registration must come before Resolve, since Unity needs the ISysReportsView mapping to
        /// build the model's constructor argument.
        /// </summary>
        public void Initialize()
        {
            container.RegisterType<ISysReportsView, SysReportsView>();
            SysReportsPresentationModel sysReportsPresentationModel = container.Resolve<SysReportsPresentationModel>();

            IRegion region = regionManager.Regions[RegionNames.MainRegion];
            // The view, not the model, is placed in the region, and the second argument gives it a
            // name within that region.
            region.Add(sysReportsPresentationModel.View, ConsoleWindows.ReportWnd);
        }
    }
}
