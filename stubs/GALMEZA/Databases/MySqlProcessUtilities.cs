// Stand-in for the maker's database library (GALMEZA.Databases.Backup.Docker): backup and restore through the MySQL client tools (mysqldump, mysql).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GALMEZA.CommonModels.Database;

namespace GALMEZA.Databases.Backup.Docker
{
    /// <summary>
    /// Extra mysqldump arguments.
    /// </summary>
    public record MySqlDatabaseBackupOptions(params string[] Arguments)
    {
        public static MySqlDatabaseBackupOptions Default { get; } = new("--routines", "--triggers", "--single-transaction");
    }

    /// <summary>
    /// Runs the client tools found on PATH; a tool that exits with an error throws
    /// InvalidOperationException carrying its error output.
    /// </summary>
    public static class MySqlProcessUtilities
    {
        public static void Backup(DockerDatabaseConnectionData connection, string path, MySqlDatabaseBackupOptions options) =>
            Run("mysqldump", connection, null, options.Arguments.Append("--result-file=" + path).Append(connection.Database));

        /// <summary>
        /// Feeds the SQL file to mysql on its standard input.
        /// </summary>
        public static void Restore(DockerDatabaseConnectionData connection, string path) =>
            Run("mysql", connection, path, [connection.Database]);

        private static void Run(string tool, DockerDatabaseConnectionData connection, string inputFile, IEnumerable<string> arguments)
        {
            var info = new ProcessStartInfo(tool)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true,
                RedirectStandardInput = inputFile != null
            };
            foreach (var argument in new[] { "-h", connection.Host, "-P", connection.Port.ToString(), "-u", connection.User }.Concat(arguments))
                info.ArgumentList.Add(argument);
            // The password goes through the environment, not the visible command line.
            info.Environment["MYSQL_PWD"] = connection.Password;

            using var process = Process.Start(info);
            var error = process.StandardError.ReadToEndAsync();
            if (inputFile != null)
            {
                using (var input = File.OpenRead(inputFile))
                    input.CopyTo(process.StandardInput.BaseStream);
                process.StandardInput.Close();
            }
            process.WaitForExit();
            if (process.ExitCode != 0)
                throw new InvalidOperationException($"{tool} exited with code {process.ExitCode}: {error.Result}");
        }
    }
}
