using System;
using System.Windows.Input;
using GALMEZA.UI.Wpf.Models.Delegates;

namespace GALMEZA.UI.Wpf.Interfaces.Services
{
    /// <summary>
    /// A service to raise events on when a database backup or restore is starting or
    /// has finished. This is the service to be updated when a database is backed up
    /// or restored manually due to <see cref="Services.ItemManagerHostService"/>
    /// listening to the service.
    /// <para>To obtain a valid instance, check the IOC container: <see cref="IocContainer.BackupDbService"/>.</para>
    /// </summary>
    public interface IDatabaseBackupService
    {
        /// <summary>
        /// This event is raised just before the operation is starting where:
        ///
        /// <para>
        ///     <see langword="sender"/> = The object that initiated the database operation;
        ///                                this is likely to be the <see cref="BackupDatabaseCommand"/> and
        ///                                <see cref="RestoreDatabaseCommand"/>.
        /// </para>
        ///
        /// <para>
        ///     <see langword="args"/>   = <see cref="DatabaseBackupOperation"/>: The operation type being performed,
        ///                                and the name of the database being modified.
        /// </para>
        ///
        /// </summary>
        event DatabaseOperationStartEvent OnOperationStarting;

        /// <summary>
        /// This event is raised once the database finishes backing up or restoring, where:
        ///
        /// <para>
        ///     <see langword="sender"/> = The object that initiated the database operation;
        ///                                this is likely to be the <see cref="BackupDatabaseCommand"/> and
        ///                                <see cref="RestoreDatabaseCommand"/>.
        /// </para>
        ///
        /// <para>
        ///     <see langword="args"/>   = <see cref="DatabaseBackupOperationEventArgs"/>: The operation type being performed,
        ///                                successful state, and the name of the database being modified.
        /// </para>
        /// </summary>
        event DatabaseOperationCompletedEvent OnOperationCompleted;

        /// <summary>
        /// Prompts the user to select a database file and restores the selected database.
        /// </summary>
        ICommand RestoreDatabaseCommand { get; }

        /// <summary>
        /// Prompts the user to select a  file location and backups the database.
        /// </summary>
        ICommand BackupDatabaseCommand { get; }

        /// <summary>
        /// Gives a <see cref="DatabaseBackupService"/> information so that it can work. This
        /// operation must be invoked before either <see cref="BackupDatabaseCommand"/> or
        /// <see cref="RestoreDatabaseCommand"/> are used.
        /// </summary>
        /// <param name="dbName">The name of the database</param>
        /// <param name="username">The username of the database that was set upon intialization</param>
        /// <param name="password">The password of the database that was set upon intialization</param>
        void SetDbInfo(string dbName, string username, string password);

        /// <summary>
        ///     This updates the migration state of the current database; if the database has
        ///     any pending migrations, then call this method to apply them.
        /// </summary>
        /// <param name="migrationUpdateAction">The action containing code to to</param>
        void SetMigrationAction(Action migrationUpdateAction);
    }
}
