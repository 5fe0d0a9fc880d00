/*
 * Reads and writes inventory.Invalid rows on the inherited connection, building SELECT text with
 * named parameters and passing it, together with inserts, to the shared ClickHouse repository.
 */
using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using Server.Helmets.StateProcessing.Repository.Abstract.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db.Inventory
{
    public partial class InvalidRepository : ClickhouseConnection, IInvalidRepository
    {
        private const string table = "inventory.Invalid";
        private const string query = "SELECT * FROM inventory.Invalid";

        private readonly IClickhouseRepository _repo;

        public InvalidRepository(ClickhouseSettings settings, IClickhouseRepository repo) : base(settings)
        {
            _repo = repo;
        }

        public async Task<IEnumerable<InventoryInvalid>> GetInvalidAsync(InvalidRequest request)
        {
            var param = new Dictionary<string, object>();

            // The window is half-open, with EventTime >= from and < to. Each bound is added only
            // when it is set, and is sent as a UTC DateTime64(3) parameter named from or to.
            var queryText = query + $" WHERE Serial={request.Serial}";

            if (request.From != null)
            {
                param["from"] = request.From?.ToUniversalTime();
                queryText += $" AND EventTime>={{from:DateTime64(3, 'UTC')}}";
            }

            if (request.To != null)
            {
                param["to"] = request.To?.ToUniversalTime();
                queryText += $" AND EventTime<{{to:DateTime64(3, 'UTC')}}";
            }

            // With Take 3 the newest three rows come back newest first. A missing or non-positive
            // Take returns every row, oldest first.
            if (request.Take != null && request.Take > 0)
                queryText += $" ORDER BY EventTime DESC LIMIT {request.Take}";
            else
                queryText += " ORDER BY EventTime ASC";

            return await _repo.QueryAsync<InventoryInvalid>(connection,
                queryText,
                param);
        }

        /// <summary>
        /// Insert columns come from InventoryInvalid's properties, so each of those properties must
        /// exist as a column in the table.
        /// </summary>
        public async Task InsertAsync(InventoryInvalid[] items)
        {
            await _repo.InsertAsync(connection, table, items);
        }
    }
}
