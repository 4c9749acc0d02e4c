/*
 * Start callback carrying which database operation, Backup or Restore, is beginning.
 */
using GALMEZA.UI.Wpf.Enums;

namespace GALMEZA.UI.Wpf.Models.Delegates
{
    public delegate void DatabaseOperationStartEvent(DBOperationType option);

}
