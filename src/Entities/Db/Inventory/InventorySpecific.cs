/*
 * Base for every inventory row: the device Serial, EventTime, which decides which reading the
 * in-memory stores keep, and ReceivedTime.
 */
using System;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory
{
    public class InventorySpecific : IInventorySpecific
    {
        public long Serial { get; set; }

        public DateTimeOffset EventTime { get; set; }

        public DateTimeOffset ReceivedTime { get; set; }
    }
}
