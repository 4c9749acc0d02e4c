/*
 * Docking pane that counts passed and failed results and shows them with the total and efficiency.
 * Each command changes the counts and then rebuilds the whole statistics collection that the view
 * binds to.
 */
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

	public StatisticsPaneViewModel() : base(Resource.StatsTitle, nameof(StatisticsPaneViewModel))
	{
		ResetStatsCommand = new DelegateCommand(ResetStats);
		AddPassedResultCommand = new DelegateCommand(AddPassedResult);
		AddFailedResultCommand = new DelegateCommand(AddFailedResult);
        // Fills the collection with zeros so the pane has data before any result is added.
        ResetStats();
    }

    private int _passed, _failed;

	private void CreateGraphData()
    {
        var total = _passed + _failed;
        // Efficiency is the passed percentage, for example 3 passed and 1 failed gives a total of
        // 4 and 75.0. A total of zero gives 0 instead of the NaN that 0.0 / 0 would produce. A new
        // collection replaces the old one, so the property change tells the view to redraw.
        StatsTest = new ObservableCollection<StatValue>([new StatValue(StatisticTypeEnum.Passed, _passed), new StatValue(StatisticTypeEnum.Failed, _failed), new StatValue(StatisticTypeEnum.Total, total), new StatValue(StatisticTypeEnum.Efficiency, total == 0 ? 0 : 100.0 * _passed / total)]);
        Log.Debug("created graph data");
    }
    private void AddFailedResult()
    {
        _failed++;
        CreateGraphData();
    }
    private void AddPassedResult()
    {
        _passed++;
        CreateGraphData();
    }
    private void ResetStats()
    {
        _passed = _failed = 0;
        CreateGraphData();
    }
}
