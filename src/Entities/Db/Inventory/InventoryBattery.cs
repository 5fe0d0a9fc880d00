/*
 * Battery reading for one device, adding charge, voltage, temperature, capacity and current values
 * plus a Battery flag to the serial and times of InventorySpecific, which lets it be stored in the
 * specific-sensor repository.
 */
using Server.Helmets.Query.SDK.Enums;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory
{
    public class InventoryBattery : InventorySpecific, IInventoryBattery
    {
        public bool Battery { get; set; }

        public int BatteryVoltageMv { get; set; }

        public int BatterySoc { get; set; }

        public int BatteryTemp { get; set; }

        public int BatteryCapacity { get; set; }

        public int BatterySoh { get; set; }

        public int BatteryAvgCur { get; set; }

        public ChargeState BatteryChargeState { get; set; }
    }
}
