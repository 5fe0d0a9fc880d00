/*
 * Unit tests for the in-memory repositories, with no database. The specific and generic stores
 * must keep the reading with the newest EventTime whatever order readings arrive in, and give null
 * for anything never stored. The transmitter monitor must turn a series of arrivals into delay
 * statistics per device and overall.
 */
using System;
using System.Collections.Generic;
using Server.Helmets.StateProcessing.Repository.Concrete.Mem;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Models;
using Xunit;

namespace Server.Helmets.StateProcessing.Repository.Tests
{
    public class MemRepositoriesTests
    {
        private static readonly DateTimeOffset T0 = new(2026, 3, 1, 10, 0, 0, TimeSpan.Zero);

        private static InventorySensorInt Sensor(int type, int seconds, int state) =>
            new() { Serial = 1, SensorIntType = type, EventTime = T0.AddSeconds(seconds), SensorIntState = state };

        [Fact]
        public void SpecificKeepsLatestReadingPerDevice()
        {
            var repo = new SpecificSensorsRepository();
            repo.SetCondition(new InventoryBattery { Serial = 1, EventTime = T0, BatterySoc = 90 });
            repo.SetCondition(new InventoryBattery { Serial = 1, EventTime = T0.AddMinutes(2), BatterySoc = 80 });
            // The +1 min reading arrives last but is older than the +2 min one, so the store keeps
            // 80.
            repo.SetCondition(new InventoryBattery { Serial = 1, EventTime = T0.AddMinutes(1), BatterySoc = 85 });

            // The request's To of T0 does not limit the result: the newest held reading is
            // returned.
            Assert.Equal(80, repo.GetCondition<InventoryBattery>(new Request(1, T0)).BatterySoc);
            // A different reading class for the same device, or a different device, gives null.
            Assert.Null(repo.GetCondition<InventoryOnline>(new Request(1, T0)));
            Assert.Null(repo.GetCondition<InventoryBattery>(new Request(2, T0)));
        }

        [Fact]
        public void GenericKeepsLatestReadingPerDeviceAndType()
        {
            var repo = new GenericSensorsRepository();
            repo.SetCondition(Sensor(1, 10, 5));
            // The dictionary's type 1 reading (5 s, state 4) is older than the stored one (10 s,
            // state 5) and is ignored, while type 2 is added.
            repo.SetCondition(new Dictionary<int, InventorySensorInt> { [1] = Sensor(1, 5, 4), [2] = Sensor(2, 5, 7) });

            // Types 1, 2 and 3 are requested; type 3 was never stored, so it gets a key with a
            // null value.
            var condition = repo.GetCondition<InventorySensorInt>(new Request(1, T0, default, 1, 2, 3));

            Assert.Equal(5, condition[1].SensorIntState);
            Assert.Equal(7, condition[2].SensorIntState);
            Assert.Null(condition[3]);
            // A device with no readings gives null instead of a dictionary.
            Assert.Null(repo.GetCondition<InventorySensorInt>(new Request(2, T0, default, 1)));
        }

        [Fact]
        public void MonitorTracksArrivalDelays()
        {
            var repo = new TransmitterMonitorRepository();
            void Arrive(int eventSeconds, int receivedSeconds) => repo.Actualise(
                new SensorExternalAttributes { Serial = 1, ReceivedTime = T0.AddSeconds(receivedSeconds) },
                T0.AddSeconds(eventSeconds));
            // The delays from event to receipt are 10, 4 and 2 s, averaging 16/3. The gaps between
            // receipts are 10 s and 30 s, averaging 20.
            Arrive(0, 10);
            Arrive(16, 20);
            Arrive(48, 50);

            // Computed at 80 s, the gap from the last receipt (50 s) to now is 30 s.
            var stat = repo.CalcStat(new SensorExternalAttributes { Serial = 1, ReceivedTime = T0.AddSeconds(80) });

            Assert.Equal(3, stat.Count);
            Assert.Equal(2, stat.LastEventXReceivedDelay);
            Assert.Equal(16.0 / 3, stat.AvgEventXReceivedDelay, 9);
            Assert.Equal(30, stat.LastReceivedXReceivedDelay);
            Assert.Equal(20, stat.AvgReceivedXReceivedDelay, 9);
            Assert.Equal(30, stat.LastReceivedXNowDelay);
            // The overall statistic at 60 s also counts three arrivals, all from device 1.
            Assert.Equal(3, repo.CalcStat(T0.AddSeconds(60)).Count);

            // Offline resets the count to 0 and stores the given time as LastReceivedTime.
            var offline = repo.Offline(new SensorExternalAttributes { Serial = 1, ReceivedTime = T0.AddSeconds(90) });
            Assert.Equal(0, offline.Count);
            Assert.Equal(T0.AddSeconds(90), repo.CalcStat(new SensorExternalAttributes { Serial = 1 }).LastReceivedTime);
            // A device never seen gives null.
            Assert.Null(repo.CalcStat(new SensorExternalAttributes { Serial = 2 }));
        }
    }
}
