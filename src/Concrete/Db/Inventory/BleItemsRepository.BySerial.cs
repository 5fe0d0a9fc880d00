/*
 * Fetches BLE detection events for one serial number. It packs the serial and time range into a
 * BleItemRequest and hands it to GetBleItemsAsync, which builds and runs the query. The
 * constructor stores the helper and query repository that the request-based method relies on.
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
        private readonly IClickhouseHelper _helper;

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
            // dateFrom is always set on the request; a null dateTo is copied through as a null To.
            return await GetBleItemsAsync(new BleItemRequest
            {
                Serial = serial,
                From = dateFrom,
                To = dateTo
            });
        }
    }
}
