/*
 * Maps the entity type name "InventoryBattery" to EventType.Battery, the dictionary's only entry.
 */
using Server.Helmets.Query.SDK.Enums;
using System.Collections.Generic;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
    public static class EventTypeByPartitionTypeHelper
    {
        public static Dictionary<string, EventType> Index = new()
        {
            { "InventoryBattery", EventType.Battery }
        };
    }
}
