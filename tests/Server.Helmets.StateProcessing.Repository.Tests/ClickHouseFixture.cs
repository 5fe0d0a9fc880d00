/*
 * Gives all database test classes one shared server. The constructor first tries the configured
 * connection and returns at once if it opens. Otherwise it walks up from the test output folder to
 * find stubs/clickhouse/server.js. It then starts that script under Node with the schema file, the
 * port from the connection string and a new temporary data folder, and polls until connections
 * succeed. Dispose kills that process tree and deletes the folder. When an outside server
 * answered, both fields stay null and Dispose does nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ClickHouse.Client.ADO;
using Server.Helmets.StateProcessing.Repository.Concrete.Db;
using Xunit;

namespace Server.Helmets.StateProcessing.Repository.Tests
{
    /// <summary>
    /// The server the database tests share: the one at CLICKHOUSE_CONNECTION_STRING when it
    /// answers, else the stand-in of stubs/clickhouse on a fresh data folder, ended afterwards.
    /// </summary>
    public sealed class ClickHouseFixture : IDisposable
    {
        private readonly Process _server;

        private readonly DirectoryInfo _data;

        public ClickhouseSettings Settings { get; } = new()
        {
            ConnectionString = Environment.GetEnvironmentVariable("CLICKHOUSE_CONNECTION_STRING")
                ?? "Host=127.0.0.1;Port=8123"
        };

        public ClickHouseFixture()
        {
            if (Answers())
                return;

            var root = AppContext.BaseDirectory;
            // GetDirectoryName returns null at the filesystem root, which ends the search with the
            // exception.
            while (!File.Exists(Path.Combine(root, "stubs", "clickhouse", "server.js")))
                root = Path.GetDirectoryName(root) ?? throw new InvalidOperationException("stubs/clickhouse not found");
            var start = new ProcessStartInfo("node", "stubs/clickhouse/server.js src/Schema.sql") { WorkingDirectory = root };
            // The server listens on the port named in the connection string, so Settings reaches
            // it unchanged.
            start.Environment["CLICKHOUSE_PORT"] = new ClickHouseConnectionStringBuilder(Settings.ConnectionString).Port.ToString();
            _data = Directory.CreateTempSubdirectory("clickhouse-data-");
            start.Environment["CLICKHOUSE_DATA"] = _data.FullName;
            _server = Process.Start(start);

            // Polls every 100 ms, giving up after 300 tries (about 30 seconds) or as soon as the
            // process exits.
            for (var i = 0; !Answers(); i++)
            {
                if (i == 300 || _server.HasExited)
                    throw new InvalidOperationException("The ClickHouse stand-in did not start");
                Thread.Sleep(100);
            }
        }

        private bool Answers()
        {
            try
            {
                using var connection = ClickhouseConnection.GetConnection(Settings);
                // Any exception from opening, whatever its type, counts as not answering.
                connection.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree. The wait means the process has exited before
            // its data folder is deleted.
            _server?.Kill(true);
            _server?.WaitForExit();
            _server?.Dispose();
            _data?.Delete(true);
        }
    }

    /// <summary>
    /// Every class marked with Collection("ClickHouse") receives this one fixture instance, which
    /// is created before the first of them and disposed after the last.
    /// </summary>
    [CollectionDefinition("ClickHouse")]
    public class ClickHouseCollection : ICollectionFixture<ClickHouseFixture>
    {
    }
}
