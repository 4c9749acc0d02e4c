/*
 * Completion callback carrying the operation type and whether it finished correctly.
 */
using GALMEZA.UI.Wpf.Enums;

namespace GALMEZA.UI.Wpf.Models.Delegates
{
    public delegate void DatabaseOperationCompletedEvent(DBOperationType option, bool finishedCorrectly);
}
