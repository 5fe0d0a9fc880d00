/*
 * Joins the battery and online fields in one row by declaring them again rather than deriving from
 * InventoryBattery or InventoryOnline, so a change to either class is not carried over here.
 */
using Server.Helmets.Query.SDK.Enums;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory
{
    public class InventoryState : InventorySpecific, IInventoryBattery, IInventoryOnline
    {
        public bool Battery { get; set; }

        public int BatteryVoltageMv { get; set; }

        public int BatterySoc { get; set; }

        public int BatteryTemp { get; set; }

        public int BatteryCapacity { get; set; }

        public int BatterySoh { get; set; }

        public int BatteryAvgCur { get; set; }

        public ChargeState BatteryChargeState { get; set; }

        public bool Online { get; set; }

        public int OnlineCount { get; set; }
    }
}
