// Stand-in for the maker's common models (GALMEZA.CommonModels and .Database, .Enums.Search, .Importing): shared enums and the database connection data.
namespace GALMEZA.CommonModels
{
    public enum WorkerUserLevel
    {
        DisabledUser,
        Operator,
        Technician,
        Manager,
        Owner
    }

    public enum PrintMode
    {
        Disabled,
        All,
        Passed,
        Failed
    }
}

namespace GALMEZA.CommonModels.Enums.Search
{
    public enum SearchMode
    {
        CurrentActive,
        Next,
        Previous
    }
}

namespace GALMEZA.CommonModels.Importing
{
    public enum ImportResult
    {
        NewItem,
        MergedWithExistingItem,
        PresentInDatabase
    }
}

namespace GALMEZA.CommonModels.Database
{
    /// <summary>
    /// A MySQL server reached by the client tools.
    /// </summary>
    public class DockerDatabaseConnectionData
    {
        public string Host { get; set; } = "localhost";

        public int Port { get; set; } = 3306;

        public string User { get; set; }

        public string Password { get; set; }

        public string Database { get; set; }
    }
}
