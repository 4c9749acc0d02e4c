// Stand-in for the maker's common models (GALMEZA.CommonModels.Interfaces and .Interfaces.Progress): the item, user, database and progress contracts.
using System.Threading;
using System.Threading.Tasks;

namespace GALMEZA.CommonModels.Interfaces
{
    public interface IKeyData
    {
        int Id { get; }
    }

    public interface INameData
    {
        string Name { get; set; }
    }

    public interface IUser
    {
        string Name { get; }

        string Password { get; set; }
    }

    /// <summary>
    /// A cell value of an editor grid.
    /// </summary>
    public interface IEditorItem
    {
    }

    public interface ISearchableItem
    {
        string SearchProperty { get; }
    }

    /// <summary>
    /// Prints plain text with the printer settings.
    /// </summary>
    public interface IPrinterService
    {
        void Print(string textToPrint);

        Task PrintAsync(string textToPrint);
    }

    /// <summary>
    /// A database context an app owns (an EF Core context, say).
    /// </summary>
    public interface IDbContextBase
    {
    }

    /// <summary>
    /// A database context that finds, renames and deletes stored items. Find and SaveChangesAsync
    /// match EF Core's DbContext members.
    /// </summary>
    public interface IBasicContext : IDbContextBase
    {
        T Find<T>(params object[] keyValues) where T : class;

        Task RenameItem<T>(T item, string newName, bool dispose = true) where T : class, INameData;

        Task<bool> DeleteItem<T>(T item) where T : class;

        Task<int> SaveChangesAsync(CancellationToken cancellationToken);
    }
}

namespace GALMEZA.CommonModels.Interfaces.Progress
{
    /// <summary>
    /// What a long task reports through while a progress dialog shows it.
    /// </summary>
    public interface IProgressReporter
    {
        void Determinate(string message, int percentage);

        void Indeterminate(string message);

        void Close();
    }
}
