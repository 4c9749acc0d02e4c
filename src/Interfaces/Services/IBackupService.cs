/*
 * Backup and restore contract: two commands, start and completion events keyed by DBOperationType,
 * and setters for a migration action and a connection name.
 */
using GALMEZA.UI.Wpf.Models.Delegates;
using System;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Interfaces.Services
{
    public interface IBackupService
    {
        event DatabaseOperationStartEvent? OnOperationStarting; 
        event DatabaseOperationCompletedEvent? OnOperationCompleted;

        ICommand BackupDataCommand { get; }
        ICommand RestoreDataCommand { get; }

        void SetMigrationAction(Action migrationUpdateAction);

        void SetDbInfo(string connectionName);
    }
}
