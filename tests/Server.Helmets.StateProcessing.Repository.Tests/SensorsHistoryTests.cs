/*
 * Integration tests for the database-backed sensor repositories, which read the rows a
 * StateRepository writes. Readings go in through the shared _state field and come back in three
 * forms: the condition at a time, the events in a range, and the event before a given one. The
 * generic case is also checked to keep sensor types apart.
 */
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
    public class SensorsHistoryTests(ClickHouseFixture db) : IDisposable
    {
        private static readonly DateTimeOffset T0 = new(2026, 3, 1, 10, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own StateRepository,
        /// disposed by Dispose.
        /// </summary>
        private readonly StateRepository _state = new(db.Settings, new ClickhouseHelper(), new ClickhouseRepository(new ClickhouseHelper()));

        public void Dispose() => _state.Dispose();

        [Fact]
        public async Task SpecificHistoryGivesConditionEventsAndPreviousEvent()
        {
            using var repo = new SpecificSensorsRepository(db.Settings, _state);
            // Battery readings 90, 85, 80 at T0, +1 and +2 min.
            var readings = new[] { 90, 85, 80 }.Select((soc, i) => new InventoryBattery
            {
                Serial = 8401, EventTime = T0.AddMinutes(i), Battery = true, BatterySoc = soc
            }).ToArray();
            await _state.InsertAsync(readings);

            // The condition at +1 min is the reading at exactly +1 min, not the later 80.
            Assert.Equal(85, (await repo.GetConditionAsync<InventoryBattery>(new Request(8401, T0.AddMinutes(1)))).BatterySoc);
            // The range T0 to +2 min leaves out the +2 min reading, so To is exclusive.
            var events = await repo.GetEventsAsync<InventoryBattery>(new Request(8401, T0.AddMinutes(2), T0));
            Assert.Equal(new[] { 90, 85 }, events.Select(e => e.BatterySoc));
            // The event before the +2 min reading is the one at +1 min.
            Assert.Equal(85, (await repo.GetPrevEventAsync(readings[2])).BatterySoc);
        }

        [Fact]
        public async Task GenericHistoryKeepsSensorTypesApart()
        {
            using var repo = new GenericSensorsRepository(db.Settings, _state);
            // Each tuple is (type, minute, state): type 1 at 0 and 2 min, type 2 at 1 min, type 3
            // at 3 min.
            var readings = new[] { (1, 0, 10), (2, 1, 20), (1, 2, 12), (3, 3, 30) }.Select(r => new InventorySensorInt
            {
                Serial = 8501, SensorIntType = r.Item1, EventTime = T0.AddMinutes(r.Item2), SensorInt = true, SensorIntState = r.Item3
            }).ToArray();
            await _state.InsertAsync(readings);

            // At +2 min the latest type 1 reading is 12 and type 2 is 20; type 3's only reading
            // comes later, so its value is null.
            var condition = await repo.GetConditionAsync<InventorySensorInt>(new Request(8501, T0.AddMinutes(2), default, 1, 2, 3));
            Assert.Equal(12, condition[1].SensorIntState);
            Assert.Equal(20, condition[2].SensorIntState);
            Assert.Null(condition[3]);
            // Before any reading the whole result is null, not a dictionary of nulls.
            Assert.Null(await repo.GetConditionAsync<InventorySensorInt>(new Request(8501, T0.AddMinutes(-1), default, 1, 2)));

            // Events come back grouped by type; type 3 lies in the range but is left out by the
            // type list.
            var events = await repo.GetEventsAsync<InventorySensorInt>(new Request(8501, T0.AddMinutes(4), T0, 1, 2));
            Assert.Equal(new[] { 10, 12 }, events[1].Select(e => e.SensorIntState));
            Assert.Equal(new[] { 20 }, events[2].Select(e => e.SensorIntState));
            // The previous event stays within the same type: for type 1 at +2 min it is type 1 at
            // T0 (10), not type 2 at +1 min.
            Assert.Equal(10, (await repo.GetPrevEventAsync(readings[2])).SensorIntState);
        }
    }
}
