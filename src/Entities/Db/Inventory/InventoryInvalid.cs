/*
 * Record of an invalidated message: RealEventTime sits beside the inherited EventTime, with the
 * event type, the kind of invalidation and Data as a string.
 */
using System;
using Server.Helmets.Query.SDK.Enums;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory
{
    public class InventoryInvalid : InventorySpecific
    {
        public DateTimeOffset RealEventTime { get; set; }

        public EventType EventType { get; set; }

        public InvalidationType InvalidationType { get; set; }

        public string Data { get; set; }
    }
}
