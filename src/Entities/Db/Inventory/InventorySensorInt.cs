using Server.Helmets.StateProcessing.Repository.Abstract.Entities;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory
{
    /// <summary>
    /// Integer sensor reading; the flag tells whether the sensor block was present.
    /// </summary>
    public class InventorySensorInt : InventoryGeneric, IInventorySensorInt
    {
        public bool SensorInt { get; set; }

        public int SensorIntState { get; set; }
    }
}
