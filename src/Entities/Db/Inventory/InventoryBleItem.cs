/*
 * One item reported by a device: Rssi, Address, Data bytes, a TimeOffset, Radar and a HelmetType,
 * on top of the serial and times it inherits.
 */
using Server.Helmets.Query.SDK.Enums;
using Server.Helmets.Query.SDK.Models.Responses;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory
{
    public class InventoryBleItem : InventorySpecific, IBleItemData
    {
        public int TimeOffset { get; set; }

        public int Rssi { get; set; }

        public long Address { get; set; }

        public byte[] Data { get; set; }

        public long Radar { get; set; }

        public HelmetType TypeId { get; set; }
    }
}
