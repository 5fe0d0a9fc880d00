/*
 * Runs Dapper queries and bulk inserts on a connection the caller supplies, and never opens or
 * disposes that connection itself. The helper supplies the column names and the per-entity value
 * rows.
 */
using ClickHouse.Client.ADO;
using ClickHouse.Client.Copy;
using Dapper;
using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
    public class ClickhouseRepository : IClickhouseRepository
    {
        private const int MaxBatchSize = 10000;

        private readonly IClickhouseHelper _helper;
        
        public ClickhouseRepository(IClickhouseHelper helper)
        {
            _helper = helper;
        }

        /// <summary>
        /// A null parameter set is replaced by an empty dictionary, so Dapper always receives a
        /// parameter object.
        /// </summary>
        public async Task<IEnumerable<T>> QueryAsync<T>(ClickHouseConnection connection, string query, Dictionary<string, object> parameters = null) where T : class, new()
        {
            return await connection.QueryAsync<T>(
                sql: query,
                param: parameters ?? new Dictionary<string, object>()
            );
        }

        public async Task InsertAsync<T>(ClickHouseConnection connection, string table, T[] items) where T : class, new()
        {
            // Null or empty arrays return without contacting the server.
            if (items == null || items.Length == 0)
                return;

            var values = _helper.GetValues(items);
            // Values and fields are both taken in property order, so each value goes to the column
            // of its property, and every entity property must be a column of the table.
            var fields = _helper.GetFields<T>();

            // The batch size is the item count capped at MaxBatchSize: 300 items go in one batch
            // of 300, while 25000 items go in batches of 10000.
            using var bulkCopy = new ClickHouseBulkCopy(connection)
            {
                DestinationTableName = table,
                ColumnNames = fields,
                BatchSize = items.Length > MaxBatchSize ? MaxBatchSize : items.Length,
                MaxDegreeOfParallelism = 8
            };

            // InitAsync is awaited before WriteToServerAsync, the order the bulk copy needs.
            await bulkCopy.InitAsync();
            await bulkCopy.WriteToServerAsync(values, CancellationToken.None);
        }
    }
}
