// Stand-in for the composite-application library: only the members WidgeNet2 calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }

    public interface IRegionCollection
    {
        /// <summary>
        /// Throws KeyNotFoundException for a name that no region was registered under.
        /// </summary>
        IRegion this[string regionName] { get; }
    }

    /// <summary>
    /// Each Add returns the region manager the view lives in: a new scoped one when asked for.
    /// </summary>
    public interface IRegion
    {
        IEnumerable<object> ActiveViews { get; }
        IRegionManager Add(object view);
        IRegionManager Add(object view, string viewName);
        IRegionManager Add(object view, string viewName, bool createRegionManagerScope);
        object GetView(string viewName);
        void Activate(object view);
        void Deactivate(object view);
    }
}

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    public class RegionManager : IRegionManager
    {
        /// <summary>
        /// Declares a region in XAML on a ContentControl or an ItemsControl.
        /// </summary>
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager));

        private readonly RegionCollection regions = new RegionCollection();

        public IRegionCollection Regions
        {
            get { return regions; }
        }

        public static string GetRegionName(DependencyObject element)
        {
            return (string)element.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject element, string regionName)
        {
            element.SetValue(RegionNameProperty, regionName);
        }

        /// <summary>
        /// Registers in the manager every region declared in the element's logical tree.
        /// </summary>
        public static void SetRegionManager(DependencyObject element, RegionManager regionManager)
        {
            string regionName = GetRegionName(element);
            if (regionName != null)
                regionManager.regions.Add(regionName, new Region(element, regionManager));

            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                DependencyObject childElement = child as DependencyObject;
                if (childElement != null)
                    SetRegionManager(childElement, regionManager);
            }
        }

        private class RegionCollection : Dictionary<string, IRegion>, IRegionCollection
        {
        }
    }

    /// <summary>
    /// A ContentControl host shows the active view, an ItemsControl host all the views.
    /// </summary>
    public class Region : IRegion
    {
        private readonly ObservableCollection<object> views = new ObservableCollection<object>();
        private readonly Dictionary<string, object> namedViews = new Dictionary<string, object>();
        private readonly List<object> activeViews = new List<object>();
        private readonly ContentControl contentHost;
        private readonly IRegionManager regionManager;

        public Region(DependencyObject host, IRegionManager regionManager)
        {
            this.regionManager = regionManager;
            contentHost = host as ContentControl;
            ItemsControl itemsHost = host as ItemsControl;
            if (itemsHost != null)
                itemsHost.ItemsSource = views;
        }

        public IEnumerable<object> ActiveViews
        {
            get { return activeViews; }
        }

        public IRegionManager Add(object view)
        {
            return Add(view, null, false);
        }

        public IRegionManager Add(object view, string viewName)
        {
            return Add(view, viewName, false);
        }

        /// <summary>
        /// A scoped region manager is attached to the view, so the regions declared inside it
        /// register there. A view added while no view is active becomes active.
        /// </summary>
        public IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            IRegionManager manager = regionManager;
            if (createRegionManagerScope)
            {
                RegionManager scopedManager = new RegionManager();
                RegionManager.SetRegionManager((DependencyObject)view, scopedManager);
                manager = scopedManager;
            }
            if (viewName != null)
                namedViews.Add(viewName, view);
            views.Add(view);
            if (activeViews.Count == 0)
                Activate(view);
            return manager;
        }

        /// <summary>
        /// Returns null for a name that no view was added under.
        /// </summary>
        public object GetView(string viewName)
        {
            object view;
            namedViews.TryGetValue(viewName, out view);
            return view;
        }

        public void Activate(object view)
        {
            if (!activeViews.Contains(view))
                activeViews.Add(view);
            ShowActiveView();
        }

        public void Deactivate(object view)
        {
            activeViews.Remove(view);
            ShowActiveView();
        }

        private void ShowActiveView()
        {
            if (contentHost != null)
                contentHost.Content = activeViews.Count > 0 ? activeViews[activeViews.Count - 1] : null;
        }
    }
}
