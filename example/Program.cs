// Stores a few state readings of one device and reads its latest battery condition back.
using System;
using System.Linq;
using Server.Helmets.Query.SDK.Models.Requests;
using Server.Helmets.StateProcessing.Repository.Concrete.Db;
using Server.Helmets.StateProcessing.Repository.Concrete.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;

// The connection string comes from CLICKHOUSE_CONNECTION_STRING, or else a server on the local
// host at port 8123.
var settings = new ClickhouseSettings
{
    ConnectionString = Environment.GetEnvironmentVariable("CLICKHOUSE_CONNECTION_STRING") ?? "Host=127.0.0.1;Port=8123"
};
var helper = new ClickhouseHelper();
// The sensors repository is built on the state repository and reads back the rows that the state
// repository writes.
using var state = new StateRepository(settings, helper, new ClickhouseRepository(helper));
using var sensors = new SpecificSensorsRepository(settings, state);

var now = DateTimeOffset.UtcNow;
// Three readings, taken three, two and one minutes before now, with charge 95, 90, 85 and voltage
// 4000, 3950, 3900 mV.
await state.InsertAsync(new[] { 95, 90, 85 }.Select((soc, i) => new InventoryState
{
    Serial = 1001, EventTime = now.AddMinutes(i - 3), ReceivedTime = now, Battery = true, BatterySoc = soc, BatteryVoltageMv = 4000 - i * 50
}).ToArray());

// The latest battery reading at or before now should be the 85% one from a minute ago.
var battery = await sensors.GetConditionAsync<InventoryBattery>(new ConditionRequest(1001, now));
Console.WriteLine($"Device {battery.Serial} at {battery.EventTime:u}: battery {battery.BatterySoc}%, {battery.BatteryVoltageMv} mV");

/// <summary>
/// The positional properties HelmetSerial and To meet ISpecificConditionRequest.
/// </summary>
record ConditionRequest(long HelmetSerial, DateTimeOffset To) : ISpecificConditionRequest;
