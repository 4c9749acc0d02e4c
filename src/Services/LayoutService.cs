/*
 * Saves, loads and resets an AvalonDock DockingManager layout as XML, and opens or closes views in
 * the docking region through a ViewNavigator. SetDockingManager must run first; the layout methods
 * throw InvalidOperationException without a manager. The first load captures the current layout,
 * which ResetLayout later restores. During deserialization, UpdateLayoutCallback handles each
 * element: it asks the navigator to open a view, then reuses the region view whose ContentId
 * matches, and cancels the element when nothing matches. The app-closing event saves the layout to
 * the app data file only when SaveLayoutOnAppCloseEvent is set.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using AvalonDock;
using AvalonDock.Core;
using AvalonDock.Layout;
using AvalonDock.Serializer.Xml;
using GALMEZA.Settings;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Docking.Utilities;
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation.Regions;
using Serilog;

namespace GALMEZA.UI.Wpf.Services;

public class LayoutService : ILayoutService
{
    /// <summary>
    /// SaveSettingsLayout combines this file name with the app data directory.
    /// </summary>
    private static readonly string DefaultDockingFileName = "docking.layout";
    public static readonly string DefaultDockingRegionName = "DockingRegion";
    public static readonly string DefaultSettingsRegionName = "SettingsRegion";
    public static readonly string DefaultAboutRegionName = "AboutRegion";
    /// <summary>
    /// Same value as DefaultDockingRegionName, but declared const because default parameter values
    /// must be compile-time constants.
    /// </summary>
    private const string DockingRegionName = "DockingRegion";
    private readonly IRegionManager _regionManager;
    private readonly ViewNavigator _viewNavigator;
    /// <summary>
    /// Set by IgnoreDocumentsAtStartup, read by UpdateLayoutCallback, and cleared after each
    /// successful deserialization.
    /// </summary>
    private bool _ignoreDocuments;
    /// <summary>
    /// Empty until the first load captures the current layout. Calling ResetLayout before that
    /// passes "" to SetDockingManagerLayout, which throws ArgumentException.
    /// </summary>
    private string _initialLayout;

    public LayoutService(IRegionManager regionManager)
    {
        _regionManager = regionManager;
        _viewNavigator = new(_regionManager);
        _initialLayout = string.Empty;
        _ignoreDocuments = false;
        SaveLayoutOnAppCloseEvent = false;

        // The handler saves only when the closing event has not been cancelled and
        // SaveLayoutOnAppCloseEvent is true; the flag starts false.
        UI.Events.AppClosingEvent.Instance.Subscribe(SaveLayoutOnAppClosing);
        LoadLayoutCommand = new(LoadSettingsLayout);
        SaveLayoutCommand = new(SaveSettingsLayout);
        ResetLayoutCommand = new(ResetLayout);

    }

    /// <summary>
    /// Registers the general, theme, about and app-info views with the settings region in that
    /// order.
    /// </summary>
    public static void RegisterDefaultSettings(IRegionManager regionManager)
    {
        regionManager.RegisterViewWithRegion(DefaultSettingsRegionName, typeof(GeneralSettings));
        regionManager.RegisterViewWithRegion(DefaultSettingsRegionName, typeof(ThemeSettings));
        regionManager.RegisterViewWithRegion(DefaultSettingsRegionName, typeof(About));
        regionManager.RegisterViewWithRegion(DefaultSettingsRegionName, typeof(AppInfo));
    }
    #region -- Docking --

    public bool SaveLayoutOnAppCloseEvent { get; set; }

    public DockingManager DockingManager { get; private set; }

    public DelegateCommand SaveLayoutCommand { get; set; }
    public DelegateCommand LoadLayoutCommand { get; set; }
    public DelegateCommand ResetLayoutCommand { get; set; }

    public void SetDockingManager(DockingManager dockingManager)
    {
        DockingManager = dockingManager;
    }

    public string GetViewKeyword(KnownViewTypes viewType)
    {
        // Custom and any unlisted view type map to an empty string, which the inject methods read
        // as "use the caller's viewName".
        return viewType switch
        {
            KnownViewTypes.ScriptEditor => ViewKeywords.ScriptViewName,
            KnownViewTypes.DataTable => ViewKeywords.DataTableViewName,
            KnownViewTypes.Method => ViewKeywords.MethodViewName,
            KnownViewTypes.VsDocument => ViewKeywords.VisionScriptViewName,
            KnownViewTypes.LightingControllerDocument => ViewKeywords.VisionLightingController,
            KnownViewTypes.LightingPatternDocument => ViewKeywords.VisionLightingPattern,
            KnownViewTypes.LightingSceneDocument => ViewKeywords.VisionLightingScene,
            _ => string.Empty
        };
    }

    public void AddNavigatableContentId(string identifier, string docViewName, Type type = null)
    {
        _viewNavigator.AddViewContentId(identifier, docViewName, type);
    }

    public void InjectViewById(int viewId, KnownViewTypes viewType, string viewName = "", object viewContext = null,
        string title = "")
    {
        // With Custom and viewName "Report", GetViewKeyword returns "" and the keyword becomes
        // "Report". With ScriptEditor, ViewKeywords.ScriptViewName is used and viewName is
        // ignored.
        var keyword = GetViewKeyword(viewType) is { Length: > 0 } known ? known : viewName;

        _viewNavigator.OpenById(DefaultDockingRegionName, viewId, keyword, viewContext, title);
    }

    public void ActivatePane(Type paneViewType)
    {
        _viewNavigator.ActivatePane(DefaultDockingRegionName, paneViewType);
    }


    /// <summary>
    /// Injects a new view into the region by Id
    /// </summary>
    /// <param name="viewId">The Id of the object to inject</param>
    /// <param name="viewType">The view type</param>
    /// <param name="viewName">The view name if the view type is set to Unknown</param>
    /// <param name="identity">Can be used to pass optional data for the view/vm for initialization</param>
    /// <param name="title">Overwrite the view title</param>
    public async Task InjectViewByIdAsync(int viewId, KnownViewTypes viewType, string viewName = "",
        string identity = "", string title = "")
    {
        // Mapped as in InjectViewById; unknown view types resolve to viewName.
        var keyword = GetViewKeyword(viewType) is { Length: > 0 } known ? known : viewName;
        // Here the extra data is the identity string, not an arbitrary view context.
        await _viewNavigator.OpenByIdAsync(DefaultDockingRegionName, viewId, keyword, identity, title);
    }

    public void InjectViewById(int viewId, string customKeyword, string title = "", object viewContext = null)
    {
        InjectViewById(viewId, KnownViewTypes.Custom, customKeyword, viewContext, title);
    }

    public async Task InjectViewByIdAsync(int viewId, string customKeyword, string title = "")
    {
        await InjectViewByIdAsync(viewId, KnownViewTypes.Custom, customKeyword, title: title);
    }

    /// <summary>
    /// Injects a view that is not restorable upon app restart
    /// </summary>
    /// <param name="customKeyword">The view you want to inject</param>
    /// <param name="title">The preferred view title</param>
    /// <param name="viewContext">Additional view data</param>
    public void InjectNonRestorableView(string customKeyword, string title = "", object viewContext = null)
    {
        // Goes through the Custom route, so customKeyword is the keyword, and the view is opened
        // with int.MinValue as its Id.
        InjectViewById(int.MinValue, customKeyword, title, viewContext);
    }


    public void CloseDocumentById(KnownViewTypes viewType, int id, string regionName = DockingRegionName)
    {
        _viewNavigator.CloseKnownViewById(viewType, id, regionName);
    }

    public void CloseAllDocuments(string regionName = DockingRegionName)
    {
        _viewNavigator.CloseAllDocuments(regionName);
    }

    public void CloseAllDocuments(string viewKeyword, string regionName = DockingRegionName)
    {
        _viewNavigator.CloseAllDocuments(viewKeyword, regionName);
    }

    public void CloseAllDocumentsByType<TDocument>(string regionName = DockingRegionName) where TDocument : class, IDocument
    {
        _viewNavigator.CloseAllDocumentsByType<TDocument>(regionName);
    }

    public void CloseAllDocumentsExceptType<TDocument>(string regionName = DockingRegionName) where TDocument : class, IDocument
    {
        _viewNavigator.CloseAllDocumentsExceptType<TDocument>(regionName);
    }

    public void CloseAllPanes(string regionName = DockingRegionName)
    {
        _viewNavigator.CloseAllPanes(regionName);
    }

    public void CloseAllInjectedViews(string regionName = DockingRegionName)
    {
        _viewNavigator.CloseAllViews(regionName);
    }
    

    public void SaveLayoutOnAppClosing(System.ComponentModel.CancelEventArgs e)
    {
        // Skips saving when another handler has already cancelled the close. The save runs
        // synchronously inside the closing event.
        if (e.Cancel || !SaveLayoutOnAppCloseEvent)
            return;

        SaveSettingsLayout();
    }

    public string GetDockingManagerLayout()
    {
        if (DockingManager == null)
            throw new InvalidOperationException("Cannot get docking manager layout as it is null");

        // XmlLayoutSerializer writes the manager's whole current layout as XML into the writer,
        // and that text is returned.
        using var stringWriter = new System.IO.StringWriter();
        XmlLayoutSerializer serializer = new XmlLayoutSerializer(DockingManager);
        serializer.Serialize(stringWriter);
        return stringWriter.ToString();
    }

    public void SetDockingManagerLayout(string layout)
    {
        if (DockingManager == null)
            throw new InvalidOperationException("Cannot set docking manager layout as it is null");

        if (string.IsNullOrEmpty(layout))
            throw new ArgumentException($"'{nameof(layout)}' cannot be null or empty.", nameof(layout));

        using var strReader = new System.IO.StringReader(layout);
        var serializer = new XmlLayoutSerializer(DockingManager);
        // The callback is attached to a new serializer on each call, so it fires only for this
        // deserialization.
        serializer.LayoutSerializationCallback += UpdateLayoutCallback;
        serializer.Deserialize(strReader);
        // Runs only when Deserialize returns, so IgnoreDocumentsAtStartup affects a single
        // successful load. If Deserialize throws, the flag stays set.
        _ignoreDocuments = false;
    }

    public void ResetLayout()
    {
        // Restores the layout captured on the first LoadLayout or LoadLayoutAsync call.
        SetDockingManagerLayout(_initialLayout);
    }

    public void SaveSettingsLayout()
    {
        var layoutPath = AppDataPath.GetAppDataDir();
        var fileName = System.IO.Path.Combine(layoutPath, DefaultDockingFileName);

        SaveLayout(fileName);
    }

    /// <summary>
    /// Saves the current layout file synchronously.
    /// </summary>
    /// <param name="path"></param>
    public void SaveLayout(string path)
    {
        if (DockingManager == null)
            throw new InvalidOperationException("_dockingManager reference is null");

        // Serialization and file-write exceptions are logged, not rethrown. An empty layout
        // returns without writing anything.
        try
        {
            var layout = GetDockingManagerLayout();
            if (string.IsNullOrEmpty(layout))
                return;

            LayoutUtilities.WriteLayoutFile(path, layout);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Cannot save window layout");
        }

        Log.Debug("Layout saved to path: {Path}", path);
    }

    /// <summary>
    /// Saves the current layout file asynchronously.
    /// </summary>
    /// <param name="path"></param>
    public async Task SaveLayoutAsync(string path)
    {
        if (DockingManager == null)
            throw new InvalidOperationException("_dockingManager reference is null");

        try
        {
            var layout = GetDockingManagerLayout();
            if (string.IsNullOrEmpty(layout))
                return;

            await LayoutUtilities.WriteLayoutFileAsync(path, layout);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Cannot save window layout");
        }

        Log.Debug("Layout saved to path: {Path}", path);
    }

    private void LoadSettingsLayout()
    {
        var fileName = AppDataPath.GetFilename(DefaultDockingFileName);
        LoadLayout(fileName);
    }

    public void LoadLayout(string path)
    {
        if (DockingManager == null)
            throw new InvalidOperationException("Docking manager reference is not set, cannot load layout");

        //Store initial layout before injecting documents
        if (string.IsNullOrEmpty(_initialLayout))
        {
            _initialLayout = GetDockingManagerLayout();
            Log.Debug("Loaded dockingManager initial layout");
        }

        var loadLayout = string.Empty;
        // A read failure is only logged. It leaves loadLayout empty, and the check below then
        // returns without touching the current layout.
        try
        {
            loadLayout = LayoutUtilities.ReadLayoutFile(path);
            Log.Debug("Loaded docking layout from: {Path}", path);
        }
        catch (Exception exception)
        {
            Log.Error(exception, "Cannot read layout file from: {Path}", path);
        }

        if (string.IsNullOrEmpty(loadLayout))
        {
            Log.Error("Layout read from path: {Path} is empty", path);
            return;
        }

        //Inject additional view/vm's
        SetDockingManagerLayout(loadLayout);
    }

    public async Task LoadLayoutAsync(string path)
    {
        // Follows the same order as LoadLayout; only the file read is awaited, and
        // SetDockingManagerLayout still runs synchronously.
        if (DockingManager == null)
            throw new InvalidOperationException("Docking manager reference is not set, cannot load layout");

        //Store initial layout before injecting documents
        if (string.IsNullOrEmpty(_initialLayout))
        {
            _initialLayout = GetDockingManagerLayout();
            Log.Debug("Loaded dockingManager initial layout");
        }

        var layoutToLoad = string.Empty;
        try
        {
            layoutToLoad = await LayoutUtilities.ReadLayoutFileAsync(path);
            Log.Debug("Loaded docking layout from: {Path}", path);
        }
        catch (Exception exception)
        {
            Log.Error(exception, "Cannot read layout file from: {Path}", path);
        }

        if (string.IsNullOrEmpty(layoutToLoad))
        {
            Log.Error("Layout read from path: {Path} is empty", path);
            return;
        }

        SetDockingManagerLayout(layoutToLoad);
    }


    private void UpdateLayoutCallback(object sender, LayoutSerializationCallbackEventArgs args)
    {
        // Content already supplied by the serializer means the element resolved to existing
        // content, so it is left as is.
        if (args.Content != null) // Already part of the main view
            return;

        // IgnoreDocumentsAtStartup drops the documents of the next layout loaded.
        if (args.Model is LayoutDocument && _ignoreDocuments)
        {
            // Cancelling the element keeps the saved document out of the restored layout.
            Log.Warning("Ignoring document: {ContentId}", args.Model.ContentId);
            args.Cancel = true;
            return;
        }

        if (args.Model != null)
        {
            try
            {
                Log.Debug("Updating layout callback, loading args: {Args} in region: {Region}", args, DefaultDockingRegionName);
                // The navigator opens a view for the element. If it throws
                // InvalidOperationException, the element is cancelled and the region search below
                // is skipped.
                _viewNavigator.Open(DefaultDockingRegionName, args);
            }
            catch (InvalidOperationException)
            {
                args.Cancel = true;
                return;
            }
        }

        //Check existing contentId
        foreach (var view in _regionManager.Regions[DefaultDockingRegionName].Views)
        {
            if (view is not UserControl userControl)
            {
                Log.Warning("Attempting to inject a non user control: {View}", view);
                continue;
            }

            if (userControl.DataContext is not IDockingBase vm)
                continue;
            
            // When args.Model is null, the comparison is against null and never matches, so such
            // an element ends up cancelled.
            if (vm.ContentId.Equals(args.Model?.ContentId, StringComparison.Ordinal))
            {
                Log.Debug("Loading existing view/vm; {ContentId} of type: {Type}", args.Model?.ContentId, vm?.GetType());
                args.Content = view;
                break;
            }
        }
        
        // An element keeps its place only if a matching view was assigned as its content;
        // otherwise it is cancelled.
        args.Cancel = args.Content == null;
    }

    public void IgnoreDocumentsAtStartup()
    {
        // Takes effect on the next SetDockingManagerLayout, which clears the flag again once
        // deserialization completes.
        _ignoreDocuments = true;
    }
    #endregion
}
