/*
 * One flat row holding every sensor group a device message may carry, each group led by a bool
 * named after it, such as Angle, Battery or Location, and followed by that group's values. It
 * derives from InventorySpecific, not InventoryGeneric, so it fits the specific-sensor repository
 * but not the generic one, even though it implements IInventoryGeneric.
 */
using Server.Helmets.Query.SDK.Enums;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory
{
    public class InventoryRaw : InventorySpecific, IInventoryAngle, IInventoryBattery, IInventoryBluetooth, IInventoryDistance,
        IInventorySatInfo, IInventoryPressure, IInventorySystem, IInventorySensorInt, IInventoryGeneric,
        IInventoryTemperature, IInventoryFall, IInventoryShock, IInventorySos
    {
        public bool Angle { get; set; }

        public short AngleTilt { get; set; }

        public bool Battery { get; set; }

        public int BatteryVoltageMv { get; set; }

        public int BatterySoc { get; set; }

        public int BatteryTemp { get; set; }

        public int BatteryCapacity { get; set; }

        public int BatterySoh { get; set; }

        public int BatteryAvgCur { get; set; }

        public ChargeState BatteryChargeState { get; set; }

        public bool Bluetooth { get; set; }

        public string BluetoothTags { get; set; }

        public bool Distance { get; set; }

        public int DistanceMinValue { get; set; }

        public int DistanceValues { get; set; }

        /// <summary>
        /// The Location group is not covered by any interface this class lists.
        /// </summary>
        public bool Location { get; set; }

        public double LocationLon { get; set; }

        public double LocationLat { get; set; }

        public int LocationSpeed { get; set; }

        public int LocationCourse { get; set; }

        /// <summary>
        /// LocationCource is a byte and a separate property from the int LocationCourse; setting
        /// one leaves the other unchanged.
        /// </summary>
        public byte LocationCource { get; set; }

        public int LocationZ { get; set; }

        public bool SatInfo { get; set; }

        public int SatFixMode { get; set; }

        public int SatsInView { get; set; }

        public int SatsUsed { get; set; }

        public int SatNum { get; set; }

        public int SatSignal { get; set; }

        public int SatAzimuth { get; set; }

        public int SatElevation { get; set; }

        /// <summary>
        /// The Motion group is also outside every listed interface.
        /// </summary>
        public bool Motion { get; set; }

        public MotionState MotionState { get; set; }

        /// <summary>
        /// Same Online and OnlineCount pair as InventoryOnline, though IInventoryOnline is not
        /// among the interfaces listed here.
        /// </summary>
        public bool Online { get; set; }

        public int OnlineCount { get; set; }

        public bool Pressure { get; set; }

        public int PressureValue { get; set; }

        public int PressureTemperature { get; set; }

        public bool System { get; set; }

        public int SystemSoftwareVersion { get; set; }

        public int SystemHardwareVersion { get; set; }

        public int SystemResetCause { get; set; }

        public bool SensorInt { get; set; }

        /// <summary>
        /// Same name and type as InventoryGeneric.SensorIntType, the key the generic repository
        /// files readings under.
        /// </summary>
        public int SensorIntType { get; set; }

        public int SensorIntState { get; set; }

        public bool Temperature { get; set; }

        public int TemperatureValue { get; set; }

        public bool Fall { get; set; }

        public int FallDuration { get; set; }

        public string FallComment { get; set; }

        public bool Shock { get; set; }

        public int ShockDuration { get; set; }

        public int ShockMaxAxel { get; set; }

        public int ShockThresholdNum { get; set; }

        public int ShockThresholdDuration { get; set; }

        public int ShockThresholdLevel { get; set; }

        public string ShockComment { get; set; }

        public bool Sos { get; set; }

        public string SosComment { get; set; }
    }
}
