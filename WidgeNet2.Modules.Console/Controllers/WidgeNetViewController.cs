/*
 * Backs the console toolbar. The constructor stores the region manager, attaches itself to the
 * toolbar as its controller, and builds a command that takes a string parameter. When the command
 * runs, every active view in the main region is deactivated. The view registered in that region
 * under the given name is then activated. If no view has that name, the region is left with no
 * active view.
 */
using System;
using System.Windows;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;
using System.Windows.Input;
using WidgeNet2.Modules.Console;
using WidgeNet2.Infrastructure;
using System.Collections.Generic;

namespace WidgeNet2.Modules.Console.Controllers
{
    public class WidgeNetViewController
    {
        enum ConsoleViews
        {
            StatusWnd,
            ReportsWnd,
            SolutionWnd
        }

        private readonly IRegionManager regionManager;
        private readonly ICommand switchWndCommand;
        private WidgeNetConsoleToolbar view;

        /// <summary>
        /// Initializes for new instance of WidgeNetViewController
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="view"></param>
        public WidgeNetViewController(IRegionManager regionManager, WidgeNetConsoleToolbar view)
        {
            this.regionManager = regionManager;
            this.View = view;

            // Setting Controller makes this instance the toolbar's DataContext, so the toolbar's
            // bindings can reach SwitchWndCommand.
            view.Controller = this;
            this.switchWndCommand = new DelegateCommand<string>(this.OnSwitchWnd);
        } // constructor

        public ICommand SwitchWndCommand
        {
            get { return this.switchWndCommand; }
        }

        public WidgeNetConsoleToolbar View
        {
            get { return this.view; }
            private set { this.view = value; }
        }

        private void OnSwitchWnd(string wnd)
        {

            // The main region is looked up by name and must already be registered when the command
            // runs.
            IRegion consoleContentRegion = this.regionManager.Regions[RegionNames.MainRegion];

            // Deactivate all active views
            // Active views are copied first because deactivating them while enumerating
            // ActiveViews would change the collection being walked.
            List<Object> views = new List<object>(consoleContentRegion.ActiveViews);

            foreach( Object v in views )
                consoleContentRegion.Deactivate(v);

            // GetView matches the name the view was added under, so the command parameter must
            // carry that exact name.
            Object viewToActivate = consoleContentRegion.GetView(wnd);
            if( viewToActivate != null )
                consoleContentRegion.Activate(viewToActivate);
            else
                return;
        }

    }
}
