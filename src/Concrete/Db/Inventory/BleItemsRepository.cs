/*
 * Reads and writes inventory.BleItem rows over the connection the base class opens, handing query
 * text and parameters to the shared ClickHouse repository. Reads filter by serial and an optional
 * time window, then sort by event time.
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
    public partial class BleItemsRepository : ClickhouseConnection, IBleItemsRepository
    {
        private const string table = "inventory.BleItem";
        private const string query = "SELECT * FROM inventory.BleItem";

        private readonly IClickhouseRepository _repo;

        public BleItemsRepository(ClickhouseSettings settings, IClickhouseRepository repo) : base(settings)
        {
            _repo = repo;
        }

        public async Task<IEnumerable<InventoryBleItem>> GetBleItemsAsync(BleItemRequest request)
        {
            var param = new Dictionary<string, object>();
            // Serial goes into the text directly. From and To are converted to UTC and travel as
            // typed DateTime64(3, 'UTC') parameters.
            var queryText = query + $" WHERE Serial={request.Serial}";

            if (request.From != null)
            {
                param["dateFrom"] = request.From?.ToUniversalTime();
                queryText += $" AND EventTime>={{dateFrom:DateTime64(3, 'UTC')}}";
            }

            if (request.To != null)
            {
                param["dateTo"] = request.To?.ToUniversalTime();
                queryText += $" AND EventTime<{{dateTo:DateTime64(3, 'UTC')}}";
            }
            // A positive Take returns the newest Take rows, newest first; otherwise all matching
            // rows come back oldest first. For Take 5 the query ends with "ORDER BY EventTime DESC
            // LIMIT 5".
            if (request.Take != null && request.Take > 0)
                queryText += $" ORDER BY EventTime DESC LIMIT {request.Take}";
            else
                queryText += " ORDER BY EventTime ASC";


            return await _repo.QueryAsync<InventoryBleItem>(connection,
                queryText,
                param);
        }

        /// <summary>
        /// Nothing is written for null or empty arrays, because the shared repository returns early
        /// on those.
        /// </summary>
        public async Task InsertAsync(InventoryBleItem[] items)
        {
            await _repo.InsertAsync(connection, table, items);
        }
    }
}
