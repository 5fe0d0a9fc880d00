using System;
using System.Collections.Generic;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
      internal class MetricNameByMetricTypeHelper
      {
            /// <summary>
            /// Maps the entity type name to its metric name.
            /// </summary>
            public static Dictionary<string, string> Index = new()
            {
                  { "InventoryBattery", "Battery" },
                  { "InventoryOnline", "Online" },
                  { "InventorySensorInt", "SensorInt" }
            };
      }
}
