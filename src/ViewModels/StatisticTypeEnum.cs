/*
 * Four statistic kinds: Passed, Failed, Total and Efficiency.
 */
namespace GALMEZA.UI.Wpf.ViewModels
{
    public enum StatisticTypeEnum
    {
        Passed,
        Failed,
        Total,
        Efficiency
    }
}
