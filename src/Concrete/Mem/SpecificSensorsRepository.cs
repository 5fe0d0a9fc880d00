/*
 * Holds one latest reading per device serial and per reading type in memory, with the same rule
 * that a stored reading with a later EventTime wins. The type key is typeof(T), the generic
 * argument at the call, not the runtime type of the entity.
 */
using System;
using System.Collections.Concurrent;
using Server.Helmets.Query.SDK.Models.Requests;
using Server.Helmets.StateProcessing.Repository.Abstract.Mem;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Mem
{
    public class SpecificSensorsRepository : ISpecificSensorsRepository
    {
        private readonly ConcurrentDictionary<long, ConcurrentDictionary<Type, object>> _index =
            new();

        public T GetCondition<T>(ISpecificConditionRequest request) where T : InventorySpecific
        {
            if (!_index.TryGetValue(request.HelmetSerial, out var sensors))
                return null;

            // A known device without this type gives null, just as an unknown device does.
            if (!sensors.TryGetValue(typeof(T), out var value))
                return null;
            
            return (T)value;
        }

        public void SetCondition<T>(T entity) where T : InventorySpecific
        {
            if (!_index.TryGetValue(entity.Serial, out var sensors))
                sensors = _index.GetOrAdd(entity.Serial, new ConcurrentDictionary<Type, object>());

            if (sensors.TryGetValue(typeof(T), out var value))
                if (((T) value).EventTime > entity.EventTime)
                    return;
            
            sensors[typeof(T)] = entity;
        }
    }
}
