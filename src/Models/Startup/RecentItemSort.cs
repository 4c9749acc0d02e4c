/*
 * Four recent-item groups: Pinned, ThisWeek, ThisMonth and Older.
 */
namespace GALMEZA.UI.Wpf.Models.Startup;

public enum RecentItemSort
{
    Pinned,
    ThisWeek,
    ThisMonth,
    Older,
}
