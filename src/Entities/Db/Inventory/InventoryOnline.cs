/*
 * Online flag and OnlineCount for a device, added to the serial and times of InventorySpecific.
 */
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory
{
    public class InventoryOnline : InventorySpecific, IInventoryOnline
    {
        public bool Online { get; set; }

        public int OnlineCount { get; set; }
    }
}
