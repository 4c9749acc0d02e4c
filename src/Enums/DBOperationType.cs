/*
 * Tells the two database operations, Backup and Restore, apart for the start and completion
 * delegates.
 */
namespace GALMEZA.UI.Wpf.Enums
{
    public enum DBOperationType
    {
        Backup,
        Restore
    }
}
