/*
 * Reads and writes device metric rows in the ClickHouse table inventory.State. Callers pass either
 * a serial with optional bounds and limit, or a full MetricsRequest; the first form is converted
 * into the second. The request form assembles a SELECT whose columns and metric filter depend on
 * T. It binds time bounds as parameters and runs the query through IClickhouseRepository. Inserts
 * go to the same table through that repository.
 */
using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using Server.Helmets.StateProcessing.Repository.Abstract.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;
using Server.Helmets.StateProcessing.Repository.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db.Inventory
{
    public class StateRepository : ClickhouseConnection, IStateRepository
    {
        private const string table = "inventory.State";

        private readonly IClickhouseHelper _helper;

        private readonly IClickhouseRepository _repo;

        public StateRepository(
            ClickhouseSettings settings,
            IClickhouseHelper helper, 
            IClickhouseRepository repo) : base(settings)
        {
            _helper = helper;

            _repo = repo;
        }

        public async Task<IEnumerable<T>> GetMetricsAsync<T>(
            long serial, 
            DateTimeOffset? dateFrom, 
            DateTimeOffset? dateTo = null, 
            int? take = null)
            where T : class, IInventorySpecific, new()
        {
            // The defaults for dateTo and take work only on the class type; the IStateRepository
            // signature has none.
            return await this.GetMetricsAsync<T>(new MetricsRequest
            {
                Serial = serial,
                From = dateFrom,
                To = dateTo,
                Take = take
            });
        }

        public async Task<IEnumerable<T>> GetMetricsAsync<T>(MetricsRequest request)
            where T : class, IInventorySpecific, new()
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            // If From, To and Where are all missing, an ArgumentNullException is thrown before any
            // query runs.
            if (request.From == null && request.To == null && string.IsNullOrEmpty(request.Where))
                throw new ArgumentNullException(nameof(request), "<From>, <To> and <Where> is null");

            // T's short name must be a key of the index; the value found is a condition that
            // limits rows to T's metric and sits after Serial in the WHERE clause.
            var metric = MetricNameByMetricTypeHelper.Index[typeof(T).Name];
            var names = _helper.GetNamesEscaped<T>();
            var query = $"SELECT {names} FROM {table} WHERE Serial={request.Serial} AND {metric}";
            var parameters = new Dictionary<string, object>();
            if (request.From.HasValue)
            {
                // Both bounds are converted to UTC and bound as DateTime64(3, 'UTC'), and both
                // ends are inclusive (>= and <=).
                parameters["from"] = request.From?.ToUniversalTime();
                query += " AND EventTime>={from:DateTime64(3, 'UTC')}";
            }
            if (request.To.HasValue)
            {
                parameters["to"] = request.To?.ToUniversalTime();
                query += " AND EventTime<={to:DateTime64(3, 'UTC')}";
            }
            if (!string.IsNullOrEmpty(request.Where))
            {
                // The Where text is appended verbatim after a space, so it needs its own leading
                // AND or OR.
                query += $" {request.Where}";
            }
            if (!string.IsNullOrEmpty(request.OrderBy))
            {
                query += $" ORDER BY {request.OrderBy}";
            }
            // Only a positive Take adds LIMIT. Example: Serial 7, To set and Take 5 give WHERE
            // Serial=7 AND <metric> AND EventTime<={to:DateTime64(3, 'UTC')} LIMIT 5.
            if (request.Take > 0)
            {
                query += $" LIMIT {request.Take}";
            }

            return await _repo.QueryAsync<T>(connection, query, parameters);
        }

        public async Task InsertAsync<T>(T[] items)
            where T : class, IInventorySpecific, new()
        {
            // T is inferred from items, and the whole array goes to inventory.State in one call.
            await _repo.InsertAsync(connection, table, items);
        }
    }
}
