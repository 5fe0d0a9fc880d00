using Server.Helmets.Query.SDK.Enums;
using System.Collections.Generic;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
      public static class ScanTypeByPartitionTypeHelper
      {
            /// <summary>
            /// Maps the entity type name to its scan type.
            /// </summary>
            public static Dictionary<string, ScanType> Index = new()
            {
                  { "InventoryBleItem", ScanType.BleItem },
            };
      }
}
