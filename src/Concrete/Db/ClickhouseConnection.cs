/*
 * Holds one open ClickHouse connection for each derived repository. The protected constructor
 * builds the connection from the settings' connection string, opens it at once and exposes it to
 * subclasses, which pass it to their query and insert calls. Disposing the object disposes that
 * connection.
 */
using ClickHouse.Client.ADO;
using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using System;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
    public record ClickhouseSettings
    {
        public string ConnectionString { get; set; }
    }

    public class ClickhouseConnection : IDisposable
    {
        private readonly ClickhouseSettings _settings;
        protected readonly ClickHouseConnection connection;

        protected ClickhouseConnection(ClickhouseSettings settings)
        {
            _settings = settings;
            connection = GetConnection(_settings);
            // If opening fails, the connection is disposed before the exception is rethrown, so a
            // failed constructor leaves nothing open.
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            connection?.Dispose();
        }

        /// <summary>
        /// The defaults turn compression and custom decimals on and sessions off. The three indexed
        /// entries add extra server settings to the built connection string.
        /// </summary>
        public static ClickHouseConnection GetConnection(
            ClickhouseSettings settings, bool compression = true, bool session = false, bool customDecimals = true)
        {
            return new ClickHouseConnection(new ClickHouseConnectionStringBuilder(settings.ConnectionString)
            {
                Compression = compression,
                UseSession = session,
                UseCustomDecimals = customDecimals,
                ["set_allow_experimental_geo_types"] = 1,
                ["set_allow_experimental_object_type"] = 1,
                ["set_output_format_json_named_tuples_as_objects"] = 1
            }.ConnectionString);
        }
    }
}
