/*
 * Abstract base for readings told apart by SensorIntType, the inner key of the generic sensor
 * repository.
 */
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory
{
    public abstract class InventoryGeneric : InventorySpecific, IInventoryGeneric
    {
        public int SensorIntType { get; set; }
    }
}
