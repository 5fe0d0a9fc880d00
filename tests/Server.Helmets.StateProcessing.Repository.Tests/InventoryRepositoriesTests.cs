/*
 * Integration tests for the inventory repositories on the shared ClickHouse server. Each test
 * inserts a short series of rows for its own device serial, one minute apart from T0, and reads
 * them back. The checks cover ordering, Take limits and whether each time bound includes or
 * excludes its edge row. The bounds differ between methods, as the comments below trace.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Server.Helmets.Query.SDK.Enums;
using Server.Helmets.StateProcessing.Repository.Concrete.Db;
using Server.Helmets.StateProcessing.Repository.Concrete.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Models;
using Xunit;

namespace Server.Helmets.StateProcessing.Repository.Tests
{
    [Collection("ClickHouse"), Trait("Category", "ClickHouse")]
    public class InventoryRepositoriesTests(ClickHouseFixture db)
    {
        private static readonly DateTimeOffset T0 = new(2026, 3, 1, 10, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// One helper is shared by all tests, passed both to the repositories and to each
        /// ClickhouseRepository.
        /// </summary>
        private static readonly ClickhouseHelper Helper = new();

        [Fact]
        public async Task StoresAndReadsBleItems()
        {
            using var repo = new BleItemsRepository(db.Settings, new ClickhouseRepository(Helper));
            // Three items at T0, +1 and +2 min, with Rssi -50, -51, -52 and a last data byte of 0,
            // 1, 2.
            await repo.InsertAsync(Enumerable.Range(0, 3).Select(i => new InventoryBleItem
            {
                Serial = 8101, EventTime = T0.AddMinutes(i), Rssi = -50 - i, Data = new byte[] { 1, 2, (byte)i }
            }).ToArray());

            // With no Take and no bounds, all three come back oldest first.
            var all = (await repo.GetBleItemsAsync(new BleItemRequest { Serial = 8101 })).ToArray();
            Assert.Equal(new[] { -50, -51, -52 }, all.Select(b => b.Rssi));
            // The byte array survives the round trip: the third item ends in 2.
            Assert.Equal(new byte[] { 1, 2, 2 }, all[2].Data);
            // Take = 2 gives the newest first: the items at +2 and +1 min.
            var newest = await repo.GetBleItemsAsync(new BleItemRequest { Serial = 8101, Take = 2 });
            Assert.Equal(new[] { T0.AddMinutes(2), T0.AddMinutes(1) }, newest.Select(b => b.EventTime));
            // A From of +1 min with no To includes the row at exactly +1 min and everything after
            // it, giving -51 and -52.
            Assert.Equal(new[] { -51, -52 }, (await repo.GetBySerialAsync(8101, T0.AddMinutes(1), null)).Select(b => b.Rssi));
            // To is exclusive here: with bounds T0 and +2 min only the rows at T0 and +1 min come
            // back.
            Assert.Equal(new[] { -50, -51 }, (await repo.GetBySerialAsync(8101, T0, T0.AddMinutes(2))).Select(b => b.Rssi));
        }

        [Fact]
        public async Task StoresAndReadsInvalidEvents()
        {
            using var repo = new InvalidRepository(db.Settings, Helper, new ClickhouseRepository(Helper));
            // EventTime moves forward a minute per row while RealEventTime moves back a day, so
            // the two are ordered oppositely.
            await repo.InsertAsync(Enumerable.Range(0, 3).Select(i => new InventoryInvalid
            {
                Serial = 8201, EventTime = T0.AddMinutes(i), RealEventTime = T0.AddDays(-i),
                EventType = EventType.Battery, InvalidationType = (InvalidationType)2, Data = $"bad {i}"
            }).ToArray());

            // The order bad 0, 1, 2 follows EventTime; ordering by RealEventTime would reverse it.
            var all = (await repo.GetInvalidAsync(new InvalidRequest { Serial = 8201 })).ToArray();
            Assert.Equal(new[] { "bad 0", "bad 1", "bad 2" }, all.Select(e => e.Data));
            Assert.Equal(T0.AddDays(-2), all[2].RealEventTime);
            Assert.Equal(EventType.Battery, all[2].EventType);
            Assert.Equal((InvalidationType)2, all[2].InvalidationType);
            // Take = 2 again returns the two newest first.
            var newest = await repo.GetInvalidAsync(new InvalidRequest { Serial = 8201, Take = 2 });
            Assert.Equal(new[] { "bad 2", "bad 1" }, newest.Select(e => e.Data));
            // GetBySerialAsync bounds behave as for BLE items: From is inclusive and To is
            // exclusive.
            Assert.Equal(new[] { "bad 1", "bad 2" }, (await repo.GetBySerialAsync(8201, T0.AddMinutes(1), null)).Select(e => e.Data));
            Assert.Equal(new[] { "bad 0", "bad 1" }, (await repo.GetBySerialAsync(8201, T0, T0.AddMinutes(2))).Select(e => e.Data));
        }

        [Fact]
        public async Task StoresRawAndReadsOnlyRowsWithTheBatteryBlock()
        {
            using var repo = new RawRepository(db.Settings, Helper, new ClickhouseRepository(Helper));
            // The second row has SOC 0, so its Battery flag is false, marking its battery block as
            // absent.
            await repo.InsertAsync(new[] { 90, 0, 80, 70 }.Select((soc, i) => new InventoryRaw
            {
                Serial = 8301, EventTime = T0.AddMinutes(i), Battery = soc > 0, BatterySoc = soc
            }).ToArray());

            // Both bounds are inclusive here: the +3 min row is kept, and the +1 min row drops out
            // only because its Battery flag is false.
            var bounded = await repo.GetMetricsAsync<InventoryBattery>(8301, T0.AddMinutes(1), T0.AddMinutes(3));
            Assert.Equal(new[] { 80, 70 }, bounded.Select(b => b.BatterySoc));
            // With From and Take but no To, the result is the two oldest flagged rows from T0 on,
            // oldest first: 90 at T0 and 80 at +2 min.
            var taken = await repo.GetMetricsAsync<InventoryBattery>(new MetricsRequest { Serial = 8301, From = T0, Take = 2 });
            Assert.Equal(new[] { 90, 80 }, taken.Select(b => b.BatterySoc));
            // A request with neither From nor Take throws ArgumentNullException.
            await Assert.ThrowsAsync<ArgumentNullException>(() => repo.GetMetricsAsync<InventoryBattery>(new MetricsRequest { Serial = 8301 }));
        }

        [Fact]
        public async Task StoresStateAndReadsOnlineBlockBySerialAndBounds()
        {
            using var repo = new StateRepository(db.Settings, Helper, new ClickhouseRepository(Helper));
            await repo.InsertAsync(Enumerable.Range(0, 3).Select(i => new InventoryState
            {
                Serial = 8001, EventTime = T0.AddMinutes(i), ReceivedTime = T0.AddMinutes(i).AddSeconds(1),
                Online = true, OnlineCount = i
            }).ToArray());

            // Both bounds are inclusive, so the rows at +1 and +2 min give OnlineCount 1 and 2.
            var online = (await repo.GetMetricsAsync<InventoryOnline>(8001, T0.AddMinutes(1), T0.AddMinutes(2))).ToArray();

            Assert.Equal(new[] { 1, 2 }, online.Select(o => o.OnlineCount));
            // ReceivedTime is carried into the InventoryOnline projection too.
            Assert.Equal(T0.AddMinutes(1).AddSeconds(1), online[0].ReceivedTime);
        }
    }
}
