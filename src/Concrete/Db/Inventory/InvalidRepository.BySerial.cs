/*
 * Fetches invalid events for one serial number. It wraps the serial and time range in an
 * InvalidRequest and passes it to GetInvalidAsync, which does the querying. The constructor keeps
 * the helper and query repository for that request-based method.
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
        private readonly IClickhouseHelper _helper;

        public InvalidRepository(
            ClickhouseSettings settings,
            IClickhouseHelper helper, 
            IClickhouseRepository repo) : base(settings)
        {
            _helper = helper;

            _repo = repo;
        }

        public async Task<IEnumerable<InventoryInvalid>> GetBySerialAsync(
            long serial, 
            DateTimeOffset dateFrom, 
            DateTimeOffset? dateTo)
        {
            // From always receives dateFrom; a null dateTo becomes a null To, which
            // GetInvalidAsync receives unchanged.
            return await GetInvalidAsync(new InvalidRequest
            {
                Serial = serial,
                From = dateFrom,
                To = dateTo
            });
        }
    }
}
