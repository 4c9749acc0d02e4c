/*
 * Builds the container by hand at startup and then opens the main window. The order of
 * registrations matters: SearchService becomes a singleton before the pane provider is added to it
 * and the window's search box binds to it, and the region adapter mapping exists before the window
 * with its DockingManager is created. The layout service gets that DockingManager before Show. On
 * exit, AppStartup cleanup runs before the base handler.
 */
using System.Threading;
using System.Windows;
using AvalonDock;
using GALMEZA.UI.Docking.Regions;
using GALMEZA.UI.Docking.Views;
using GALMEZA.UI.Wpf.Models;
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Themes;
using GALMEZA.UI.Wpf.Views;
using Prism.Ioc;
using Prism.Navigation.Regions;

namespace GALMEZA.UI.Wpf.Example
{
    /// <summary>
    /// The host's part: startup, the container with the library's dialogs, services and module, the
    /// docking region adapter, the logger and statistics panes and their search provider, then the
    /// main window; cleanup on exit.
    /// </summary>
    public partial class App : Application
    {
        private readonly UnityContainerExtension _container = new();
        private Mutex _mutex;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            AppStartup.AppStartup.Create(ref _mutex);

            _container.RegisterGalmezaDialogs();
            var documentHost = new DocumentHostService();
            // One DocumentHostService is registered under its class and both interfaces, so all
            // three types resolve to the same instance.
            _container.RegisterInstance(documentHost);
            _container.RegisterInstance<IDocumentHost>(documentHost);
            _container.RegisterInstance<IDocumentRegistry>(documentHost);
            // Resolved so the container builds it, then registered as an instance so later
            // requests for either type return this object.
            var layoutService = _container.Resolve<LayoutService>();
            _container.RegisterInstance(layoutService);
            _container.RegisterInstance<ILayoutService>(layoutService);
            _container.RegisterInstance(new ThemeService());
            _container.RegisterSingleton<DialogServiceWrapper>();
            // As a singleton, the Resolve calls below for the provider and for the window's
            // DataContext both get the same SearchService.
            _container.RegisterSingleton<SearchService>();

            var module = new UISettingsModule();
            module.RegisterTypes(_container);
            // RegisterTypes runs before OnInitialized, the order Prism's module lifecycle uses.
            module.OnInitialized(_container);
            var regionManager = _container.Resolve<IRegionManager>();
            LayoutService.RegisterDefaultSettings(regionManager);
            regionManager.RegisterViewWithRegion(LayoutService.DefaultDockingRegionName, typeof(LoggerPane));
            regionManager.RegisterViewWithRegion(LayoutService.DefaultDockingRegionName, typeof(StatisticsPane));
            var panes = new PaneSearchProvider(layoutService);
            panes.AddPane(Resource.LoggerTitle, typeof(LoggerPane));
            panes.AddPane(Resource.StatsTitle, typeof(StatisticsPane));
            _container.Resolve<SearchService>().AddSearchProvider(panes);
            // Maps DockingManager to its region adapter before MainWindow is built, so a region on
            // that control can find an adapter.
            _container.Resolve<RegionAdapterMappings>().RegisterMapping<DockingManager, DockingManagerRegionAdapter>();

            var window = new MainWindow();
            window.Search.DataContext = _container.Resolve<SearchService>();
            layoutService.SetDockingManager(window.DockingManager);
            window.Show();
        }

        protected override void OnSessionEnding(SessionEndingCancelEventArgs e) => AppEnding.AppEnding.SessionEndingHandler(_container, this, e);

        protected override void OnExit(ExitEventArgs e)
        {
            AppStartup.AppStartup.Cleanup();
            base.OnExit(e);
        }
    }
}
