// Stand-in for the maker's settings library (GALMEZA.Settings.Database): named database connections read from connections.json in the app-data folder.
using System.Collections.Generic;
using System.IO;
using GALMEZA.CommonModels.Database;
using Newtonsoft.Json;

namespace GALMEZA.Settings.Database
{
    public class DatabaseConnectionsManager
    {
        public static DatabaseConnectionsManager Instance { get; } = new();

        /// <summary>
        /// The file holds an object of connections keyed by name; an unknown name throws
        /// KeyNotFoundException.
        /// </summary>
        public DockerDatabaseConnectionData GetDockerConnectionData(string connectionName) =>
            JsonConvert.DeserializeObject<Dictionary<string, DockerDatabaseConnectionData>>(
                File.ReadAllText(AppDataPath.GetFilename("connections.json")))[connectionName];
    }
}
