-- Tables read and written by the library. A real ClickHouse server gets this file applied once.
-- Columns are named as the entity properties.
CREATE DATABASE IF NOT EXISTS broker;
CREATE DATABASE IF NOT EXISTS inventory;

CREATE TABLE IF NOT EXISTS broker.Company
(
    Id Int32,
    Name String,
    RoleId Int32,
    TrCreated DateTime64(3, 'UTC'),
    TrUpdated DateTime64(3, 'UTC'),
    TrCreatorId Int32,
    TrEditorId Int32
) ENGINE = MergeTree ORDER BY Id;

-- Floors and Polygons hold JSON text, read back through JSONExtract.
CREATE TABLE IF NOT EXISTS broker.Geofence
(
    Id Int32,
    Name String,
    CompanyId Int32,
    Category Int32,
    NeedDetectEntry Bool,
    NeedDetectExit Bool,
    Floors String,
    Polygons String,
    TrOwnerId Int32,
    TrEditorId Int32,
    TrCreated DateTime64(3, 'UTC'),
    TrUpdated DateTime64(3, 'UTC')
) ENGINE = MergeTree ORDER BY Id;

CREATE TABLE IF NOT EXISTS broker.Helmet
(
    Id Int32,
    Serial Int64,
    Name String,
    Sim Int64,
    TypeId Int32,
    MacAddress Int64,
    TrCreatorId Int32,
    TrEditorId Int32,
    TrDeleterId Int32,
    TrCreated DateTime64(3, 'UTC'),
    TrUpdated DateTime64(3, 'UTC'),
    TrDeleted DateTime64(3, 'UTC')
) ENGINE = MergeTree ORDER BY Id;

CREATE TABLE IF NOT EXISTS broker.PpeType
(
    Id Int32,
    CompanyId Int32,
    Type Int32,
    Name String,
    TrCreated DateTime64(3, 'UTC'),
    TrCreatorId Int32,
    TrUpdated DateTime64(3, 'UTC'),
    TrEditorId Int32,
    TrDeleted DateTime64(3, 'UTC'),
    TrDeleterId Int32
) ENGINE = MergeTree ORDER BY Id;

CREATE TABLE IF NOT EXISTS inventory.BleItem
(
    Serial Int64,
    EventTime DateTime64(3, 'UTC'),
    ReceivedTime DateTime64(3, 'UTC'),
    TimeOffset Int32,
    Rssi Int32,
    Address Int64,
    Data Array(UInt8),
    Radar Int64,
    TypeId Int32
) ENGINE = MergeTree ORDER BY (Serial, EventTime);

CREATE TABLE IF NOT EXISTS inventory.Invalid
(
    Serial Int64,
    EventTime DateTime64(3, 'UTC'),
    ReceivedTime DateTime64(3, 'UTC'),
    RealEventTime DateTime64(3, 'UTC'),
    EventType Int32,
    InvalidationType Int32,
    Data String
) ENGINE = MergeTree ORDER BY (Serial, EventTime);

CREATE TABLE IF NOT EXISTS inventory.Raw
(
    Serial Int64,
    EventTime DateTime64(3, 'UTC'),
    ReceivedTime DateTime64(3, 'UTC'),
    Angle Bool,
    AngleTilt Int16,
    Battery Bool,
    BatteryVoltageMv Int32,
    BatterySoc Int32,
    BatteryTemp Int32,
    BatteryCapacity Int32,
    BatterySoh Int32,
    BatteryAvgCur Int32,
    BatteryChargeState Int32,
    Bluetooth Bool,
    BluetoothTags String,
    Distance Bool,
    DistanceMinValue Int32,
    DistanceValues Int32,
    Location Bool,
    LocationLon Float64,
    LocationLat Float64,
    LocationSpeed Int32,
    LocationCourse Int32,
    LocationCource UInt8,
    LocationZ Int32,
    SatInfo Bool,
    SatFixMode Int32,
    SatsInView Int32,
    SatsUsed Int32,
    SatNum Int32,
    SatSignal Int32,
    SatAzimuth Int32,
    SatElevation Int32,
    Motion Bool,
    MotionState Int32,
    Online Bool,
    OnlineCount Int32,
    Pressure Bool,
    PressureValue Int32,
    PressureTemperature Int32,
    System Bool,
    SystemSoftwareVersion Int32,
    SystemHardwareVersion Int32,
    SystemResetCause Int32,
    SensorInt Bool,
    SensorIntType Int32,
    SensorIntState Int32,
    Temperature Bool,
    TemperatureValue Int32,
    Fall Bool,
    FallDuration Int32,
    FallComment String,
    Shock Bool,
    ShockDuration Int32,
    ShockMaxAxel Int32,
    ShockThresholdNum Int32,
    ShockThresholdDuration Int32,
    ShockThresholdLevel Int32,
    ShockComment String,
    Sos Bool,
    SosComment String
) ENGINE = MergeTree ORDER BY (Serial, EventTime);

CREATE TABLE IF NOT EXISTS inventory.State
(
    Serial Int64,
    EventTime DateTime64(3, 'UTC'),
    ReceivedTime DateTime64(3, 'UTC'),
    Battery Bool,
    BatteryVoltageMv Int32,
    BatterySoc Int32,
    BatteryTemp Int32,
    BatteryCapacity Int32,
    BatterySoh Int32,
    BatteryAvgCur Int32,
    BatteryChargeState Int32,
    Online Bool,
    OnlineCount Int32,
    SensorInt Bool,
    SensorIntType Int32,
    SensorIntState Int32
) ENGINE = MergeTree ORDER BY (Serial, EventTime);
