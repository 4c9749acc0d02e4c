/*
 * Docking pane for the logger. It logs one debug line when it is created.
 */
using GALMEZA.UI.Docking.ViewModel;
using GALMEZA.UI.Wpf.Properties;
using Serilog;

namespace GALMEZA.UI.Wpf.ViewModels;

public class LoggerPaneViewModel : PaneViewModelBase
{
        public LoggerPaneViewModel() : base(Resource.LoggerTitle, nameof(LoggerPaneViewModel))
    {
        Log.Debug("Loaded LoggerPane");
    }
}
