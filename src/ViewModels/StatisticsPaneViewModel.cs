using System.Collections.ObjectModel;
using GALMEZA.UI.Docking.ViewModel;
using GALMEZA.UI.Wpf.Properties;
using Prism.Commands;
using Serilog;

namespace GALMEZA.UI.Wpf.ViewModels;

public class StatisticsPaneViewModel:PaneViewModelBase
{

    public DelegateCommand ResetStatsCommand { get; set; }
    public DelegateCommand AddPassedResultCommand { get; set; }
    public DelegateCommand AddFailedResultCommand { get; set; }
    
    private ObservableCollection<StatValue> _statsTest;
    public ObservableCollection<StatValue> StatsTest
    {
        get => _statsTest;
        set => SetProperty(ref _statsTest,value);
    }

	/// <summary>
	/// As with the logger pane, renaming the class changes the value passed to the base.
	/// </summary>
	public StatisticsPaneViewModel() : base(Resource.StatsTitle, nameof(StatisticsPaneViewModel))
	{
		ResetStatsCommand = new DelegateCommand(ResetStats);
		AddPassedResultCommand = new DelegateCommand(AddPassedResult);
		AddFailedResultCommand = new DelegateCommand(AddFailedResult);
        // Starts with fixed sample values. The three commands only log and leave these values
        // unchanged.
        StatsTest= new ObservableCollection<StatValue>([new StatValue(StatisticTypeEnum.Passed, 666), new StatValue(StatisticTypeEnum.Failed, 333), new StatValue(StatisticTypeEnum.Efficiency, 50)]);
    }


	private void CreateGraphData()
    {
        Log.Debug("created graph data");
    }
    private void AddFailedResult()
    {
        CreateGraphData();
    }
    private void AddPassedResult()
    {
        CreateGraphData();
    }
    private void ResetStats()
    {
        CreateGraphData();
    }
}
