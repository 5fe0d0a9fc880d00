using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using Server.Helmets.StateProcessing.Repository.Abstract.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db.Inventory
{
    public class BleItemsRepository : ClickhouseConnection, IBleItemsRepository
    {
        private const string table = "inventory.BleItem";

        private readonly IClickhouseHelper _helper;

        private readonly IClickhouseRepository _repo;

        public BleItemsRepository(
            ClickhouseSettings settings,
            IClickhouseHelper helper, 
            IClickhouseRepository repo) : base(settings)
        {
            _helper = helper;

            _repo = repo;
        }

        public async Task<IEnumerable<InventoryBleItem>> GetBySerialAsync(
            long serial, 
            DateTimeOffset dateFrom, 
            DateTimeOffset? dateTo)
        {
            return await GetBleItemsAsync(new BleItemRequest
            {
                Serial = serial,
                From = dateFrom,
                To = dateTo
            });
        }

        public async Task<IEnumerable<InventoryBleItem>> GetBleItemsAsync(BleItemRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));

            var names = _helper.GetNamesEscaped<InventoryBleItem>();
            var query = $"SELECT {names} FROM {table} WHERE Serial={request.Serial}";
            var parameters = new Dictionary<string, object>();
            if (request.From.HasValue)
            {
                if (request.From.Value != DateTimeOffset.MinValue)
                {
                    parameters["from"] = request.From?.ToUniversalTime();
                    query += " AND EventTime>={from:DateTime64(3, 'UTC')}";
                }
            }
            if (request.To.HasValue)
            {
                if (request.To.Value != DateTimeOffset.MinValue)
                {
                    parameters["to"] = request.To?.ToUniversalTime();
                    query += " AND EventTime<={to:DateTime64(3, 'UTC')}";
                }
            }
            if (!string.IsNullOrEmpty(request.Where))
            {
                query += $" {request.Where}";
            }
            if (!string.IsNullOrEmpty(request.OrderBy))
            {
                query += $" ORDER BY {request.OrderBy}";
            }
            if (request.Take > 0)
            {
                query += $" LIMIT {request.Take}";
            }

            return await _repo.QueryAsync<InventoryBleItem>(connection, query, parameters);
        }

        public async Task InsertAsync(InventoryBleItem[] items)
        {
            await _repo.InsertAsync(connection, table, items);
        }
    }
}
