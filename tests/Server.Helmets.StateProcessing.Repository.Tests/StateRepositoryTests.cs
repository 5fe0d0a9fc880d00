using System;
using System.Linq;
using System.Threading.Tasks;
using Server.Helmets.StateProcessing.Repository.Concrete.Db;
using Server.Helmets.StateProcessing.Repository.Concrete.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;
using Xunit;

namespace Server.Helmets.StateProcessing.Repository.Tests
{
    [Collection("ClickHouse"), Trait("Category", "ClickHouse")]
    public class StateRepositoryTests(ClickHouseFixture db)
    {
        private static readonly DateTimeOffset T0 = new(2026, 3, 1, 10, 0, 0, TimeSpan.Zero);

        [Fact]
        public async Task StoresStateAndReadsOnlineBlockBySerialAndBounds()
        {
            var helper = new ClickhouseHelper();
            using var repo = new StateRepository(db.Settings, helper, new ClickhouseRepository(helper));
            await repo.InsertAsync(Enumerable.Range(0, 3).Select(i => new InventoryState
            {
                Serial = 8001, EventTime = T0.AddMinutes(i), ReceivedTime = T0.AddMinutes(i).AddSeconds(1),
                Online = true, OnlineCount = i
            }).ToArray());

            var online = (await repo.GetMetricsAsync<InventoryOnline>(8001, T0.AddMinutes(1), T0.AddMinutes(2))).ToArray();

            Assert.Equal(new[] { 1, 2 }, online.Select(o => o.OnlineCount));
            Assert.Equal(T0.AddMinutes(1), online[0].EventTime);
            Assert.Equal(T0.AddMinutes(1).AddSeconds(1), online[0].ReceivedTime);
        }
    }
}
