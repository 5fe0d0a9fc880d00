/*
 * Declares a store of generic readings that gives back, for one device, a dictionary from an
 * integer key to a reading of type T.
 */
using System.Collections.Generic;
using Server.Helmets.Query.SDK.Models.Requests;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Mem
{
    /// <summary>
    /// Latest generic sensor reading per device and sensor type
    /// </summary>
    public interface IGenericSensorsRepository
    {
        Dictionary<int, T> GetCondition<T>(IGenericConditionRequest request) where T : InventoryGeneric;

        void SetCondition<T>(T entity) where T : InventoryGeneric;

        /// <summary>
        /// Takes several readings in one call, keyed the same way as GetCondition returns them.
        /// </summary>
        void SetCondition<T>(Dictionary<int, T> dict) where T : InventoryGeneric;
    }
}
